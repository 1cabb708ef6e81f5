/*
 * Forwards hotspot requests, arriving as dynamic input objects, to the network-settings service of
 * a device. Every method follows the same path. It reads the value of TraceToken.Newest and casts
 * the fields it needs out of the input. It logs the request, then gets the device's service from
 * DeviceManager.GetDeviceService and requires it to implement INetworkSettings. It awaits the
 * matching INetworkSettings call, logs the outcome and returns the result boxed as object. The
 * class holds no state, so calls are independent and need no particular order.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Logging;
using UC.Core;
using UC.Core.Sytazo;

namespace UC.Electron;

public class Network
{
    /// <summary>
    /// Returns the availability value from INetworkSettings boxed as object, so every method in the
    /// class shares the Task&lt;object&gt; signature.
    /// </summary>
    public async Task<object> IsHotspotAvailableAsync(dynamic input)
    {
        // Taken before the try block so the catch block can tag the error log with the same value
        // as the request and success lines.
        var trace = TraceToken.Newest;
        try
        {
            // The explicit cast binds at run time. If the member is missing or is not a string,
            // the binder throws inside the try, so the failure is logged and rethrown like any
            // other.
            string deviceId = (string)input.deviceId;
            Logger.Info($"[{trace}]Network.IsHotspotAvailableAsync, deviceId: {deviceId}");
            // The negated type pattern also rejects a null service, so an unknown deviceId ends up
            // at the same exception as a device whose service lacks network settings.
            if (DeviceManager.GetDeviceService(deviceId) is not INetworkSettings networkSettings)
            {
                // Thrown inside the try, so the catch below logs it before it reaches the caller.
                throw new Exception($"This device(`{deviceId}`) does not support network settings");
            }
            var isAvailable = await networkSettings.IsHotspotAvailableAsync(deviceId);
            Logger.Info($"[{trace}]Network.IsHotspotAvailableAsync success, isAvailable: {isAvailable}");
            return isAvailable;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Network.IsHotspotAvailableAsync error: {ex}");
            // A bare rethrow keeps the original exception and its stack trace. Callers see
            // failures only as exceptions, never as a false result.
            throw;
        }
    }

    public async Task<object> EnableHotspotAsync(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string deviceId = (string)input.deviceId;
            // Casting a dynamic value to bool throws if the member is null or not a boolean, so
            // the request never reaches the device with a defaulted flag.
            bool enable = (bool)input.enable;
            Logger.Info($"[{trace}]Network.EnableHotspotAsync, deviceId: {deviceId}, enable: {enable}");
            if (DeviceManager.GetDeviceService(deviceId) is not INetworkSettings networkSettings)
            {
                throw new Exception($"This device(`{deviceId}`) does not support network settings");
            }
            await networkSettings.EnableHotspotAsync(deviceId, enable);
            Logger.Info($"[{trace}]Network.EnableHotspotAsync success");
            // True is returned only after the awaited call completes. Any failure leaves through
            // the catch block as an exception instead.
            return true;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Network.EnableHotspotAsync error: {ex}");
            throw;
        }
    }

    public async Task<object> EnableHotspotIsolationAsync(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string deviceId = (string)input.deviceId;
            // Same flag handling as EnableHotspotAsync. The value goes to
            // EnableHotspotIsolationAsync unchanged.
            bool enable = (bool)input.enable;
            Logger.Info($"[{trace}]Network.EnableHotspotIsolationAsync, deviceId: {deviceId}, enable: {enable}");
            if (DeviceManager.GetDeviceService(deviceId) is not INetworkSettings networkSettings)
            {
                throw new Exception($"This device(`{deviceId}`) does not support network settings");
            }
            await networkSettings.EnableHotspotIsolationAsync(deviceId, enable);
            Logger.Info($"[{trace}]Network.EnableHotspotIsolationAsync success");
            return true;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Network.EnableHotspotIsolationAsync error: {ex}");
            throw;
        }
    }

    /// <summary>
    /// Returns the answer from CanEnableHotspotHiddenAsync boxed as object.
    /// </summary>
    public async Task<object> CanEnableHotspotHiddenAsync(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string deviceId = (string)input.deviceId;
            Logger.Info($"[{trace}]Network.CanEnableHotspotHiddenAsync, deviceId: {deviceId}");
            if (DeviceManager.GetDeviceService(deviceId) is not INetworkSettings networkSettings)
            {
                throw new Exception($"This device(`{deviceId}`) does not support network settings");
            }
            // This query only reports what CanEnableHotspotHiddenAsync returns. The class does not
            // check it before EnableHotspotHiddenAsync, so each call is forwarded on its own.
            var canEnable = await networkSettings.CanEnableHotspotHiddenAsync(deviceId);
            Logger.Info($"[{trace}]Network.CanEnableHotspotHiddenAsync success, canEnable: {canEnable}");
            return canEnable;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Network.CanEnableHotspotHiddenAsync error: {ex}");
            throw;
        }
    }

    public async Task<object> EnableHotspotHiddenAsync(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string deviceId = (string)input.deviceId;
            bool enable = (bool)input.enable;
            Logger.Info($"[{trace}]Network.EnableHotspotHiddenAsync, deviceId: {deviceId}, enable: {enable}");
            if (DeviceManager.GetDeviceService(deviceId) is not INetworkSettings networkSettings)
            {
                throw new Exception($"This device(`{deviceId}`) does not support network settings");
            }
            await networkSettings.EnableHotspotHiddenAsync(deviceId, enable);
            Logger.Info($"[{trace}]Network.EnableHotspotHiddenAsync success");
            return true;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Network.EnableHotspotHiddenAsync error: {ex}");
            throw;
        }
    }

    public async Task<object> SetHotspotConfigAsync(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string deviceId = (string)input.deviceId;
            string ssid = (string)input.ssid;
            // The password is read from input but left out of the log line below, which writes
            // only deviceId and ssid.
            string password = (string)input.password;
            Logger.Info($"[{trace}]Network.SetHotspotConfigAsync, deviceId: {deviceId}, ssid: {ssid}");
            if (DeviceManager.GetDeviceService(deviceId) is not INetworkSettings networkSettings)
            {
                throw new Exception($"This device(`{deviceId}`) does not support network settings");
            }
            // ssid and password go through as read. Null or empty values are not checked here, so
            // how they are handled is up to the INetworkSettings implementation.
            await networkSettings.SetHotspotConfigAsync(deviceId, ssid, password);
            Logger.Info($"[{trace}]Network.SetHotspotConfigAsync success");
            return true;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Network.SetHotspotConfigAsync error: {ex}");
            throw;
        }
    }

    public async Task<object> GetHotspotConfigAsync(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string deviceId = (string)input.deviceId;
            Logger.Info($"[{trace}]Network.GetHotspotConfigAsync, deviceId: {deviceId}");
            if (DeviceManager.GetDeviceService(deviceId) is not INetworkSettings networkSettings)
            {
                throw new Exception($"This device(`{deviceId}`) does not support network settings");
            }
            var hotspot = await networkSettings.GetHotspotConfigAsync(deviceId);
            // The config object is written through string interpolation, so what this line shows
            // depends on that object's ToString.
            Logger.Info($"[{trace}]Network.GetHotspotConfigAsync success, hotspot: {hotspot}");
            // Projects eleven properties into an anonymous object. Each member keeps the name of
            // its source property, for example IsEnabled or Channel, so the caller receives fields
            // under those names.
            return new
            {
                hotspot.IsAvailable,
                hotspot.IsEnabled,
                hotspot.IsHidden,
                hotspot.Ssid,
                hotspot.Password,
                hotspot.Country,
                hotspot.IsNat,
                hotspot.Channel,
                hotspot.AutoChannelValue,
                hotspot.ChannelMode,
                hotspot.DeviceName,
            };
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Network.GetHotspotConfigAsync error: {ex}");
            throw;
        }
    }

    public async Task<object> GetHotspotP2pConfigAsync(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string deviceId = (string)input.deviceId;
            Logger.Info($"[{trace}]Network.GetHotspotP2pConfigAsync, deviceId: {deviceId}");
            if (DeviceManager.GetDeviceService(deviceId) is not INetworkSettings networkSettings)
            {
                throw new Exception($"This device(`{deviceId}`) does not support network settings");
            }
            // Same flow as GetHotspotConfigAsync, but calls GetHotspotP2pConfigAsync on the
            // service.
            var hotspot = await networkSettings.GetHotspotP2pConfigAsync(deviceId);
            Logger.Info($"[{trace}]Network.GetHotspotP2pConfigAsync success, hotspot: {hotspot}");
            // Same eleven-property shape as GetHotspotConfigAsync, so callers can treat both
            // results alike.
            return new
            {
                hotspot.IsAvailable,
                hotspot.IsEnabled,
                hotspot.IsHidden,
                hotspot.Ssid,
                hotspot.Password,
                hotspot.Country,
                hotspot.IsNat,
                hotspot.Channel,
                hotspot.AutoChannelValue,
                hotspot.ChannelMode,
                hotspot.DeviceName,
            };
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Network.GetHotspotP2pConfigAsync error: {ex}");
            throw;
        }
    }

    /// <summary>
    /// Forwards a reset to the device and returns true once it completes.
    /// </summary>
    public async Task<object> ResetHotspotAsync(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string deviceId = (string)input.deviceId;
            Logger.Info($"[{trace}]Network.ResetHotspotAsync, deviceId: {deviceId}");
            if (DeviceManager.GetDeviceService(deviceId) is not INetworkSettings networkSettings)
            {
                throw new Exception($"This device(`{deviceId}`) does not support network settings");
            }
            await networkSettings.ResetHotspotAsync(deviceId);
            Logger.Info($"[{trace}]Network.ResetHotspotAsync success");
            return true;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Network.ResetHotspotAsync error: {ex}");
            throw;
        }
    }

    public async Task<object> SetHotspotChannelAsync(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string deviceId = (string)input.deviceId;
            // Cast to int at run time. A missing or non-numeric member throws here, before the
            // device lookup.
            int channel = (int)input.channel;
            Logger.Info($"[{trace}]Network.SetHotspotChannelAsync, deviceId: {deviceId}, channel: {channel}");
            if (DeviceManager.GetDeviceService(deviceId) is not INetworkSettings networkSettings)
            {
                throw new Exception($"This device(`{deviceId}`) does not support network settings");
            }
            // The channel number is passed through unvalidated, so range checks belong to the
            // INetworkSettings implementation.
            await networkSettings.SetHotspotChannelAsync(deviceId, channel);
            Logger.Info($"[{trace}]Network.SetHotspotChannelAsync success");
            return true;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Network.SetHotspotChannelAsync error: {ex}");
            throw;
        }
    }

    public async Task<object> GetHotspotChannelListAsync(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string deviceId = (string)input.deviceId;
            // The flag is forwarded as is and decides whether the service includes DFS channels in
            // its list.
            bool includeDfs = (bool)input.includeDfs;
            Logger.Info($"[{trace}]Network.GetHotspotChannelListAsync, deviceId: {deviceId}, includeDfs: {includeDfs}");
            if (DeviceManager.GetDeviceService(deviceId) is not INetworkSettings networkSettings)
            {
                throw new Exception($"This device(`{deviceId}`) does not support network settings");
            }
            // ToArray reads the returned sequence once. The log line and the return value then use
            // the same items, and a deferred sequence is not enumerated twice. For example, a
            // service result of 1, 6 and 11 becomes a three-element array.
            var channels = (await networkSettings.GetHotspotChannelListAsync(deviceId, includeDfs)).ToArray();
            // Joining with ", " inside brackets writes the example above as "channels: [1, 6,
            // 11]". An empty result prints "channels: []".
            Logger.Info($"[{trace}]Network.GetHotspotChannelListAsync success, channels: [{string.Join(", ", channels)}]");
            // Returns the materialized array, not the original sequence.
            return channels;
        }
        catch (Exception ex)
        {
            // Covers failures from the input casts, the device lookup, the service call and the
            // materialization alike, each logged with the trace value taken at entry.
            Logger.Error($"[{trace}]Network.GetHotspotChannelListAsync error: {ex}");
            throw;
        }
    }
}
