/*
 * Keeps the BYOD camera selection in line with the camera name stored in global config, through a
 * singleton that starts working as soon as the class is first used rather than in Start. The
 * constructor subscribes to session logoff and runs one restore in the background, and each logoff
 * runs another. Start and Stop only log. A restore writes the stored name only when it is
 * non-empty, differs from the current selection and matches a connected camera.
 */
using System.Linq;
using System.Threading.Tasks;
using UC.Camera;
using UC.Common;
using UC.Common.Logging;
using UC.Common.ScreenShare;

namespace Align.Service.Byod
{
    /// <summary>
    /// BYOD配置服务 - 监听账户登出事件并恢复BYOD摄像头配置
    /// </summary>
    public class ByodConfigService : IAlignService
    {
        /// <summary>
        /// The static initializer runs the constructor, so the logoff subscription and the first
        /// restore happen on first access to the class.
        /// </summary>
        public static readonly ByodConfigService Instance = new ByodConfigService();

        private ByodConfigService()
        {
            MainService.SessionLogoff += MainService_SessionLogoff;
            // Running on a thread-pool task keeps config reads and camera enumeration off the
            // caller's thread.
            Task.Run(RestoreByodCameraConfig);
        }

        private void MainService_SessionLogoff(object sender, SessionEventArgs e)
        {
            Logger.Info("Account logoff detected, restore BYOD camera config");
            // 账户登出时，恢复BYOD摄像头配置
            Task.Run(RestoreByodCameraConfig);
        }

        public void Start()
        {
            Logger.Info("ByodConfigService start");
        }

        public void Stop()
        {
            Logger.Info("ByodConfigService stop");
        }

        /// <summary>
        /// 恢复BYOD摄像头配置（仅当当前摄像头与配置不一致且配置的摄像头存在时写入配置文件）
        /// </summary>
        private void RestoreByodCameraConfig()
        {
            Logger.Info($"RestoreByodCameraConfig start");
            // 读取配置文件中保存的摄像头名称
            var configCameraName = GlobalConfig.ReadGlobalConfig(GlobalConfig.GlobalConfigKeysMap[GlobalConfig.GlobalConfigKeys.Camera]);
            if (string.IsNullOrEmpty(configCameraName))
            {
                Logger.Info("No BYOD camera config found, skip restore");
                return;
            }

            var currentByodCamera = ScreenShareSettingHelper.GetByodSelectedCamera();
            // Ordinal, case-sensitive comparison, so "Cam A" and "cam a" count as different and
            // lead on to a write.
            if (currentByodCamera == configCameraName)
            {
                Logger.Info($"BYOD camera config is already restored");
                return;
            }
            
            // 检查摄像头是否存在于系统中
            var camera = CameraApi.GetCameraDeviceList().FirstOrDefault(a => a.Name == configCameraName);
            if (camera == null)
            {
                Logger.Error($"BYOD camera not found: {configCameraName}, skip restore");
                return;
            }

            // A false return means the write failed; the current selection is left as it was.
            var result = ScreenShareSettingHelper.SetByodSelectedCamera(configCameraName);
            if (!result)
            {
                Logger.Error($"Failed to write BYOD camera {configCameraName} to setting.ini");
                return;
            }

            Logger.Info($"Successfully restored BYOD camera config from {currentByodCamera} to {configCameraName}");
        }
    }
}
