/*
 * Exposes three video-device operations that take a loosely typed input object: setting fake head
 * positions for a video fence, and reading or setting AI function sensitivity for a camera mode.
 * Each method reads its fields from the dynamic input and asks DeviceManager for the service
 * behind the device id. It rejects any service that is not an IVideoDeviceService, then forwards
 * the converted values to that service. Every step is logged under one trace token. Failures are
 * logged and rethrown, so callers still receive the original exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Logging;
using UC.Core;
using UC.Model.Sytazo;

namespace UC.Electron
{
    public partial class VideoDevice
    {
        /// <summary>
        /// Returns true once the service call completes; any failure surfaces as an exception
        /// rather than a false result.
        /// </summary>
        public async Task<object> SetVideoFenceFakeHeadPositionsAsync(dynamic input)
        {
            // Captured once so that the start, success and error log lines of this call share the
            // same token.
            var trace = TraceToken.Newest;
            try
            {
                var deviceId = (string)input.deviceId;
                Logger.Info($"[{trace}]VideoDevice.SetVideoFenceFakeHeadPositionsAsync, device: {deviceId}");

                // Any service that does not implement IVideoDeviceService becomes null here and is
                // rejected with an exception.
                var service = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (service is null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }

                // Convert the input points to VideoFenceFakeHeadInfo list
                var points = ((IEnumerable<dynamic>)input.points).Select(p => new VideoFenceFakeHeadInfo(
                    (byte)p.headId,
                    (short)p.x,
                    (short)p.y,
                    (short)p.width,
                    (short)p.height
                )).ToList();
                
                // Reading points.Count works because ToList has already run every dynamic
                // conversion, so a malformed point fails before anything reaches the device.
                Logger.Debug($"VideoDevice.SetVideoFenceFakeHeadPositionsAsync: Setting {points.Count} fake head positions");
                // The whole converted list is handed to the service in a single call, not one head
                // at a time.
                await service.SetVideoFenceFakeHeadPostionsAsync(deviceId, points);
                Logger.Info($"[{trace}]VideoDevice.SetVideoFenceFakeHeadPositionsAsync success");
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.SetVideoFenceFakeHeadPositionsAsync error: {ex}");
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }

        public async Task<object> GetAiFunctionSensitivityAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                var deviceId = (string)input.deviceId;
                // The raw int is what goes to the service; the cast to SytazoCameraMode is used
                // only to make the log readable.
                var mode = (int)input.mode;

                Logger.Info($"[{trace}]VideoDevice.GetAiFunctionSensitivityAsync, device: {deviceId}, mode: {(SytazoCameraMode)mode}");

                var device = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (device is null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }

                var level = await device.GetAiFunctionSensitivityAsync(deviceId, mode);
                // The level is returned boxed as object; for a value with no SensitivityLevel
                // name, the log shows the number.
                Logger.Info($"[{trace}]VideoDevice.GetAiFunctionSensitivityAsync success, level: {(SensitivityLevel)level}");
                return level;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.GetAiFunctionSensitivityAsync error: {ex}");
                throw;
            }
        }

        public async Task<object> SetAiFunctionSensitivityAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                var deviceId = (string)input.deviceId;
                var mode = (int)input.mode;
                var level = (int)input.level;

                Logger.Info($"[{trace}]VideoDevice.SetAiFunctionSensitivityAsync, device: {deviceId}, mode: {(SytazoCameraMode)mode}, level: {(SensitivityLevel)level}");

                var device = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (device is null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }

                await device.SetAiFunctionSensitivityAsync(deviceId, mode, level);
                Logger.Info($"[{trace}]VideoDevice.SetAiFunctionSensitivityAsync success");
                // Awaiting Task.FromResult(true) finishes at once, so the result is the same as
                // returning true directly.
                return await Task.FromResult(true);
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.SetAiFunctionSensitivityAsync error: {ex}");
                throw;
            }
        }
    }
}
