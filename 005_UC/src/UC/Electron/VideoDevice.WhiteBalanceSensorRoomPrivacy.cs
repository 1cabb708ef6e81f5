/*
 * Exposes a set of video-device camera controls to callers that pass loosely typed input objects:
 * auto white balance range, in-sensor-room mode, privacy protection and auto exposure mode. Every
 * method follows the same path. It reads named members from the dynamic input, logs the request
 * under a trace token, and asks DeviceManager for the service registered for the device id. When
 * that service is an IVideoDeviceService, the call is forwarded to it and the result is returned
 * as a plain object. Any failure is logged under the same token and rethrown to the caller.
 */
namespace UC.Electron
{
    using global::System;
    using global::System.Threading.Tasks;
    using UC.Common;
    using UC.Common.Logging;
    using UC.Core;
    using UC.Electron;
    using UC.Model;

    public partial class VideoDevice
    {
        /// <summary>
        /// Returns the white balance range and values that the device service reports, reshaped
        /// into an anonymous object whose members are maxValue, minValue, step, currentValue and
        /// defaultValue.
        /// </summary>
        public async Task<object> GetAutoWhiteBalanceValuesAsync(dynamic input)
        {
            // The token is read once, so the request, success and error log lines of one call can
            // be matched by the same value.
            uint trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                // The dynamic value is first converted to int and then reinterpreted as
                // UvcValueFlags, so any integer passes through unchanged, including bit
                // combinations the enum does not name.
                UvcValueFlags flags = (UvcValueFlags)(int)input.flags;
                Logger.Info($"[{trace}]VideoDevice.GetAutoWhiteBalanceValuesAsync, device: {deviceId}, flags: {flags}");
                // A null result, or a service that does not implement IVideoDeviceService, both
                // take the else branch.
                if (DeviceManager.GetDeviceService(deviceId) is IVideoDeviceService service)
                {
                    var vs = await service.GetAutoWhiteBalanceValuesAsync(deviceId, flags);
                    Logger.Info($"[{trace}]VideoDevice.GetAutoWhiteBalanceValuesAsync success, values: ({vs})");
                    // The member names here form the shape callers read, so renaming one changes
                    // what every caller receives.
                    return new { maxValue = vs.MaxValue, minValue = vs.MinValue, step = vs.Step, currentValue = vs.CurrentValue, defaultValue = vs.DefaultValue };
                }
                else
                {
                    // This exception is caught by the catch below, so it is logged like any other
                    // failure before it leaves the method.
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.GetAutoWhiteBalanceValuesAsync error: {ex}");
                // A bare throw rethrows the original exception with its stack trace, after the
                // error has been logged.
                throw;
            }
        }

        /// <summary>
        /// Reports success only as true; every failure surfaces as an exception, never as false.
        /// </summary>
        public async Task<object> EnableInSensorRoomAsync(dynamic input)
        {
            uint trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                // If the input value cannot be converted to bool, the dynamic cast throws, and the
                // catch block logs and rethrows that error.
                bool enable = (bool)input.enable;
                Logger.Info($"[{trace}]VideoDevice.EnableInSensorRoomAsync, device: {deviceId}, enable: {enable}");
                if (DeviceManager.GetDeviceService(deviceId) is IVideoDeviceService video)
                {
                    await video.EnableInSensorRoomAsync(deviceId, enable);
                    Logger.Info($"[{trace}]VideoDevice.EnableInSensorRoomAsync success");
                    return true;
                }
                else
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.EnableInSensorRoomAsync error: {ex}");
                throw;
            }
        }

        /// <summary>
        /// Returns the flag reported by the device service, boxed as object, so callers get a bool
        /// back rather than the true used by the setters.
        /// </summary>
        public async Task<object> IsInSensorRoomEnabledAsync(dynamic input)
        {
            uint trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                Logger.Info($"[{trace}]VideoDevice.IsInSensorRoomEnabledAsync, device: {deviceId}");
                if (DeviceManager.GetDeviceService(deviceId) is IVideoDeviceService video)
                {
                    var enbale = await video.IsInSensorRoomEnabledAsync(deviceId);
                    Logger.Info($"[{trace}]VideoDevice.IsInSensorRoomEnabledAsync success, isEnabled: {enbale}");
                    return enbale;
                }
                else
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.IsInSensorRoomEnabledAsync error: {ex}");
                throw;
            }
        }

        /// <summary>
        /// Mirrors EnableInSensorRoomAsync but targets privacy protection, and shares the same
        /// error and return rules.
        /// </summary>
        public async Task<object> EnablePrivacyProtectionAsync(dynamic input)
        {
            uint trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                bool enable = (bool)input.enable;
                Logger.Info($"[{trace}]VideoDevice.EnablePrivacyProtectionAsync, device: {deviceId}, enable: {enable}");
                if (DeviceManager.GetDeviceService(deviceId) is IVideoDeviceService video)
                {
                    await video.EnablePrivacyProtectionAsync(deviceId, enable);
                    Logger.Info($"[{trace}]VideoDevice.EnablePrivacyProtectionAsync success");
                    return true;
                }
                else
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.EnablePrivacyProtectionAsync error: {ex}");
                throw;
            }
        }

        /// <summary>
        /// Read counterpart of EnablePrivacyProtectionAsync. It returns the service's current
        /// setting without changing it.
        /// </summary>
        public async Task<object> IsPrivacyProtectionEnabledAsync(dynamic input)
        {
            uint trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                Logger.Info($"[{trace}]VideoDevice.IsPrivacyProtectionEnabledAsync, device: {deviceId}");
                if (DeviceManager.GetDeviceService(deviceId) is IVideoDeviceService video)
                {
                    var enbale = await video.IsPrivacyProtectionEnabledAsync(deviceId);
                    Logger.Info($"[{trace}]VideoDevice.IsPrivacyProtectionEnabledAsync success, isEnabled: {enbale}");
                    return enbale;
                }
                else
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.IsPrivacyProtectionEnabledAsync error: {ex}");
                throw;
            }
        }

        /// <summary>
        /// The mode is forwarded as a raw int with no range check in this method, so any validation
        /// is left to the device service.
        /// </summary>
        public async Task<object> SetAutoExposureModeAsync(dynamic input)
        {
            uint trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                int mode = (int)input.mode;
                Logger.Info($"[{trace}]VideoDevice.SetAutoExposureModeAsync, device: {deviceId}, mode: {mode}");
                if (DeviceManager.GetDeviceService(deviceId) is IVideoDeviceService video)
                {
                    await video.SetAutoExposureModeAsync(deviceId, mode);
                    Logger.Info($"[{trace}]VideoDevice.SetAutoExposureModeAsync success");
                    return true;
                }
                else
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.SetAutoExposureModeAsync error: {ex}");
                throw;
            }
        }
    }
}
