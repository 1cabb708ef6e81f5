/*
 * Forwards display, hotspot and side-bar requests for a device id to that device's service and
 * returns the result as a plain object. Each public method reads its arguments from a dynamic
 * input, fetches the service from DeviceManager, checks that it implements the needed interface
 * and awaits the matching call, logging entry, success and failure under one trace value. Two
 * event channels, display-parameter and hotspot-status changes, keep static subscriber tables
 * keyed by a generated token. The first subscription to a channel attaches one static handler,
 * which sends each event to every stored callback on the thread pool.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Logging;
using UC.Core;
using UC.Core.Sytazo;
using UC.Core.Sytazo.XBoard;

namespace UC.Electron;

public class XBoardV7Device {
    /// <summary>
    /// 获取主板模块SN号
    /// </summary>
    /// <param name="input">设备ID</param>
    /// <returns>主板模块SN号</returns>
    public async Task<object> GetPcModuleSerialNumberAsync(dynamic input) {
        // The same trace value prefixes the entry, success and error lines of one call, so they
        // can be matched in the log.
        var trace = TraceToken.Newest;
        try {
            string deviceId = input.deviceId;
            Logger.Info($"[{trace}]XBoardV7Device.GetPcModuleSerialNumberAsync, device: {deviceId}");

            // The service is matched with a type pattern, which is false for null, so an id with
            // no service and a service of another kind both end in the exception below.
            var deviceService = DeviceManager.GetDeviceService(deviceId);
            if (!(deviceService is IXBoardDeviceService xBoardDeviceService)) {
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");
            }

            // Awaiting here makes a faulted service task throw inside the try, so its error is
            // logged before it leaves this method.
            string data = await xBoardDeviceService.GetPcModuleSerialNumberAsync(deviceId);
            
            Logger.Info($"[{trace}]XBoardV7Device.GetPcModuleSerialNumberAsync success, sn: {data}");
            
            // The string goes back as object, the common Task<object> result shape that every
            // public method shares.
            return data;
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.GetPcModuleSerialNumberAsync error: {e}");
            // A bare throw rethrows the original exception with its stack trace intact. The caller
            // sees the service's own error, not a wrapper.
            throw;
        }
    }

    /// <summary>
    /// 获取产品型号
    /// </summary>
    /// <param name="input">设备ID</param>
    /// <returns>产品型号</returns>
    public async Task<object> GetProductModelAsync(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            string deviceId = input.deviceId;
            Logger.Info($"[{trace}]XBoardV7Device.GetProductModelAsync, device: {deviceId}");

            var deviceService = DeviceManager.GetDeviceService(deviceId);
            if (!(deviceService is IXBoardDeviceService xBoardDeviceService)) {
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");
            }

            // The model string is returned exactly as the service gives it; nothing here parses or
            // checks it.
            string data = await xBoardDeviceService.GetProductModelAsync(deviceId);
            
            Logger.Info($"[{trace}]XBoardV7Device.GetProductModelAsync success, model: {data}");
            
            return data;
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.GetProductModelAsync error: {e}");
            throw;
        }
    }

    /// <summary>
    /// 获取背光
    /// </summary>
    /// <param name="input">设备ID</param>
    /// <returns>背光值</returns>
    public async Task<object> GetBackLightAsync(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            string deviceId = input.deviceId;
            Logger.Info($"[{trace}]XBoardV7Device.GetBackLightAsync, device: {deviceId}");

            var deviceService = DeviceManager.GetDeviceService(deviceId);
            if (!(deviceService is IXBoardDeviceService xBoardDeviceService)) {
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");
            }

            // The int reading is boxed into the object result.
            int data = await xBoardDeviceService.GetBackLightAsync(deviceId);
            
            Logger.Info($"[{trace}]XBoardV7Device.GetBackLightAsync success, value: {data}");
            
            return data;
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.GetBackLightAsync error: {e}");
            throw;
        }
    }

    /// <summary>
    /// 设置背光
    /// </summary>
    /// <param name="input">参数</param>
    /// <returns>true</returns>
    public async Task<object> SetBackLightAsync(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            string deviceId = input.deviceId;
            // The value is converted from the dynamic member to int and passed on with no range
            // check here. Any limits belong to the service.
            int value = input.value;
            Logger.Info($"[{trace}]XBoardV7Device.SetBackLightAsync, device: {deviceId}, value: {value}");

            var deviceService = DeviceManager.GetDeviceService(deviceId);
            if (!(deviceService is IXBoardDeviceService xBoardDeviceService)) {
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");
            }

            // Setters await the service call before logging success, so the success line and the
            // result are only reached after the write has completed.
            await xBoardDeviceService.SetBackLightAsync(deviceId, value);
            
            Logger.Info($"[{trace}]XBoardV7Device.SetBackLightAsync success");
            
            // True is returned only when the call completes. A failure throws rather than
            // returning false, so a caller never receives false from this method.
            return true;
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.SetBackLightAsync error: {e}");
            throw;
        }
    }

    /// <summary>
    /// 获取对比度
    /// </summary>
    /// <param name="input">设备ID</param>
    /// <returns>对比度值</returns>
    public async Task<object> GetContrastAsync(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            string deviceId = input.deviceId;
            Logger.Info($"[{trace}]XBoardV7Device.GetContrastAsync, device: {deviceId}");

            var deviceService = DeviceManager.GetDeviceService(deviceId);
            if (!(deviceService is IXBoardDeviceService xBoardDeviceService)) {
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");
            }

            // Same lookup and forwarding as the backlight getter, but for the contrast reading.
            int data = await xBoardDeviceService.GetContrastAsync(deviceId);
            
            Logger.Info($"[{trace}]XBoardV7Device.GetContrastAsync success, value: {data}");
            
            return data;
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.GetContrastAsync error: {e}");
            throw;
        }
    }

    /// <summary>
    /// 设置对比度
    /// </summary>
    /// <param name="input">参数</param>
    /// <returns>true</returns>
    public async Task<object> SetContrastAsync(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            string deviceId = input.deviceId;
            // Like SetBackLightAsync, the int is passed through without range checking.
            int value = input.value;
            Logger.Info($"[{trace}]XBoardV7Device.SetContrastAsync, device: {deviceId}, value: {value}");

            var deviceService = DeviceManager.GetDeviceService(deviceId);
            if (!(deviceService is IXBoardDeviceService xBoardDeviceService)) {
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");
            }

            await xBoardDeviceService.SetContrastAsync(deviceId, value);
            
            Logger.Info($"[{trace}]XBoardV7Device.SetContrastAsync success");
            
            return true;
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.SetContrastAsync error: {e}");
            throw;
        }
    }
    /// <summary>
    /// Reads the current picture mode as a string; the set of possible values is defined by the
    /// service.
    /// </summary>
    public async Task<object> GetPictureModeAsync(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            string deviceId = input.deviceId;
            Logger.Info($"[{trace}]XBoardV7Device.GetPictureModeAsync, device: {deviceId}");

            var deviceService = DeviceManager.GetDeviceService(deviceId);
            if (!(deviceService is IXBoardDeviceService xBoardDeviceService)) {
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");
            }

            string data = await xBoardDeviceService.GetPictureModeAsync(deviceId);
            
            Logger.Info($"[{trace}]XBoardV7Device.GetPictureModeAsync success, mode: {data}");
            
            return data;
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.GetPictureModeAsync error: {e}");
            throw;
        }
    }

    public async Task<object> SetPictureModeAsync(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            string deviceId = input.deviceId;
            // The mode string is forwarded untouched. Its validity is decided by the service,
            // whose errors arrive through the catch.
            string mode = input.mode;
            Logger.Info($"[{trace}]XBoardV7Device.SetPictureModeAsync, device: {deviceId}, mode: {mode}");

            var deviceService = DeviceManager.GetDeviceService(deviceId);
            if (!(deviceService is IXBoardDeviceService xBoardDeviceService)) {
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");
            }

            await xBoardDeviceService.SetPictureModeAsync(deviceId, mode);
            
            Logger.Info($"[{trace}]XBoardV7Device.SetPictureModeAsync success");
            
            return true;
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.SetPictureModeAsync error: {e}");
            throw;
        }
    }

    /// <summary>
    /// Support and enabled state are separate service calls. The other auto-light methods do not
    /// call this check first.
    /// </summary>
    public async Task<object> IsAutoLightSupportedAsync(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            string deviceId = input.deviceId;
            Logger.Info($"[{trace}]XBoardV7Device.IsAutoLightSupportedAsync, device: {deviceId}");

            var deviceService = DeviceManager.GetDeviceService(deviceId);
            if (!(deviceService is IXBoardDeviceService xBoardDeviceService)) {
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");
            }

            bool data = await xBoardDeviceService.IsAutoLightSupportedAsync(deviceId);
            
            Logger.Info($"[{trace}]XBoardV7Device.IsAutoLightSupportedAsync success, supported: {data}");
            
            return data;
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.IsAutoLightSupportedAsync error: {e}");
            throw;
        }
    }

    /// <summary>
    /// Reports the current enabled state only; it does not first test whether auto light is
    /// supported.
    /// </summary>
    public async Task<object> IsAutoLightEnabledAsync(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            string deviceId = input.deviceId;
            Logger.Info($"[{trace}]XBoardV7Device.IsAutoLightEnabledAsync, device: {deviceId}");

            var deviceService = DeviceManager.GetDeviceService(deviceId);
            if (!(deviceService is IXBoardDeviceService xBoardDeviceService)) {
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");
            }

            bool data = await xBoardDeviceService.IsAutoLightEnabledAsync(deviceId);
            
            Logger.Info($"[{trace}]XBoardV7Device.IsAutoLightEnabledAsync success, enabled: {data}");
            
            return data;
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.IsAutoLightEnabledAsync error: {e}");
            throw;
        }
    }

    public async Task<object> EnableAutoLightAsync(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            string deviceId = input.deviceId;
            // The enable flag is bound from the dynamic input, so false turns auto light off
            // through the same call.
            bool enable = input.enable;
            Logger.Info($"[{trace}]XBoardV7Device.EnableAutoLightAsync, device: {deviceId}, enable: {enable}");

            var deviceService = DeviceManager.GetDeviceService(deviceId);
            if (!(deviceService is IXBoardDeviceService xBoardDeviceService)) {
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");
            }

            await xBoardDeviceService.EnableAutoLightAsync(deviceId, enable);
            
            Logger.Info($"[{trace}]XBoardV7Device.EnableAutoLightAsync success");
            
            return true;
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.EnableAutoLightAsync error: {e}");
            throw;
        }
    }

    /// <summary>
    /// Mirrors the auto-light enabled query for dynamic contrast.
    /// </summary>
    public async Task<object> IsDynamicContrastEnableAsync(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            string deviceId = input.deviceId;
            Logger.Info($"[{trace}]XBoardV7Device.IsDynamicContrastEnableAsync, device: {deviceId}");

            var deviceService = DeviceManager.GetDeviceService(deviceId);
            if (!(deviceService is IXBoardDeviceService xBoardDeviceService)) {
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");
            }

            bool data = await xBoardDeviceService.IsDynamicContrastEnableAsync(deviceId);
            
            Logger.Info($"[{trace}]XBoardV7Device.IsDynamicContrastEnableAsync success, enabled: {data}");
            
            return data;
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.IsDynamicContrastEnableAsync error: {e}");
            throw;
        }
    }

    /// <summary>
    /// The flag is forwarded as given, with no prior support check.
    /// </summary>
    public async Task<object> EnableDynamicContrastAsync(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            string deviceId = input.deviceId;
            bool enable = input.enable;
            Logger.Info($"[{trace}]XBoardV7Device.EnableDynamicContrastAsync, device: {deviceId}, enable: {enable}");

            var deviceService = DeviceManager.GetDeviceService(deviceId);
            if (!(deviceService is IXBoardDeviceService xBoardDeviceService)) {
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");
            }

            await xBoardDeviceService.EnableDynamicContrastAsync(deviceId, enable);
            
            Logger.Info($"[{trace}]XBoardV7Device.EnableDynamicContrastAsync success");
            
            return true;
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.EnableDynamicContrastAsync error: {e}");
            throw;
        }
    }

    /// <summary>
    /// Returns the available colour-space modes, read from the service and handed back as an array.
    /// </summary>
    public async Task<object> GetColorSpaceModeListAsync(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            string deviceId = input.deviceId;
            Logger.Info($"[{trace}]XBoardV7Device.GetColorSpaceModeListAsync, device: {deviceId}");

            var deviceService = DeviceManager.GetDeviceService(deviceId);
            if (!(deviceService is IXBoardDeviceService xBoardDeviceService)) {
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");
            }

            var data = await xBoardDeviceService.GetColorSpaceModeListAsync(deviceId);
            
            // The service result is used through Count, so a null list would throw here and go to
            // the catch.
            Logger.Info($"[{trace}]XBoardV7Device.GetColorSpaceModeListAsync success, count: {data.Count}");
            
            // ToArray from System.Linq copies the items into a new array, and that array is what
            // the caller receives.
            return data.ToArray();
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.GetColorSpaceModeListAsync error: {e}");
            throw;
        }
    }

    /// <summary>
    /// Reads the colour-space mode now in use, as opposed to the default returned by
    /// GetDefaultColorSpaceModeAsync.
    /// </summary>
    public async Task<object> GetColorSpaceModeAsync(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            string deviceId = input.deviceId;
            Logger.Info($"[{trace}]XBoardV7Device.GetColorSpaceModeAsync, device: {deviceId}");

            var deviceService = DeviceManager.GetDeviceService(deviceId);
            if (!(deviceService is IXBoardDeviceService xBoardDeviceService)) {
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");
            }

            string data = await xBoardDeviceService.GetColorSpaceModeAsync(deviceId);
            
            Logger.Info($"[{trace}]XBoardV7Device.GetColorSpaceModeAsync success, mode: {data}");
            
            return data;
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.GetColorSpaceModeAsync error: {e}");
            throw;
        }
    }

    public async Task<object> SetColorSpaceModeAsync(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            string deviceId = input.deviceId;
            // The mode is a free string; callers can take valid values from
            // GetColorSpaceModeListAsync.
            string mode = input.mode;
            Logger.Info($"[{trace}]XBoardV7Device.SetColorSpaceModeAsync, device: {deviceId}, mode: {mode}");

            var deviceService = DeviceManager.GetDeviceService(deviceId);
            if (!(deviceService is IXBoardDeviceService xBoardDeviceService)) {
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");
            }

            await xBoardDeviceService.SetColorSpaceModeAsync(deviceId, mode);
            
            Logger.Info($"[{trace}]XBoardV7Device.SetColorSpaceModeAsync success");
            
            return true;
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.SetColorSpaceModeAsync error: {e}");
            throw;
        }
    }

    /// <summary>
    /// Returns the service's default colour-space mode, which need not match the current one.
    /// </summary>
    public async Task<object> GetDefaultColorSpaceModeAsync(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            string deviceId = input.deviceId;
            Logger.Info($"[{trace}]XBoardV7Device.GetDefaultColorSpaceModeAsync, device: {deviceId}");

            var deviceService = DeviceManager.GetDeviceService(deviceId);
            if (!(deviceService is IXBoardDeviceService xBoardDeviceService)) {
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");
            }

            string data = await xBoardDeviceService.GetDefaultColorSpaceModeAsync(deviceId);
            
            Logger.Info($"[{trace}]XBoardV7Device.GetDefaultColorSpaceModeAsync success, mode: {data}");
            
            return data;
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.GetDefaultColorSpaceModeAsync error: {e}");
            throw;
        }
    }

    /// <summary>
    /// Reads the colour-temperature mode as a string from the service.
    /// </summary>
    public async Task<object> GetColorTempModeAsync(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            string deviceId = input.deviceId;
            Logger.Info($"[{trace}]XBoardV7Device.GetColorTempModeAsync, device: {deviceId}");

            var deviceService = DeviceManager.GetDeviceService(deviceId);
            if (!(deviceService is IXBoardDeviceService xBoardDeviceService)) {
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");
            }

            string data = await xBoardDeviceService.GetColorTempModeAsync(deviceId);
            
            Logger.Info($"[{trace}]XBoardV7Device.GetColorTempModeAsync success, mode: {data}");
            
            return data;
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.GetColorTempModeAsync error: {e}");
            throw;
        }
    }

    public async Task<object> SetColorTempModeAsync(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            string deviceId = input.deviceId;
            // The mode string is passed through unchecked, as with the other mode setters.
            string mode = input.mode;
            Logger.Info($"[{trace}]XBoardV7Device.SetColorTempModeAsync, device: {deviceId}, mode: {mode}");

            var deviceService = DeviceManager.GetDeviceService(deviceId);
            if (!(deviceService is IXBoardDeviceService xBoardDeviceService)) {
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");
            }

            await xBoardDeviceService.SetColorTempModeAsync(deviceId, mode);
            
            Logger.Info($"[{trace}]XBoardV7Device.SetColorTempModeAsync success");
            
            return true;
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.SetColorTempModeAsync error: {e}");
            throw;
        }
    }

    /// <summary>
    /// 订阅显示参数变化
    /// </summary>
    /// <param name="input">包含deviceId和callback的对象</param>
    /// <returns>订阅令牌字符串</returns>
    public async Task<object> DisplayParameterChanged(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            // The token is made before the device lookup, so it goes unused if the lookup throws.
            string token = Guid.NewGuid().ToString();
            string deviceId = input.deviceId;
            // The callback member must convert to Func<object, Task<object>>; otherwise the
            // runtime conversion throws and the call is logged and rethrown.
            Func<object, Task<object>> callback = input.callback;

            Logger.Info($"[{trace}]XBoardV7Device.DisplayParameterChanged subscribe, device: {deviceId}, token: {token}");

            var deviceService = DeviceManager.GetDeviceService(deviceId);
            if (!(deviceService is IXBoardDeviceService xBoardDeviceService)) {
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");
            }

            // Device-side event delivery is turned on for this device on every subscription,
            // including repeats for the same device.
            xBoardDeviceService.EnableDisplayParameterChangedEvent(deviceId);
            // Interlocked.Exchange returns the old flag and leaves it at 1. Only the first caller
            // in the process sees 0, even under concurrent calls, so the static handler is
            // attached exactly once, to the service returned for that first call. Unsubscribing
            // does not reset the flag or detach the handler.
            if (Interlocked.Exchange(ref DisplayParameterChangedEventFlag, 1) == 0) {
                xBoardDeviceService.DisplayParameterChanged += XBoardV7_DisplayParameterChanged;
            }

            // TryAdd fails only if the key is already present, which a fresh Guid makes
            // practically impossible. On failure an empty string is returned in place of a token.
            bool success = DisplayParameterChangedSubscribers.TryAdd(token, callback);
            
            Logger.Info($"[{trace}]XBoardV7Device.DisplayParameterChanged subscribe success, token: {token}, result: {success}");
            
            // Task.FromResult is already complete, so awaiting it just yields the token inside the
            // async method.
            return await Task.FromResult(success ? token : string.Empty);
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.DisplayParameterChanged error: {e}");
            throw;
        }
    }

    /// <summary>
    /// Runs on whichever thread the service raises the event from. Enumerating the
    /// ConcurrentDictionary stays valid while subscribers are added or removed, though such changes
    /// may or may not be seen by this pass.
    /// </summary>
    private static void XBoardV7_DisplayParameterChanged(object sender, DisplayParameterChangedEventArgs e) {
        Logger.Info($"XBoardV7Device.XBoardV7_DisplayParameterChanged, param: {e.Parameter}, val: {e.Value}");
        
        foreach (var subscriber in DisplayParameterChangedSubscribers) {
            // The key is copied to a local so the lambda logs the token of this subscriber.
            var token = subscriber.Key;
            // Each callback is started on the thread pool and the task is discarded. The handler
            // therefore returns without waiting, and a throwing callback does not stop the others.
            // The order between subscribers is not fixed.
            _ = Task.Run(() => {
                try {
                    Logger.Debug($"XBoardV7Device.XBoardV7_DisplayParameterChanged notify display parameter to subscriber: {token}");
                    // The payload carries tag, the parameter's ToString text, and value, passed
                    // through as the event gave it.
                    subscriber.Value.Invoke(new { tag = e.Parameter.ToString(), value = e.Value });
                } catch (Exception ex) {
                    Logger.Error($"XBoardV7Device.XBoardV7_DisplayParameterChanged notify error, token: {token}, {ex}");
                }
            });
        }
    }

    /// <summary>
    /// Removes a callback by token alone, with no device id needed. An unknown or already removed
    /// token gives false, and the event handler stays attached either way.
    /// </summary>
    public async Task<object> UnDisplayParameterChanged(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            string token = input.token;
            Logger.Info($"[{trace}]XBoardV7Device.UnDisplayParameterChanged unsubscribe, token: {token}");

            bool success = DisplayParameterChangedSubscribers.TryRemove(token, out _);
            
            Logger.Info($"[{trace}]XBoardV7Device.UnDisplayParameterChanged unsubscribe success, token: {token}, result: {success}");
            
            return await Task.FromResult(success);
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.UnDisplayParameterChanged error: {e}");
            throw;
        }
    }

    /// <summary>
    /// The hotspot methods test for INetworkSettings rather than IXBoardDeviceService. Any service
    /// implementing that interface passes the check.
    /// </summary>
    public async Task<object> IsHotspotAvailableAsync(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            string deviceId = input.deviceId;
            Logger.Info($"[{trace}]XBoardV7Device.IsHotspotAvailableAsync, device: {deviceId}");

            var deviceService = DeviceManager.GetDeviceService(deviceId);
            if (!(deviceService is INetworkSettings hotspotService)) {
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");
            }

            // The availability reading is returned as a boxed bool.
            bool data = await hotspotService.IsHotspotAvailableAsync(deviceId);
            
            Logger.Info($"[{trace}]XBoardV7Device.IsHotspotAvailableAsync success, available: {data}");
            
            return data;
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.IsHotspotAvailableAsync error: {e}");
            throw;
        }
    }

    public async Task<object> EnableHotspotAsync(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            string deviceId = input.deviceId;
            // The bool selects on or off in a single service call.
            bool enable = input.enable;
            Logger.Info($"[{trace}]XBoardV7Device.EnableHotspotAsync, device: {deviceId}, enable: {enable}");

            var deviceService = DeviceManager.GetDeviceService(deviceId);
            if (!(deviceService is INetworkSettings hotspotService)) {
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");
            }

            await hotspotService.EnableHotspotAsync(deviceId, enable);
            
            Logger.Info($"[{trace}]XBoardV7Device.EnableHotspotAsync success");
            
            return true;
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.EnableHotspotAsync error: {e}");
            throw;
        }
    }

    public async Task<object> SetHotspotConfigAsync(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            string deviceId = input.deviceId;
            string ssid = input.ssid;
            string password = input.password;
            // The SSID is written to the log, but the password, though read from the input, is
            // left out of this line.
            Logger.Info($"[{trace}]XBoardV7Device.SetHotspotConfigAsync, device: {deviceId}, ssid: {ssid}");

            var deviceService = DeviceManager.GetDeviceService(deviceId);
            if (!(deviceService is INetworkSettings hotspotService)) {
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");
            }

            // SSID and password go to the service together, in one call.
            await hotspotService.SetHotspotConfigAsync(deviceId, ssid, password);
            
            Logger.Info($"[{trace}]XBoardV7Device.SetHotspotConfigAsync success");
            
            return true;
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.SetHotspotConfigAsync error: {e}");
            throw;
        }
    }

    public async Task<object> GetHotspotConfigAsync(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            string deviceId = input.deviceId;
            Logger.Info($"[{trace}]XBoardV7Device.GetHotspotConfigAsync, device: {deviceId}");

            var deviceService = DeviceManager.GetDeviceService(deviceId);
            if (!(deviceService is INetworkSettings hotspotService)) {
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");
            }

            // The service returns a config object whose properties are mapped one by one below.
            var data = await hotspotService.GetHotspotConfigAsync(deviceId);
            
            Logger.Info($"[{trace}]XBoardV7Device.GetHotspotConfigAsync success");

            // The anonymous object gives the caller camelCase member names. Renaming a member
            // changes the shape the caller reads, and the password is included in what is
            // returned.
            return new {
                isAvailable = data.IsAvailable,
                isEnabled = data.IsEnabled,
                isHidden = data.IsHidden,
                ssid = data.Ssid,
                password = data.Password,
                country = data.Country,
                isNat = data.IsNat,
                channel = data.Channel,
                deviceName = data.DeviceName
            };
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.GetHotspotConfigAsync error: {e}");
            throw;
        }
    }

    /// <summary>
    /// Asks the service to reset the device's hotspot; like the other setters it returns true on
    /// completion.
    /// </summary>
    public async Task<object> ResetHotspotAsync(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            string deviceId = input.deviceId;
            Logger.Info($"[{trace}]XBoardV7Device.ResetHotspotAsync, device: {deviceId}");

            var deviceService = DeviceManager.GetDeviceService(deviceId);
            if (!(deviceService is INetworkSettings hotspotService)) {
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");
            }

            await hotspotService.ResetHotspotAsync(deviceId);
            
            Logger.Info($"[{trace}]XBoardV7Device.ResetHotspotAsync success");
            
            return true;
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.ResetHotspotAsync error: {e}");
            throw;
        }
    }

    /// <summary>
    /// 订阅热点状态变化
    /// </summary>
    /// <param name="input">包含deviceId和callback的对象</param>
    /// <returns>订阅令牌字符串</returns>
    public async Task<object> HotspotStatusChanged(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            string token = Guid.NewGuid().ToString();
            string deviceId = input.deviceId;
            Func<object, Task<object>> callback = input.callback;

            Logger.Info($"[{trace}]XBoardV7Device.HotspotStatusChanged subscribe, device: {deviceId}, token: {token}");

            var deviceService = DeviceManager.GetDeviceService(deviceId);
            if (!(deviceService is IXBoardDeviceService xBoardDeviceService)) {
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");
            }

            // Device-side hotspot events are enabled on every subscription. The static handler
            // itself is attached only once, through the flag below.
            xBoardDeviceService.EnableHotspotStatusChangedEvent(deviceId);
            // The first subscriber in the process swaps the flag from 0 to 1 and attaches the
            // handler to its own device's service. Later calls leave it as it is.
            if (Interlocked.Exchange(ref HotspotStatusChangedEventFlag, 1) == 0) {
                xBoardDeviceService.HotspotStatusChanged += XBoardV7_HotspotStatusChanged;
            }

            bool success = HotspotStatusChangedSubscribers.TryAdd(token, callback);
            
            Logger.Info($"[{trace}]XBoardV7Device.HotspotStatusChanged subscribe success, token: {token}, result: {success}");
            
            // An empty string signals that the token could not be stored.
            return await Task.FromResult(success ? token : string.Empty);
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.HotspotStatusChanged error: {e}");
            throw;
        }
    }

    /// <summary>
    /// Forwards each hotspot event to every stored callback, the same way the display handler does.
    /// </summary>
    private static void XBoardV7_HotspotStatusChanged(object sender, HotspotStatusChangedEventArgs e) {
        Logger.Info($"XBoardV7Device.XBoardV7_HotspotStatusChanged, isAvailable: {e.IsAvailable}");
        
        foreach (var subscriber in HotspotStatusChangedSubscribers) {
            var token = subscriber.Key;
            _ = Task.Run(() => {
                try {
                    Logger.Debug($"XBoardV7Device.XBoardV7_HotspotStatusChanged notify to subscriber: {token}");
                    // Subscribers receive only the availability flag, under the name isAvailable.
                    subscriber.Value.Invoke(new { isAvailable = e.IsAvailable });
                } catch (Exception ex) {
                    Logger.Error($"XBoardV7Device.XBoardV7_HotspotStatusChanged notify error, token: {token}, {ex}");
                }
            });
        }
    }

    /// <summary>
    /// Only the callback for this token is removed. The handler and the device-side event stay as
    /// they are.
    /// </summary>
    public async Task<object> UnHotspotStatusChanged(dynamic input) {
        var trace = TraceToken.Newest;
        try {
            string token = input.token;
            Logger.Info($"[{trace}]XBoardV7Device.UnHotspotStatusChanged unsubscribe, token: {token}");

            bool success = HotspotStatusChangedSubscribers.TryRemove(token, out _);
            
            Logger.Info($"[{trace}]XBoardV7Device.UnHotspotStatusChanged unsubscribe success, token: {token}, result: {success}");
            
            return await Task.FromResult(success);
        } catch (Exception e) {
            Logger.Error($"[{trace}]XBoardV7Device.UnHotspotStatusChanged error: {e}");
            throw;
        }
    }

    /// <summary>
    /// The side-bar methods call synchronous service members and wrap the result in an already
    /// completed task.
    /// </summary>
    public async Task<object> IsSideBarSupported(dynamic input) {
        var trace = TraceToken.Newest;

        try {
            string deviceId = input.deviceId;
            Logger.Info($"[{trace}]XBoardV7Device.IsSideBarSupported, device: {deviceId}");

            if (!(DeviceManager.GetDeviceService(deviceId) is IXBoardDeviceService xbSvc))
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");

            // No await is used here; the result comes straight from the service call.
            var supported = xbSvc.IsSideBarSupported(deviceId);
            Logger.Info($"[{trace}]XBoardV7Device.IsSideBarSupported success, enabled: {supported}");
            return await Task.FromResult(supported);
        } catch (Exception ex) {
            Logger.Error($"[{trace}]XBoardV7Device.IsSideBarSupported error: {ex}");
            throw;
        }
    }

    /// <summary>
    /// Reports whether showing the side bar is enabled; it does not first check support.
    /// </summary>
    public async Task<object> IsShowSideBarEnabled(dynamic input) {
        var trace = TraceToken.Newest;

        try {
            string deviceId = input.deviceId;
            Logger.Info($"[{trace}]XBoardV7Device.IsShowSideBarEnabled, device: {deviceId}");

            if (!(DeviceManager.GetDeviceService(deviceId) is IXBoardDeviceService xbSvc))
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");

            var enabled = xbSvc.IsShowSideBarEnabled(deviceId);
            Logger.Info($"[{trace}]XBoardV7Device.IsShowSideBarEnabled success, enabled: {enabled}");
            return await Task.FromResult(enabled);
        } catch (Exception ex) {
            Logger.Error($"[{trace}]XBoardV7Device.IsShowSideBarEnabled error: {ex}");
            throw;
        }
    }

    public async Task<object> EnableShowSideBar(dynamic input) {
        var trace = TraceToken.Newest;

        try {
            string deviceId = input.deviceId;
            bool enable = input.enable;
            Logger.Info($"[{trace}]XBoardV7Device.EnableShowSideBar, device: {deviceId}, enable: {enable}");

            if (!(DeviceManager.GetDeviceService(deviceId) is IXBoardDeviceService xbSvc))
                throw new Exception($"This device(`{deviceId}`) is not a XBoardV7 device");

            // The call is synchronous, so once this line returns the method returns true. Any
            // exception from it goes through the catch.
            xbSvc.EnableShowSideBar(deviceId, enable);
            Logger.Info($"[{trace}]XBoardV7Device.EnableShowSideBar success");
            return await Task.FromResult(true);
        } catch (Exception ex) {
            Logger.Error($"[{trace}]XBoardV7Device.EnableShowSideBar error: {ex}");
            throw;
        }
    }

    /// <summary>
    /// Token-to-callback tables shared by every instance of this class. Entries stay until removed
    /// by token and are never cleared here.
    /// </summary>
    private static ConcurrentDictionary<string, Func<object, Task<object>>> DisplayParameterChangedSubscribers = new ConcurrentDictionary<string, Func<object, Task<object>>>();
    private static ConcurrentDictionary<string, Func<object, Task<object>>> HotspotStatusChangedSubscribers = new ConcurrentDictionary<string, Func<object, Task<object>>>();
    /// <summary>
    /// Each flag is 0 until the first subscription on its channel, then 1 for the rest of the
    /// process. Interlocked.Exchange on these flags keeps concurrent subscribers from attaching the
    /// handler twice.
    /// </summary>
    private static int DisplayParameterChangedEventFlag = 0;
    private static int HotspotStatusChangedEventFlag = 0;
}
