/*
 * Exposes zoom, pan and tilt controls of a video device to callers that pass loosely typed input
 * objects. Each method reads deviceId plus either flags or a value from the dynamic input, looks
 * up the device's service through DeviceManager, and forwards the call to the matching
 * IVideoDeviceService method. Getters reshape the service result into an anonymous object with
 * five range fields, while setters return the service's result unchanged. Every method logs entry
 * and success under one trace token, and on any failure logs the exception and rethrows it, so
 * errors still reach the caller.
 */
using System;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Logging;
using UC.Core;
using UC.Model;

#nullable enable

namespace UC.Electron
{
    public partial class VideoDevice
    {
        #region zoom

        public async Task<dynamic> GetZoomValuesAsync(dynamic input)
        {
            // The token is taken once before the try so the entry, success and error lines of this
            // call all carry the same prefix and can be matched in the log.
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                // The flags arrive as a number and are converted to int first, then to the enum.
                // If the input lacks the member or holds a value that cannot be converted, the
                // runtime binder throws inside the try, so the failure is logged and rethrown like
                // any other.
                var flags = (UvcValueFlags)(int)input.flags;

                Logger.Info($"[{trace}]VideoDevice.GetZoomValuesAsync, device: {deviceId}, flags: {flags}");

                // The `as` cast yields null both when no service is found and when the service is
                // not a video service, so the single null check below covers both cases with one
                // message.
                var deviceService = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (deviceService is null) { throw new Exception($"This device(`{deviceId}`) is not a video device"); }

                var result = await deviceService.GetZoomValuesAsync(deviceId, flags);
                Logger.Info($"[{trace}]VideoDevice.GetZoomValuesAsync success, values: ({result})");

                // Only these five properties are copied into a new anonymous object, so the caller
                // sees just the range fields and not the service's own result type.
                return new
                {
                    MaxValue = result.MaxValue,
                    MinValue = result.MinValue,
                    Step = result.Step,
                    CurrentValue = result.CurrentValue,
                    DefaultValue = result.DefaultValue,
                };
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.GetZoomValuesAsync error: {ex}");
                // A bare rethrow keeps the original stack trace after the error has been logged.
                throw;
            }
        }

        public async Task<dynamic> SetZoomValueAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                // Zoom is narrowed to short here, while pan and tilt below use int, so a zoom
                // value outside the short range must not reach this line.
                short zoom = (short)input.value;

                Logger.Info($"[{trace}]VideoDevice.SetZoomValueAsync, device: {deviceId}, value: {zoom}");

                var deviceService = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (deviceService is null) { throw new Exception($"This device(`{deviceId}`) is not a video device"); }

                var boundary = await deviceService.SetZoomValueAsync(deviceId, zoom);
                Logger.Info($"[{trace}]VideoDevice.SetZoomValueAsync success, boundary: {boundary}");

                // The value from the service is passed back without reshaping, unlike the getters.
                return boundary;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.SetZoomValueAsync error: {ex}");
                throw;
            }
        }

        #endregion

        #region pan

        /// <summary>
        /// Same flow as the zoom getter: parse deviceId and flags, resolve the video service, then
        /// copy the five range fields from the pan result.
        /// </summary>
        public async Task<dynamic> GetPanValuesAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                var flags = (UvcValueFlags)(int)input.flags;

                Logger.Info($"[{trace}]VideoDevice.GetPanValuesAsync, device: {deviceId}, flags: {flags}");

                var deviceService = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (deviceService is null) { throw new Exception($"This device(`{deviceId}`) is not a video device"); }

                var result = await deviceService.GetPanValuesAsync(deviceId, flags);
                Logger.Info($"[{trace}]VideoDevice.GetPanValuesAsync success, values: ({result})");

                return new
                {
                    MaxValue = result.MaxValue,
                    MinValue = result.MinValue,
                    Step = result.Step,
                    CurrentValue = result.CurrentValue,
                    DefaultValue = result.DefaultValue,
                };
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.GetPanValuesAsync error: {ex}");
                throw;
            }
        }

        /// <summary>
        /// Mirrors the zoom setter, except that the value is read as int instead of short.
        /// </summary>
        public async Task<dynamic> SetPanValueAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                int value = (int)input.value;

                Logger.Info($"[{trace}]VideoDevice.SetPanValueAsync, device: {deviceId}, value: {value}");

                var deviceService = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (deviceService is null) { throw new Exception($"This device(`{deviceId}`) is not a video device"); }

                var boundary = await deviceService.SetPanValueAsync(deviceId, value);
                Logger.Info($"[{trace}]VideoDevice.SetPanValueAsync success, boundary: {boundary}");

                return boundary;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.SetPanValueAsync error: {ex}");
                throw;
            }
        }

        #endregion

        #region tilt

        /// <summary>
        /// Same flow as the zoom and pan getters, querying the tilt values instead.
        /// </summary>
        public async Task<dynamic> GetTiltValuesAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                var flags = (UvcValueFlags)(int)input.flags;

                Logger.Info($"[{trace}]VideoDevice.GetTiltValuesAsync, device: {deviceId}, flags: {flags}");

                var deviceService = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (deviceService is null) { throw new Exception($"This device(`{deviceId}`) is not a video device"); }

                var result = await deviceService.GetTiltValuesAsync(deviceId, flags);
                Logger.Info($"[{trace}]VideoDevice.GetTiltValuesAsync success, values: ({result})");

                return new
                {
                    MaxValue = result.MaxValue,
                    MinValue = result.MinValue,
                    Step = result.Step,
                    CurrentValue = result.CurrentValue,
                    DefaultValue = result.DefaultValue,
                };
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.GetTiltValuesAsync error: {ex}");
                throw;
            }
        }

        /// <summary>
        /// Same flow as the pan setter, with the int value forwarded to the tilt call and the
        /// service's result returned unchanged.
        /// </summary>
        public async Task<dynamic> SetTiltValueAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                int value = (int)input.value;

                Logger.Info($"[{trace}]VideoDevice.SetTiltValueAsync, device: {deviceId}, value: {value}");

                var deviceService = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (deviceService is null) { throw new Exception($"This device(`{deviceId}`) is not a video device"); }

                var boundary = await deviceService.SetTiltValueAsync(deviceId, value);
                Logger.Info($"[{trace}]VideoDevice.SetTiltValueAsync success, boundary: {boundary}");

                return boundary;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.SetTiltValueAsync error: {ex}");
                throw;
            }
        }

        #endregion
    }
}
