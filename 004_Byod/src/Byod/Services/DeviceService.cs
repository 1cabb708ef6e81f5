/*
 * Picks the one device the BYOD services should work against and hands its ID to them.
 * GetTargetDeviceId reads the device list from DeviceManager and checks the environment through
 * SystemHelper. It then searches for an XBoardV7 model in the IsElnebexIfp7 environment, or for a
 * Console-type device in the console environment. InitializeServices passes that ID to
 * HotSpotService, ShareService and ByodService in that order. Once StartListening has subscribed
 * to DeviceManager.DeviceChanged, it reruns on every device change. Lookups and initialization
 * catch their exceptions, log them and return null, nothing or an empty list instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UC.Core;
using UC.Model;
using UC.Common.Logging;
using Byod.Utils;
using Byod.Services.Share;

namespace Byod.Services
{
    public class DeviceService
    {
        /// <summary>
        /// Lazy in its default mode builds the single instance on first access to Instance, and
        /// only once even if several threads reach it together; the private constructor leaves this
        /// as the only way to get one.
        /// </summary>
        private static readonly Lazy<DeviceService> _instance = new Lazy<DeviceService>(() => new DeviceService());
        public static DeviceService Instance => _instance.Value;

        /// <summary>
        /// Records whether OnDeviceChanged is attached to DeviceManager.DeviceChanged, so the
        /// handler is subscribed at most once and unsubscribed only when it was subscribed.
        /// </summary>
        private bool m_isListening = false;

        private DeviceService()
        {
            Logger.Info("DeviceService initialized");
        }

        /// <summary>
        /// 开始监听设备
        /// </summary>
        public void StartListening()
        {
            // Without this guard a second call would attach the handler again, and each device
            // change would then reinitialize the services twice.
            if (m_isListening)
            {
                return;
            }

            m_isListening = true;
            DeviceManager.DeviceChanged += OnDeviceChanged;
            Logger.Info("Started listening for device changes");
        }

        /// <summary>
        /// 停止监听设备
        /// </summary>
        public void StopListening()
        {
            // Returns early when not listening, keeping the flag and the event subscription in
            // step.
            if (!m_isListening)
            {
                return;
            }

            m_isListening = false;
            DeviceManager.DeviceChanged -= OnDeviceChanged;
            Logger.Info("Stopped listening for device changes");
        }

        /// <summary>
        /// 处理设备变化事件
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">设备变化事件参数</param>
        private void OnDeviceChanged(object sender, EventArgs e)
        {
            // The event arguments are not inspected: any change, whatever device it concerns,
            // triggers a fresh choice of target device and a reinitialization of all three
            // services.
            Logger.Info("Device changed detected, reinitializing services...");
            // 重新初始化服务
            InitializeServices();
        }

        /// <summary>
        /// 初始化服务，将 deviceId 传递给各个服务
        /// </summary>
        public void InitializeServices()
        {
            try
            {
                Logger.Info("Starting services initialization");

                // 获取设备 ID - 优先通过设备类型查找
                string deviceId = GetTargetDeviceId();

                // With no target device none of the three services is touched, so each keeps
                // whatever device ID an earlier run gave it.
                if (deviceId == null)
                {
                    Logger.Warn("No target device ID found, initializing services with null device ID");
                    return;
                }

                // 初始化 HotSpotService - 使用目标设备ID
                Logger.Info("Initializing HotSpotService...");
                // Reading Instance here creates the singleton if it does not exist yet, before
                // Init is called on it; the same step is repeated for the other two services.
                _ = HotSpotService.Instance; // 确保实例被创建
                // The services are initialized in this order; if one Init throws, the catch below
                // skips the ones after it, so a ShareService failure leaves ByodService with its
                // previous ID.
                HotSpotService.Instance.Init(deviceId);

                // 初始化 ShareService - 使用目标设备ID（专用屏幕）
                Logger.Info("Initializing ShareService...");
                _ = ShareService.Instance; // 确保实例被创建
                ShareService.Instance.Init(deviceId);

                // 初始化 ByodService - 使用目标设备ID（通用设备功能）
                Logger.Info("Initializing ByodService...");
                _ = ByodService.Instance; // 确保实例被创建
                ByodService.Instance.Init(deviceId);
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to initialize services: {ex.Message}");
            }
        }

        /// <summary>
        /// 获取目标设备ID - 支持ifp85的IsElnebexIfp7环境
        /// </summary>
        /// <returns>目标设备ID</returns>
        public string GetTargetDeviceId()
        {
            try
            {
                Logger.Info("Getting target device ID");

                var deviceList = DeviceManager.GetDeviceList();
                // A null or empty device list returns null straight away, before the environment
                // is examined.
                if (deviceList == null || !deviceList.Any())
                {
                    Logger.Warn("Device list is not available");
                    return null;
                }

                Logger.Info($"Device list count: {deviceList.Count()}");

                // Every device is logged with its ID, name, type and model, so the log shows why
                // the search below did or did not match.
                foreach (var device in deviceList)
                {
                    Logger.Info($"Device: Id={device.DeviceId}, Name={device.DeviceName}, Type={device.DeviceType}, Model={device.DeviceModel}");
                }

                // 使用SystemHelper检查环境是否支持
                if (!SystemHelper.IsSupportedEnvironment())
                {
                    Logger.Info($"Environment not supported: {SystemHelper.GetEnvironmentType()}");
                    return null;
                }

                // 检查是否为IsElnebexIfp7环境
                if (SystemHelper.IsIfp7Environment())
                {
                    // The IsElnebexIfp7 check comes first, so if both environment checks were true
                    // the XBoard search would run and the console search would not.
                    return FindXBoardDevice(deviceList);
                }
                else if (SystemHelper.IsConsoleEnvironment())
                {
                    return FindConsoleDevice(deviceList);
                }

                // A supported environment that is neither IsElnebexIfp7 nor console has no search
                // rule and yields no device ID.
                return null;
            }
            catch (Exception ex)
            {
                // Any exception during the lookup becomes a null ID, which InitializeServices
                // treats the same as an absent device.
                Logger.Error($"Failed to get target device ID: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// 查找XBoard设备 (在ifp7.x和ifp85环境下)
        /// </summary>
        /// <param name="deviceList">设备列表</param>
        /// <returns>设备ID，未找到返回null</returns>
        private string FindXBoardDevice(IEnumerable<UcDeviceInfo> deviceList)
        {
            Logger.Info("Detected IsElnebexIfp7 environment, looking for XBoardV7 device");

            // 在IsElnebexIfp7环境下，查找XBoardV7设备
            var xBoardDevice = deviceList.FirstOrDefault(d => d.DeviceModel == UcDeviceModel.XBoardV7);

            // FirstOrDefault matches on DeviceModel and takes the first hit in list order; with
            // two XBoardV7 entries the second is ignored.
            if (xBoardDevice != null)
            {
                Logger.Info($"Found XBoardV7 device with ID: {xBoardDevice.DeviceId}");
                return xBoardDevice.DeviceId;
            }

            Logger.Warn("No XBoardV7 device found in IsElnebexIfp7 environment");
            return null;
        }

        /// <summary>
        /// 查找控制台设备 (在安卓12和windows环境下)
        /// </summary>
        /// <param name="deviceList">设备列表</param>
        /// <returns>设备ID，未找到返回null</returns>
        private string FindConsoleDevice(IEnumerable<UcDeviceInfo> deviceList)
        {
            var environmentType = SystemHelper.GetEnvironmentType();
            Logger.Info($"Detected {environmentType} environment, looking for console device");

            // 在安卓12和windows环境下，查找Console设备
            var consoleDevice = deviceList.FirstOrDefault(d => d.DeviceType == UcDeviceType.Console);

            // Here the match is on DeviceType rather than DeviceModel, and again only the first
            // Console device in list order counts: for a list of another device, Console A and
            // Console B, the result is Console A's ID.
            if (consoleDevice != null)
            {
                Logger.Info($"Found console device with ID: {consoleDevice.DeviceId}");
                return consoleDevice.DeviceId;
            }

            Logger.Warn($"No console device found in {environmentType} environment");
            return null;
        }

        /// <summary>
        /// Returns the raw device list without any environment filtering, copied into a new List;
        /// any exception yields an empty list instead, including the one ToList raises when the
        /// manager returns null.
        /// </summary>
        public List<UcDeviceInfo> GetDevices()
        {
            try
            {
                Logger.Info("Getting device list");
                return DeviceManager.GetDeviceList().ToList();
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to get devices: {ex.Message}");
                return new List<UcDeviceInfo>();
            }
        }
    }
}
