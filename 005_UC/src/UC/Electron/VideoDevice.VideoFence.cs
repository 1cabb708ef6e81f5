/*
 * Exposes video-fence operations on a video device to a caller that passes loosely typed input.
 * Every method follows the same steps. It reads deviceId from the dynamic input and looks up the
 * device's service through DeviceManager. It requires that service to be an IVideoDeviceService,
 * delegates the call to it, and turns the result into anonymous objects with camelCase fields.
 * Each call takes a trace token so that its info and error log lines can be matched, and any
 * exception is logged and then rethrown to the caller.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Threading.Tasks;

using UC.Core;
using UC.Common;
using UC.Common.Logging;
using UC.Model;
using UC.Model.Sytazo;
using UC.Model.Byod;

namespace UC.Electron
{
    public partial class VideoDevice
    {
        /// <summary>
        /// 是否启用电子围栏测量
        /// 设置后，后续做人脸查询，会有返回的结果
        /// </summary>
        /// <param name="input">包含 deviceId</param>
        /// <returns>是否启用</returns>
        public async Task<object> IsVideoFenceMeasureEnabledAsync(dynamic input)
        {
            // The token is read before the try block so the catch handler can log the error under
            // the same trace value as the entry line.
            uint trace = TraceToken.Newest;
            try
            {
                // deviceId is bound at runtime, so a missing member or a value that cannot be cast
                // to string throws here, inside the try block, and is logged by the catch.
                string deviceId = (string)input.deviceId;
                Logger.Info($"[{trace}]VideoDevice.IsVideoFenceMeasureEnabledAsync, device: {deviceId}");

                // The negated type pattern matches both a null result and a service of some other
                // type, so an unknown deviceId also ends in this exception.
                if (DeviceManager.GetDeviceService(deviceId) is not IVideoDeviceService videoDeviceService)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }

                bool isEnabled = await videoDeviceService.IsVideoFenceMeasureEnabledAsync(deviceId);
                Logger.Info($"[{trace}]VideoDevice.IsVideoFenceMeasureEnabledAsync success, isEnabled: {isEnabled}");
                return isEnabled;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.IsVideoFenceMeasureEnabledAsync error: {ex}");
                // A bare throw rethrows the exception with its original stack trace after logging
                // it.
                throw;
            }
        }

        /// <summary>
        /// 获取人脸坐标参数
        /// </summary>
        /// <param name="input">包含 deviceId</param>
        /// <returns>人脸信息列表</returns>
        public async Task<object> GetVideoFenceFacePositionsAsync(dynamic input)
        {
            uint trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                Logger.Info($"[{trace}]VideoDevice.GetVideoFenceFacePositionsAsync, device: {deviceId}");

                if (DeviceManager.GetDeviceService(deviceId) is not IVideoDeviceService videoDeviceService)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }

                var positions = await videoDeviceService.GetVideoFenceFacePositionsAsync(deviceId);
                Logger.Info($"[{trace}]VideoDevice.GetVideoFenceFacePositionsAsync success, count: {positions.Count}");

                // Select is deferred, so the anonymous objects are built only when the caller
                // enumerates the result, after this method has returned. For that reason the catch
                // block below does not see errors raised during enumeration.
                return positions.Select(p => new
                {
                    faceNo = p.FaceNo,
                    inFence = p.InFence,
                    x = p.X,
                    y = p.Y,
                    width = p.Width,
                    height = p.Height,
                    lookDownX = p.LookDownX,
                    lookDownY = p.LookDownY
                });
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.GetVideoFenceFacePositionsAsync error: {ex}");
                throw;
            }
        }

        /// <summary>
        /// 设置电子围栏获取点参数
        /// </summary>
        /// <param name="input">包含 deviceId 和 points (异化顺时针点列表)</param>
        /// <returns>是否成功</returns>
        public async Task<object> SetVideoFenceAreaPointsAsync(dynamic input)
        {
            uint trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                Logger.Info($"[{trace}]VideoDevice.SetVideoFenceAreaPointsAsync, device: {deviceId}");

                if (DeviceManager.GetDeviceService(deviceId) is not IVideoDeviceService videoDeviceService)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }

                // 转换输入点列表
                var points = ((IEnumerable<dynamic>)input.points).Select(p => new VideoFencePointInfo(
                    (byte)p.pointNo,  // pointNo
                    (float)p.x,       // x (摄像头图像横坐标，单位：像素)
                    (float)p.y        // y (摄像头图像纵坐标，单位：像素)
                )).ToList();

                Logger.Debug($"SetVideoFenceAreaPointsAsync: Setting {points.Count} area points");

                // 调用设备设置
                await videoDeviceService.SetVideoFenceAreaPointsAsync(deviceId, points);

                Logger.Info($"[{trace}]VideoDevice.SetVideoFenceAreaPointsAsync success");
                // The method returns true only when SetVideoFenceAreaPointsAsync completes. A
                // failure reaches the caller as the rethrown exception and never as false.
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.SetVideoFenceAreaPointsAsync error: {ex}");
                throw;
            }
        }
        /// <summary>
        /// 获取电子围栏获取点参数
        /// </summary>
        /// <param name="input">包含 deviceId</param>
        /// <returns>获取点参数列表</returns>
        public async Task<object> GetVideoFenceAreaPointsAsync(dynamic input)
        {
            uint trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                Logger.Info($"[{trace}]VideoDevice.GetVideoFenceAreaPointsAsync, device: {deviceId}");

                if (DeviceManager.GetDeviceService(deviceId) is not IVideoDeviceService videoDeviceService)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }

                var points = await videoDeviceService.GetVideoFenceAreaPointsAsync(deviceId);
                Logger.Info($"[{trace}]VideoDevice.GetVideoFenceAreaPointsAsync success, count: {points.Count}");

                // The output uses the same pointNo, x and y field names that
                // SetVideoFenceAreaPointsAsync reads from input.points, so a result from this
                // method can be passed back as the points of a set call.
                return points.Select(p => new
                {
                    pointNo = p.PointNo,
                    x = p.X,
                    y = p.Y
                });
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.GetVideoFenceAreaPointsAsync error: {ex}");
                throw;
            }
        }

        /// <summary>
        /// 获取电子围栏投影点参数
        /// </summary>
        /// <param name="input">包含 deviceId</param>
        /// <returns>投影点参数列表</returns>
        public async Task<object> GetVideoFenceAreaProjectionsAsync(dynamic input)
        {
            uint trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                Logger.Info($"[{trace}]VideoDevice.GetVideoFenceAreaProjectionsAsync, device: {deviceId}");

                if (DeviceManager.GetDeviceService(deviceId) is not IVideoDeviceService videoDeviceService)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }

                var projections = await videoDeviceService.GetVideoFenceAreaProjectionsAsync(deviceId);
                Logger.Info($"[{trace}]VideoDevice.GetVideoFenceAreaProjectionsAsync success, count: {projections.Count}");

                // Projection points are returned in the same pointNo, x and y shape as the area
                // points, and like them they are produced lazily on enumeration.
                return projections.Select(p => new
                {
                    pointNo = p.PointNo,
                    x = p.X,
                    y = p.Y
                });
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.GetVideoFenceAreaProjectionsAsync error: {ex}");
                throw;
            }
        }
    }
}
