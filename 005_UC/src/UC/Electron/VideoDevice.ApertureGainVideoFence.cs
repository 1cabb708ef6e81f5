/*
 * Exposes a camera's aperture, gain and video-fence controls to callers that pass a dynamic
 * argument object and await a plain result. Each method follows the same path: it reads its named
 * members from the input, logs them, finds the device's service through DeviceManager, and hands
 * the call on as an IVideoDeviceService. It then logs the outcome and returns a value. Any failure
 * along that path is logged with the same trace tag and rethrown unchanged. The methods share no
 * state of their own and can be called in any order.
 */
using System;
using System.Dynamic;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Logging;
using UC.Core;
using UC.Model;

namespace UC.Electron
{
    public partial class VideoDevice
    {
        /// <summary>
        /// Reads the aperture range and current and default values for one device.
        /// </summary>
        public async Task<object> GetManualExposureApertureAsync(dynamic input)
        {
            // The token is read once, before the try, so that the start, success and error log
            // lines of this one call carry the same tag and can be matched to each other.
            var trace = TraceToken.Newest;
            try
            {
                // Member lookups and casts on the dynamic input happen at run time, inside the
                // try. A missing or unconvertible member therefore fails here and is logged by the
                // catch below.
                string deviceId = (string)input.deviceId;
                // The dynamic value is first converted to int and then to the enum. Any integer
                // passes, including combinations or values that name no UvcValueFlags member, and
                // it is forwarded as is.
                UvcValueFlags flags = (UvcValueFlags)((int)input.flags);
                Logger.Info($"[{trace}]VideoDevice.GetManualExposureApertureAsync, device: {deviceId}, flags: {flags}");
                // The as cast gives null both when no service is found for the id and when the
                // service is not a video one. Both cases end in the same exception.
                var deviceService = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (deviceService == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }
                UvcValues values = await deviceService.GetManualExposureApertureAsync(deviceId, flags);

                Logger.Info($"[{trace}]VideoDevice.GetManualExposureApertureAsync success, values: ({values})");

                // The five fields are copied from UvcValues into an anonymous object, so the
                // caller receives only plain values and not the UvcValues type.
                return new { MaxValue = values.MaxValue, MinValue = values.MinValue, Step = values.Step, CurrentValue = values.CurrentValue, DefaultValue = values.DefaultValue };
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.GetManualExposureApertureAsync error: {ex}");
                // A bare throw rethrows the original exception with its stack trace, so the caller
                // sees the service's own error after it has been logged.
                throw;
            }
        }
        /// <summary>
        /// Writes the gain value for one device. Success is reported by a true result and failure
        /// only by an exception.
        /// </summary>
        public async Task<object> SetManualExposureGainAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                // The value is not checked here against the minimum, maximum or step that
                // GetManualExposureGainAsync reports. Any range rule is left to the service.
                int value = (int)input.value;
                Logger.Info($"[{trace}]VideoDevice.SetManualExposureGainAsync, device: {deviceId}, value: {value}");
                var deviceService = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (deviceService == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }
                await deviceService.SetManualExposureGainAsync(deviceId, value);

                Logger.Info($"[{trace}]VideoDevice.SetManualExposureGainAsync success");

                // True is the only value this method returns. A failed set never returns false.
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.SetManualExposureGainAsync error: {ex}");
                throw;
            }
        }
        /// <summary>
        /// Reads the gain range and the current and default gain values the same way
        /// GetManualExposureApertureAsync reads aperture, with the flags passed through to the
        /// service.
        /// </summary>
        public async Task<object> GetManualExposureGainAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                UvcValueFlags flags = (UvcValueFlags)((int)input.flags);
                Logger.Info($"[{trace}]VideoDevice.GetManualExposureGainAsync, device: {deviceId}, flags: {flags}");
                var deviceService = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (deviceService == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }
                UvcValues values = await deviceService.GetManualExposureGainAsync(deviceId, flags);
                Logger.Info($"[{trace}]VideoDevice.GetManualExposureGainAsync success, values: ({values})");

                return new { MaxValue = values.MaxValue, MinValue = values.MinValue, Step = values.Step, CurrentValue = values.CurrentValue, DefaultValue = values.DefaultValue };
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.GetManualExposureGainAsync error: {ex}");
                throw;
            }
        }
        /// <summary>
        /// Turns the video fence on or off for one device, depending on the enable member.
        /// </summary>
        public async Task<object> EnableVideoFenceAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                // A direct cast, so the input must hold a real boolean. A value such as 0 or
                // "true" fails at run time and is not coerced.
                bool enable = (bool)input.enable;
                Logger.Info($"[{trace}]VideoDevice.EnableVideoFenceAsync, device: {deviceId}, enable: {enable}");
                var deviceService = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (deviceService == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }
                await deviceService.EnableVideoFenceAsync(deviceId, enable);

                Logger.Info($"[{trace}]VideoDevice.EnableVideoFenceAsync success");

                return true;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.EnableVideoFenceAsync error: {ex}");
                throw;
            }
        }
        /// <summary>
        /// Reports the fence state and reads only deviceId from the input.
        /// </summary>
        public async Task<object> IsVideoFenceEnabledAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                Logger.Info($"[{trace}]VideoDevice.IsVideoFenceEnabledAsync, device: {deviceId}");
                var deviceService = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (deviceService == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }
                bool isEnabled = await deviceService.IsVideoFenceEnabledAsync(deviceId);

                Logger.Info($"[{trace}]VideoDevice.IsVideoFenceEnabledAsync success, isEnabled: {isEnabled}");

                // The bool is returned as the object result without any wrapping, unlike the range
                // readers.
                return isEnabled;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.IsVideoFenceEnabledAsync error: {ex}");
                throw;
            }
        }
        /// <summary>
        /// Turns fence measuring on or off, passing enable straight through. No fence state is
        /// checked first.
        /// </summary>
        public async Task<object> EnableVideoFenceMeasureAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                bool enable = (bool)input.enable;
                Logger.Info($"[{trace}]VideoDevice.EnableVideoFenceMeasureAsync, device: {deviceId}, enable: {enable}");
                var deviceService = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (deviceService == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }
                await deviceService.EnableVideoFenceMeasureAsync(deviceId, enable);

                Logger.Info($"[{trace}]VideoDevice.EnableVideoFenceMeasureAsync success");

                return true;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.EnableVideoFenceMeasureAsync error: {ex}");
                throw;
            }
        }
    }
}
