/*
 * Exposes five asynchronous video-device operations to a caller that passes a dynamic input
 * object: switching the output to black and querying that state, two tracing adjustments, and
 * reading a network card's configuration. Each method reads deviceId (plus enable or nicNo where
 * needed) and looks up the device's service through DeviceManager. It requires that service to be
 * an IVideoDeviceService, then forwards the call to it. Every method logs its start, success and
 * error with a per-call trace value. Failures are logged and rethrown rather than turned into a
 * false result.
 */
using System;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Logging;
using UC.Core;


namespace UC.Electron
{
    /// <summary>
    /// 视像(摄像机，视频矩阵等)
    /// </summary>
    public partial class VideoDevice
    {
        /// <summary>
        /// 设置/取消摄像设备，或摄像镜头的输出的黑场
        /// input:
        ///     {
        ///       deviceId: "xx", // 设备id
        ///       enable: true    // bool类型，true表示设置黑场，false 取消黑场
        ///     }
        /// return isSuccess(bool, 是否成功) 
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public async Task<dynamic> EnableOutputBlackAsync(dynamic input)
        {
            // The trace value is read once, before the try, so the start, success and error log
            // lines of this call all carry the same number.
            uint trace = TraceToken.Newest;
            try
            {
                // Values are pulled from the dynamic input by runtime binding; a field that cannot
                // be cast raises an exception, which the catch below logs and rethrows.
                string deviceId = (string)input.deviceId;
                bool enable = (bool)input.enable;

                Logger.Info($"[{trace}]VideoDevice.EnableOutputBlackAsync, device: {deviceId}, enable: {enable}");

                // The `as` cast yields null both when the lookup returns null and when the service
                // is not an IVideoDeviceService, so either case is reported as "not a video
                // device".
                var videoDevice = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (videoDevice == null) { throw new Exception("This device(`" + deviceId + "`) is not a video device"); }
                // Awaiting here means a failure on the device side reaches the catch block before
                // the success line is logged.
                await videoDevice.EnableOutputBlackAsync(deviceId, enable);

                Logger.Info($"[{trace}]VideoDevice.EnableOutputBlackAsync success");
                // The result is true whenever this line is reached; an unsuccessful call never
                // returns false but throws instead.
                return true;
            }
            catch (Exception err)
            {
                Logger.Error($"[{trace}]VideoDevice.EnableOutputBlackAsync error: {err}");
                // A bare throw keeps the original exception and stack trace for the caller after
                // logging.
                throw;
            }
        }

        /// <summary>
        /// 查询摄像设备，或摄像镜头的输出是否是黑场
        /// input:
        ///     {
        ///       deviceId: "xx", // 设备id
        ///     }
        /// return isEnabled(bool, 输出是否是黑场) 
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public async Task<dynamic> IsOutputBlackEnabledAsync(dynamic input)
        {
            uint trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;

                Logger.Info($"[{trace}]VideoDevice.IsOutputBlackEnabledAsync, device: {deviceId}");

                var videoDevice = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (videoDevice == null) { throw new Exception("This device(`" + deviceId + "`) is not a video device"); }
                // The flag from the service is logged and returned unchanged; this method adds no
                // interpretation of its own.
                bool isEnabled = await videoDevice.IsOutputBlackEnabledAsync(deviceId);

                Logger.Info($"[{trace}]VideoDevice.IsOutputBlackEnabledAsync success, isEnabled: {isEnabled}");
                return isEnabled;
            }
            catch (Exception err)
            {
                Logger.Error($"[{trace}]VideoDevice.IsOutputBlackEnabledAsync error: {err}");
                throw;
            }
        }

        /// <summary>
        /// 白平衡调校-蓝色微调
        /// input:
        ///     {
        ///       deviceId: "xx", // 设备id
        ///     }
        /// return isSuccess(bool, 是否成功) 
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public async Task<dynamic> AdjustTracingLeftAsync(dynamic input)
        {
            uint trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;

                Logger.Info($"[{trace}]VideoDevice.AdjustTracingLeftAsync, device: {deviceId}");

                var videoDevice = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (videoDevice == null) { throw new Exception("This device(`" + deviceId + "`) is not a video device"); }
                // Only the device id is forwarded and no step size is passed, so how far one call
                // moves the adjustment is left to the device service.
                await videoDevice.AdjustTracingLeftAsync(deviceId);

                Logger.Info($"[{trace}]VideoDevice.AdjustTracingLeftAsync success");
                return true;
            }
            catch (Exception err)
            {
                Logger.Error($"[{trace}]VideoDevice.AdjustTracingLeftAsync error: {err}");
                throw;
            }
        }

        /// <summary>
        /// 白平衡调校-黄色微调
        /// input:
        ///     {
        ///       deviceId: "xx", // 设备id
        ///     }
        /// return isSuccess(bool, 是否成功) 
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public async Task<dynamic> AdjustTracingRightAsync(dynamic input)
        {
            uint trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;

                Logger.Info($"[{trace}]VideoDevice.AdjustTracingRightAsync, device: {deviceId}");

                var videoDevice = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (videoDevice == null) { throw new Exception("This device(`" + deviceId + "`) is not a video device"); }
                // This mirrors AdjustTracingLeftAsync, with the same lookup, the same type check,
                // the same logging and the same true-or-throw result.
                await videoDevice.AdjustTracingRightAsync(deviceId);

                Logger.Info($"[{trace}]VideoDevice.AdjustTracingRightAsync success");
                return true;
            }
            catch (Exception err)
            {
                Logger.Error($"[{trace}]VideoDevice.AdjustTracingRightAsync error: {err}");
                throw;
            }
        }

        /// <summary>
        /// 获取设备网络配置
        /// input:
        ///     {
        ///       deviceId: "xx", // 设备id
        ///       nicNo: 0,       // int类型，网卡序号
        ///     }
        /// return { isDhcpEnabled(bool, 是否DHCP), ipAddress(string, 静态IP地址), mask(string, 静态掩码), gateway(string, 静态默认网关) }
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public async Task<dynamic> GetNetworkConfigAsync(dynamic input)
        {
            uint trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                // nicNo is passed through without any range check, so an index such as 0 or 1 is
                // only validated, if at all, by the device service.
                int nicNo = (int)input.nicNo;

                Logger.Info($"[{trace}]VideoDevice.GetNetworkConfigAsync, device: {deviceId}, nicNo: {nicNo}");

                var videoDevice = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
                if (videoDevice == null) { throw new Exception("This device(`" + deviceId + "`) is not a video device"); }
                // The returned configuration object is only read here; its four members are copied
                // into the result below.
                var nicConfig = await videoDevice.GetNetworkConfigAsync(deviceId, nicNo);

                // Only the DHCP flag and IP address are logged on success, so the mask and gateway
                // never appear in the log.
                Logger.Info($"[{trace}]VideoDevice.GetNetworkConfigAsync success, isDhcp: {nicConfig.IsDhcpEnabled}, ip: {nicConfig.IpAddress}");
                // 注：Tuple无法从C#返回至js
                return new
                {
                    @isDhcpEnabled = nicConfig.IsDhcpEnabled,
                    @ipAddress = nicConfig.IpAddress,
                    @mask = nicConfig.Mask,
                    @gateway = nicConfig.Gateway
                };
            }
            catch (Exception err)
            {
                // The nicNo and device id already appear in the earlier start log with the same
                // trace value, so only the exception is written here.
                Logger.Error($"[{trace}]VideoDevice.GetNetworkConfigAsync error: {err}");
                throw;
            }
        }
    }
}
