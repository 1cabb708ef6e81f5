/*
 * Exposes brightness, contrast and hue controls of a video device through six async methods that
 * each take a dynamic input object. Each method reads `deviceId` plus either `value` (setters) or
 * `flags` (getters) from the input, looks up that device's service, and forwards the call to it if
 * the service is an `IVideoDeviceService`. Setters report success by returning true, and getters
 * return an anonymous object with `max`, `min`, `step`, `current` and `devalue`. Every method
 * takes one trace token at entry and puts it in front of its start, success and error log lines so
 * they can be tied to one call. Failures are logged and then rethrown.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Logging;
using UC.Core;
using UC.Model;

namespace UC.Electron
{
    /// <summary>
    /// Client API that camera needed.
    /// </summary>
    public partial class VideoDevice
    {
        #region ES

        public async Task<dynamic> SetBrightnessValueAsync(dynamic input)
        {
            // The token is read before the try so the catch block can still put it on the error
            // log line.
            var trace = TraceToken.Newest;
            try
            {
                // The members are read through dynamic binding, so an input that lacks them or
                // holds values that cannot convert fails at run time inside the try, and is logged
                // and rethrown like any other error.
                string deviceId = (string)input.deviceId;
                int value = (int)input.value;
                Logger.Info($"[{trace}]{GetType().Name}.{nameof(SetBrightnessValueAsync)}, device: {deviceId}, value: {value}");

                // `as` gives null both when the service is not an `IVideoDeviceService` and when
                // the lookup itself returns null, so the same exception covers an unknown id and a
                // non-video device.
                var device = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (device == null)
                {
                    // Thrown inside the try on purpose, so this case is also logged with the trace
                    // token before it reaches the caller.
                    throw new Exception($"This device(`{ deviceId }`) is not a video device");
                }

                await device.SetBrightnessValueAsync(deviceId, value);

                Logger.Info($"[{trace}]{GetType().Name}.{nameof(SetBrightnessValueAsync)} success");
                // The result is always true when the method returns; a failed set surfaces only as
                // an exception, never as false.
                return true;
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]{GetType().Name}.{nameof(SetBrightnessValueAsync)} error: {e}");
                // A bare `throw` rethrows the same exception with its original stack trace after
                // logging, so callers still see the underlying error.
                throw;
            }
        }

        /// <summary>
        /// Reads the brightness range and values from the device; `flags` is passed through
        /// unchanged to the service and selects what it queries.
        /// </summary>
        public async Task<dynamic> GetBrightnessValueAsync(dynamic input)
        {
            var trace = TraceToken.Newest;

            try
            {
                string deviceId = (string)input.deviceId;
                // The dynamic value is first converted to int and then cast to the enum, so any
                // integer is accepted, including one that matches no named flag.
                UvcValueFlags flags = (UvcValueFlags)(int)input.flags;
                Logger.Info($"[{trace}]{GetType().Name}.{nameof(GetBrightnessValueAsync)}, device: {deviceId}, flags: {flags}");

                var device = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (device == null)
                {
                    throw new Exception($"This device(`{ deviceId }`) is not a video device");
                }

                var result = await device.GetBrightnessValueAsync(deviceId, flags);
                // The result is interpolated as a whole, so the logged text is whatever its string
                // form produces.
                Logger.Info($"[{trace}]{GetType().Name}.{nameof(GetBrightnessValueAsync)} success, values: ({result})");

                // These property names are what the caller receives, with `devalue` carrying the
                // device's default value; renaming one changes the shape the caller sees.
                return new
                {
                    max = result.MaxValue,
                    min = result.MinValue,
                    step = result.Step,
                    current = result.CurrentValue,
                    devalue = result.DefaultValue
                };
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]{GetType().Name}.{nameof(GetBrightnessValueAsync)} error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Same flow as the brightness setter, but forwards `value` to the service's contrast
        /// setter.
        /// </summary>
        public async Task<dynamic> SetContrastValueAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                int value = (int)input.value;
                Logger.Info($"[{trace}]{GetType().Name}.{nameof(SetContrastValueAsync)}, device: {deviceId}, value: {value}");

                var device = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (device == null)
                {
                    throw new Exception($"This device(`{ deviceId }`) is not a video device");
                }

                await device.SetContrastValueAsync(deviceId, value);

                Logger.Info($"[{trace}]{GetType().Name}.{nameof(SetContrastValueAsync)} success");
                return true;
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]{GetType().Name}.{nameof(SetContrastValueAsync)} error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Same flow as the brightness getter, forwarding `deviceId` and `flags` to the contrast
        /// query and mapping its result into the same five keys.
        /// </summary>
        public async Task<dynamic> GetContrastValueAsync(dynamic input)
        {
            var trace = TraceToken.Newest;

            try
            {
                string deviceId = (string)input.deviceId;
                UvcValueFlags flags = (UvcValueFlags)(int)input.flags;
                Logger.Info($"[{trace}]{GetType().Name}.{nameof(GetContrastValueAsync)}, device: {deviceId}, flags: {flags}");

                var device = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (device == null)
                {
                    throw new Exception($"This device(`{ deviceId }`) is not a video device");
                }

                var result = await device.GetContrastValueAsync(deviceId, flags);
                Logger.Info($"[{trace}]{GetType().Name}.{nameof(GetContrastValueAsync)} success, values: ({result})");

                return new
                {
                    max = result.MaxValue,
                    min = result.MinValue,
                    step = result.Step,
                    current = result.CurrentValue,
                    devalue = result.DefaultValue
                };
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]{GetType().Name}.{nameof(GetContrastValueAsync)} error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Same flow as the brightness setter, applied to hue; the integer `value` goes to the
        /// service as is, with no range check here.
        /// </summary>
        public async Task<dynamic> SetHueValueAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                int value = (int)input.value;
                Logger.Info($"[{trace}]{GetType().Name}.{nameof(SetHueValueAsync)}, device: {deviceId}, value: {value}");

                var device = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (device == null)
                {
                    throw new Exception($"This device(`{ deviceId }`) is not a video device");
                }

                await device.SetHueValueAsync(deviceId, value);

                Logger.Info($"[{trace}]{GetType().Name}.{nameof(SetHueValueAsync)} success");
                return true;
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]{GetType().Name}.{nameof(SetHueValueAsync)} error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Same flow as the brightness getter, applied to hue; callers can use the returned `min`,
        /// `max` and `step` to bound values before calling the hue setter.
        /// </summary>
        public async Task<dynamic> GetHueValueAsync(dynamic input)
        {
            var trace = TraceToken.Newest;

            try
            {
                string deviceId = (string)input.deviceId;
                UvcValueFlags flags = (UvcValueFlags)(int)input.flags;
                Logger.Info($"[{trace}]{GetType().Name}.{nameof(GetHueValueAsync)}, device: {deviceId}, flags: {flags}");

                var device = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (device == null)
                {
                    throw new Exception($"This device(`{ deviceId }`) is not a video device");
                }

                var result = await device.GetHueValueAsync(deviceId, flags);
                Logger.Info($"[{trace}]{GetType().Name}.{nameof(GetHueValueAsync)} success, values: ({result})");

                return new
                {
                    max = result.MaxValue,
                    min = result.MinValue,
                    step = result.Step,
                    current = result.CurrentValue,
                    devalue = result.DefaultValue
                };
            }
            catch (Exception e)
            {
                // Rethrown after logging, like the other five methods, so errors propagate to the
                // caller.
                Logger.Error($"[{trace}]{GetType().Name}.{nameof(GetHueValueAsync)} error: {e}");
                throw;
            }
        }
        #endregion
    }
}
