/*
 * Exposes saturation, sharpness and image-style control for a video device to callers that pass
 * loosely typed input objects. Each method reads its arguments from the dynamic input and asks
 * DeviceManager for the service that owns the device id. It goes on only when that service is an
 * IVideoDeviceService and throws otherwise. Setters forward the value and return true, getters
 * copy the service's range data into a new anonymous object, and image style passes through as a
 * raw integer. Every method logs entry, success and failure under one trace value and rethrows
 * each exception after logging it.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Logging;
using UC.Core;
using UC.Model;
using UC.Model.Sytazo;

namespace UC.Electron
{
    /// <summary>
    /// 视频设备相关能力
    /// </summary>
    public partial class VideoDevice
    {
        /// <summary>
        /// 设置饱和度
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public async Task<object> SetSaturationValueAsync(dynamic input)
        {
            // The trace is read before the try block so the catch handler can tag the error log
            // with the same value as the entry log.
            var trace = TraceToken.Newest;
            try
            {
                // Members of the dynamic input are bound at run time, so a missing or
                // unconvertible member throws inside the try and is logged and rethrown like any
                // other failure.
                string deviceId = (string)input.deviceId;
                int value = (int)input.value;
                Logger.Info($"[{trace}]VideoDevice.SetSaturationValueAsync, device: {deviceId}, value: {value}");
                // A null or non-video service falls to the else branch, and because that exception
                // is raised inside the try, the catch below logs it once before it reaches the
                // caller.
                if (DeviceManager.GetDeviceService(deviceId) is IVideoDeviceService service)
                    await service.SetSaturationValueAsync(deviceId, value);
                else throw new Exception("This device(`" + deviceId + "`) is not a video device");

                Logger.Info($"[{trace}]VideoDevice.SetSaturationValueAsync success");
                // The true result only signals completion; failures never return false but surface
                // as exceptions.
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.SetSaturationValueAsync error: {ex}");
                // The bare throw keeps the original stack trace for the caller.
                throw;
            }
        }

        /// <summary>
        /// 获取饱和度
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public async Task<dynamic> GetSaturationValueAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                // The flags value is converted to int first and then to the enum, so the caller
                // must supply a number, and the enum cast itself does not reject values outside
                // the defined flags.
                UvcValueFlags flags = (UvcValueFlags)(int)input.flags;

                Logger.Info($"[{trace}]VideoDevice.GetSaturationValueAsync, device: {deviceId}, flags: {flags}");
                if (DeviceManager.GetDeviceService(deviceId) is IVideoDeviceService service)
                {
                    var values = await service.GetSaturationValueAsync(deviceId, flags);
                    Logger.Info($"[{trace}]VideoDevice.GetSaturationValueAsync success, values: ({values})");
                    // Only the five range fields are copied into a new anonymous object, so the
                    // caller sees a fixed shape whatever the service's own result type is.
                    return new
                    {
                        MaxValue = values.MaxValue,
                        MinValue = values.MinValue,
                        Step = values.Step,
                        CurrentValue = values.CurrentValue,
                        DefaultValue = values.DefaultValue
                    };
                }

                // Reached only when the lookup did not yield a video service, since the success
                // path returns above.
                throw new Exception("This device(`" + deviceId + "`) is not a video device");
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.GetSaturationValueAsync error: {ex}");
                throw;
            }
        }

        /// <summary>
        /// 设置锐度
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public async Task<object> SetSharpnessValueAsync(dynamic input)
        {
            // Same flow as SetSaturationValueAsync; only the service call and the log text differ.
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                int value = (int)input.value;
                Logger.Info($"[{trace}]VideoDevice.SetSharpnessValueAsync, device: {deviceId}, value: {value}");
                if (DeviceManager.GetDeviceService(deviceId) is IVideoDeviceService service)
                    await service.SetSharpnessValueAsync(deviceId, value);
                else throw new Exception("This device(`" + deviceId + "`) is not a video device");

                Logger.Info($"[{trace}]VideoDevice.SetSharpnessValueAsync success");
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.SetSharpnessValueAsync error: {ex}");
                throw;
            }
        }

        /// <summary>
        /// 获取锐度
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public async Task<dynamic> GetSharpnessValueAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                // Converted through int, as in GetSaturationValueAsync, so the same numeric input
                // rule applies.
                UvcValueFlags flags = (UvcValueFlags)(int)input.flags;

                Logger.Info($"[{trace}]VideoDevice.GetSharpnessValueAsync, device: {deviceId}, flags: {flags}");
                if (DeviceManager.GetDeviceService(deviceId) is IVideoDeviceService service)
                {
                    var values = await service.GetSharpnessValueAsync(deviceId, flags);
                    Logger.Info($"[{trace}]VideoDevice.GetSharpnessValueAsync success, values: ({values})");
                    return new
                    {
                        MaxValue = values.MaxValue,
                        MinValue = values.MinValue,
                        Step = values.Step,
                        CurrentValue = values.CurrentValue,
                        DefaultValue = values.DefaultValue
                    };
                }

                throw new Exception("This device(`" + deviceId + "`) is not a video device");
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.GetSharpnessValueAsync error: {ex}");
                throw;
            }
        }

        /// <summary>
        /// Returns the value the service reports with no range data, unlike the saturation and
        /// sharpness getters.
        /// </summary>
        public async Task<object> GetImageStyleAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;

                Logger.Info($"[{trace}]VideoDevice.GetImageStyleAsync, device: {deviceId}");
                if (DeviceManager.GetDeviceService(deviceId) is IVideoDeviceService service)
                {
                    var style = await service.GetImageStyleAsync(deviceId);
                    // The cast to SytazoImageStyle only affects the log text; the raw value is
                    // returned to the caller unchanged.
                    Logger.Info($"[{trace}]VideoDevice.GetImageStyleAsync success, style: {(SytazoImageStyle)style}");
                    return style;
                }

                throw new Exception("This device(`" + deviceId + "`) is not a video device");
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.GetImageStyleAsync error: {ex}");
                throw;
            }
        }

        public async Task<object> SetImageStyleAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                // The style stays an int for the service, and the enum cast in the log is for
                // display only, so an undefined number such as 99 is still sent and logged as 99.
                int style = (int)input.style;
                Logger.Info($"[{trace}]VideoDevice.SetImageStyleAsync, device: {deviceId}, style: {(SytazoImageStyle)style}");
                if (DeviceManager.GetDeviceService(deviceId) is IVideoDeviceService service)
                    await service.SetImageStyleAsync(deviceId, style);
                else throw new Exception("This device(`" + deviceId + "`) is not a video device");

                Logger.Info($"[{trace}]VideoDevice.SetImageStyleAsync success");
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.SetImageStyleAsync error: {ex}");
                throw;
            }
        }
    }
}
