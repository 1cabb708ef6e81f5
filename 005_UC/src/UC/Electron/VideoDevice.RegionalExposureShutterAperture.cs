/*
 * Exposes camera exposure controls (regional auto-exposure mode, manual shutter and manual
 * aperture) to a caller that passes loosely typed input objects. Every method reads deviceId plus
 * either a value or a flags field, logs the call under a trace token, and looks the device up
 * through DeviceManager. It then requires the device service to be an IVideoDeviceService and
 * forwards the call to it. Setters return true. Getters return an object holding the range fields
 * (max, min, step, current, default). Any failure is logged with the same token and rethrown.
 */
using System;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Logging;
using UC.Core;
using UC.Model;

namespace UC.Electron
{
    /// <summary>
    /// 视频设备服务
    /// </summary>
    public partial class VideoDevice
    {
        #region 区域像素值

        /// <summary>
        /// 设置区域像素值模式
        /// </summary>
        /// <param name="input">
        /// deviceId      : 设备Id
        /// mode          : 模式
        /// </param>
        /// <returns>执行结果</returns>
        public async Task<object> SetAutoRegionalExposureModeAsync(dynamic input)
        {
            // The token is taken outside the try so that the catch block can tag its error log
            // with the same value as the entry log, which lets the two lines be matched.
            var trace = TraceToken.Newest;

            try
            {
                string deviceId = input.deviceId;
                // Fields of the dynamic input are bound at runtime, so a missing or non-numeric
                // deviceId or mode throws here, inside the try, and is logged like any other
                // failure.
                var mode = (int)input.mode;

                Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(SetAutoRegionalExposureModeAsync)}, device: {deviceId}, mode: {mode}");

                // The `as` cast gives null both for a service of another type and for a null
                // lookup result, so both cases reach the same exception below.
                var deviceService = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (deviceService == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }

                // The call is awaited before the success log, so "success" is written only after
                // the device service has finished without throwing.
                await deviceService.SetAutoRegionalExposureModeAsync(deviceId, mode);

                Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(SetAutoRegionalExposureModeAsync)} success");

                // Failure never shows up as false here; the only way out besides true is an
                // exception.
                return true;
            }
            catch (Exception error)
            {
                Logger.Error($"[{trace}]{nameof(VideoDevice)}.{nameof(SetAutoRegionalExposureModeAsync)} error: {error}");
                // A bare throw rethrows the original exception with its stack trace, so the caller
                // sees the device service's own error rather than a wrapper.
                throw;
            }
        }

        /// <summary>
        /// 获取区域像素值模式的属性
        /// </summary>
        /// <param name="input">
        /// deviceId      : 设备Id
        /// flags         : 属性标记
        /// </param>
        /// <returns>属性结果</returns>
        public async Task<object> GetAutoRegionalExposureValuesAsync(dynamic input)
        {
            var trace = TraceToken.Newest;

            try
            {
                string deviceId = input.deviceId;
                // The value is converted to int first and then to UvcValueFlags; an enum cast does
                // not validate, so any integer, including combinations the enum does not name, is
                // passed on unchecked.
                var flags = (UvcValueFlags)(int)input.flags;

                Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(GetAutoRegionalExposureValuesAsync)}, device: {deviceId}, flags: {flags}");

                var deviceService = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (deviceService == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }

                var values = await deviceService.GetAutoRegionalExposureValuesAsync(deviceId, flags);

                Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(GetAutoRegionalExposureValuesAsync)} success, values: ({values})");

                // The anonymous object copies five properties, and their names become the member
                // names the caller receives; renaming them changes what the caller sees. If values
                // were null, this line would throw inside the try.
                return new
                {
                    values.MaxValue,
                    values.MinValue,
                    values.Step,
                    values.CurrentValue,
                    values.DefaultValue
                };
            }
            catch (Exception error)
            {
                Logger.Error($"[{trace}]{nameof(VideoDevice)}.{nameof(GetAutoRegionalExposureValuesAsync)} error: {error}");
                throw;
            }
        }

        #endregion

        #region 门(快门)

        /// <summary>
        /// 设置门(快门)的值
        /// </summary>
        /// <param name="input">
        /// deviceId      : 设备Id
        /// value         : 值
        /// </param>
        /// <returns>执行结果</returns>
        public async Task<object> SetManualExposureShutterAsync(dynamic input)
        {
            var trace = TraceToken.Newest;

            try
            {
                string deviceId = input.deviceId;
                // No range or step check is made before forwarding; the bounds that
                // GetManualExposureShutterAsync reports are not consulted here.
                var value = (int)input.value;

                Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(SetManualExposureShutterAsync)}, device: {deviceId}, value: {value}");

                var deviceService = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (deviceService == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }

                await deviceService.SetManualExposureShutterAsync(deviceId, value);

                Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(SetManualExposureShutterAsync)} success");

                return true;
            }
            catch (Exception error)
            {
                Logger.Error($"[{trace}]{nameof(VideoDevice)}.{nameof(SetManualExposureShutterAsync)} error: {error}");
                throw;
            }
        }

        /// <summary>
        /// 获取门(快门)的属性
        /// </summary>
        /// <param name="input">
        /// deviceId      : 设备Id
        /// flags         : 属性标记
        /// </param>
        /// <returns>属性结果</returns>
        public async Task<object> GetManualExposureShutterAsync(dynamic input)
        {
            var trace = TraceToken.Newest;

            try
            {
                string deviceId = input.deviceId;
                var flags = (UvcValueFlags)(int)input.flags;

                Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(GetManualExposureShutterAsync)}, device: {deviceId}, flags: {flags}");

                var deviceService = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (deviceService == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }

                // The flags read above decide which attribute values the device service is asked
                // for; this method only passes them through and reshapes the result.
                var values = await deviceService.GetManualExposureShutterAsync(deviceId, flags);

                Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(GetManualExposureShutterAsync)} success, values: ({values})");

                return new
                {
                    values.MaxValue,
                    values.MinValue,
                    values.Step,
                    values.CurrentValue,
                    values.DefaultValue
                };
            }
            catch (Exception error)
            {
                Logger.Error($"[{trace}]{nameof(VideoDevice)}.{nameof(GetManualExposureShutterAsync)} error: {error}");
                throw;
            }
        }

        #endregion

        #region 光圈

        /// <summary>
        /// 设置光圈的值
        /// </summary>
        /// <param name="input">
        /// deviceId      : 设备Id
        /// value         : 值
        /// </param>
        /// <returns>执行结果</returns>
        public async Task<object> SetManualExposureApertureAsync(dynamic input)
        {
            var trace = TraceToken.Newest;

            try
            {
                string deviceId = input.deviceId;
                // As with the shutter, the aperture value goes to the device unchecked against any
                // range or step.
                var value = (int)input.value;

                Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(SetManualExposureApertureAsync)}, device: {deviceId}, value: {value}");

                var deviceService = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (deviceService == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }

                // This follows the same lookup, forward and log order as the other setters, so a
                // non-video device fails before anything is sent.
                await deviceService.SetManualExposureApertureAsync(deviceId, value);

                Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(SetManualExposureApertureAsync)} success");

                return true;
            }
            catch (Exception error)
            {
                Logger.Error($"[{trace}]{nameof(VideoDevice)}.{nameof(SetManualExposureApertureAsync)} error: {error}");
                throw;
            }
        }
        #endregion
    }
}
