/*
 * Flashes firmware onto a connected device: the base class's PrepareUpdateAsync supplies a local
 * firmware file, and this class checks the file and the remaining time. It then hands the file to
 * the device service that DeviceManager returns for the device's id. Progress from the device
 * service is logged only when it crosses a 10% step. On success the cache is cleared unless
 * IsLocalFirmwareUpgrade returns true. Any failure or exception returns false and keeps the file
 * for a retry.
 */
using ELNEBEXUnifyUpdateTool.Dto;
using ELNEBEXUnifyUpdateTool.Logger;
using ELNEBEXUnifyUpdateTool.Util;
using System;
using System.IO;
using System.Threading.Tasks;
using UC.Core;
using UC.Model;

namespace ELNEBEXUnifyUpdateTool.Update
{
    /// <summary>
    /// Firmware update service
    /// </summary>
    public class FirmwareUpdateService : UpdateBase
    {
        /// <summary>
        /// Identify the target device and which firmware component on it to upgrade. They are used
        /// in logging, the service lookup and the upgrade call.
        /// </summary>
        private UcFirmwareInfo m_firmwareInfo;
        private UcDeviceInfo m_deviceInfo;


        /// <summary>
        /// A config whose Type is not Firmware is only logged as an error and construction
        /// continues.
        /// </summary>
        public FirmwareUpdateService(CustomConfig config, UcFirmwareInfo firmwareInfo, UcDeviceInfo deviceInfo) : base(config)
        {
            if (m_config != null && m_config.Type != CustomConfig.UpdateType.Firmware)
            {
                Logger.Logger.Error("FirmwareUpdateService: Config type must be Firmware");
            }

            m_firmwareInfo = firmwareInfo;
            m_deviceInfo = deviceInfo;
        }

        /// <summary>
        /// The console gets the name, version and type, with "Unknown" for null strings. The log
        /// gets the whole device and firmware objects instead.
        /// </summary>
        public override void PrintInfo(bool printToConsole)
        {
            if (printToConsole)
            {
                Console.WriteLine(FormatPrintMessage(("firmwareName", m_firmwareInfo.FirmwareName ?? "Unknown"), ("firmwareVersion", m_firmwareInfo.FirmwareVersion ?? "Unknown"), ("firmwareType", m_firmwareInfo.FirmwareType.ToString())));
            }
            Logger.Logger.Info($"DeviceInfo: {m_deviceInfo}, FirmwareInfo: {m_firmwareInfo}");
        }

        public override async Task<bool> UpdateAsync()
        {
            try
            {
                Logger.Logger.Info($"Starting firmware update: PID=0x{m_config.Pid}, VID=0x{m_config.Vid}, DeviceInfo={m_deviceInfo}, FirmwareInfo={m_firmwareInfo}, Force={m_config.Force}, TargetFirmwareVersion={m_config.TargetFirmwareVersion}");
                
                // Use base class template method for common update logic
                var otaFilePath = await PrepareUpdateAsync();
                // An empty path is success only when m_updateInfo exists and reports no update.
                if (string.IsNullOrWhiteSpace(otaFilePath))
                {
                    // No update needed
                    return m_updateInfo?.HasUpdate == false;
                }

                // Validate firmware file
                if (!ValidateFirmwareFile(otaFilePath))
                {
                    Logger.Logger.Error($"Failed to validate firmware file, keeping OTA file for retry");
                    // Do not cleanup cache, keep file for retry
                    return false;
                }

                // Same time-budget rule as the app update: the milliseconds left of
                // CommonDefine.TimeOut since Program.StartTime must reach MinUpgradeDuration
                // before flashing starts.
                var startTime = Program.StartTime;
                var elapsedTime = (DateTime.Now - startTime).TotalMilliseconds;
                var timeToWait = CommonDefine.TimeOut - elapsedTime;
                if (timeToWait < CommonDefine.MinUpgradeDuration)
                {
                    Logger.Logger.Error($"Upgrade time is too short, remaining time: {timeToWait}ms");
                    return false;
                }

                // The service is looked up by the same DeviceId that is later passed to
                // UpgradeFirmwareAsync.
                var uCDeviceService = DeviceManager.GetDeviceService(m_deviceInfo.DeviceId);

                int lastProgressInt = -1;
                // Progress is bucketed down to tens: p = 0.37 gives 37 / 10 = 3.7, truncated to 3,
                // then times 10, which is 30. CompareExchange stores the new bucket and returns
                // the previous one. Reports of 0.31 and then 0.37 therefore log 30% only once.
                var progress = new Progress<double>(p =>
                {
                    // 计算保留完整数字的进度百分比（无小数）
                    int progressInt = (int)((p * 100) / 10) * 10;
                    // 无锁方式更新（使用Interlocked）
                    if (System.Threading.Interlocked.CompareExchange(ref lastProgressInt, progressInt, lastProgressInt) != progressInt)
                    {
                        Logger.Logger.Info($"DeviceId: {m_deviceInfo.DeviceId}, FirmwareType: {m_firmwareInfo.FirmwareType}, Upgrade progress: {progressInt}%");
                    }
                });
                // Success is judged only by this call finishing without an exception. It returns
                // no result that is checked.
                await uCDeviceService.UpgradeFirmwareAsync(m_deviceInfo.DeviceId, m_firmwareInfo.FirmwareType, otaFilePath, progress);

                // Only cleanup cache when update is completely successful
                Logger.Logger.Info($"Firmware update completed successfully, cleaning up cache");
                // When IsLocalFirmwareUpgrade is true, the cache is left as is even after a
                // successful flash.
                if (!IsLocalFirmwareUpgrade())
                {
                    CleanupCache();
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Logger.Error($"Firmware update failed: {ex.Message}");
                // Do not cleanup cache on exception, keep file for retry
                return false;
            }
        }

        /// <summary>
        /// Validate firmware file
        /// </summary>
        private bool ValidateFirmwareFile(string filePath)
        {
            // Checks for a non-blank path, an existing file and a non-zero length. Unlike the app
            // validator, it does not check the file extension. Exceptions return false.
            try
            {
                // 基本路径验证
                if (string.IsNullOrWhiteSpace(filePath))
                {
                    Logger.Logger.Error("ValidateFirmwareFile: filePath is null or empty");
                    return false;
                }
                if (!File.Exists(filePath))
                {
                    Logger.Logger.Error($"Firmware file not found: {filePath}");
                    return false;
                }

                var fileInfo = new FileInfo(filePath);
                if (fileInfo.Length == 0)
                {
                    Logger.Logger.Error($"Firmware file is empty");
                    return false;
                }

                Logger.Logger.Info($"Firmware file validation passed: {filePath}, Size: {fileInfo.Length} bytes");
                return true;
            }
            catch (Exception ex)
            {
                Logger.Logger.Error($"Error validating firmware file: {ex.Message}");
                return false;
            }
        }
    }
}
