/*
 * Installs an application update: the base class's PrepareUpdateAsync supplies a local OTA file
 * path, and this class checks that file, checks the remaining run time, and runs it as an
 * installer. UpdateAsync drives the steps in order: prepare, validate, time check, install, then
 * clear the cache. Any failure returns false and leaves the cached file in place so a later run
 * can reuse it. The cache is cleared only after the installer exits with code 0. PrintInfo reports
 * the application name and version to the console and the log, and falls back to the config's
 * AppKey when no AppInfo was given.
 */
using ELNEBEXUnifyUpdateTool.Dto;
using ELNEBEXUnifyUpdateTool.Logger;
using ELNEBEXUnifyUpdateTool.Util;
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace ELNEBEXUnifyUpdateTool.Update
{
    /// <summary>
    /// Application update service
    /// </summary>
    public class AppUpdateService : UpdateBase
    {
        /// <summary>
        /// Application metadata from the caller. It may be null, and PrintInfo then falls back to
        /// config values.
        /// </summary>
        private AppUtil.AppInfo m_appInfo;

        /// <summary>
        /// A config whose Type is not App is only logged as an error and the object is still built.
        /// A null config skips the check.
        /// </summary>
        public AppUpdateService(CustomConfig config, AppUtil.AppInfo appInfo) : base(config)
        {
            if (m_config != null && m_config.Type != CustomConfig.UpdateType.App)
            {
                Logger.Logger.Error("AppUpdateService: Config type must be App");
            }

            m_appInfo = appInfo;
        }
        /// <summary>
        /// When AppInfo is present, the version shown is m_config.Version, not a version read from
        /// AppInfo. Without AppInfo the name is m_config.AppKey and the version is "Unknown". The
        /// log always receives the same message, whatever printToConsole is.
        /// </summary>
        public override void PrintInfo(bool printToConsole = true)
        {
            if (m_appInfo != null)
            {
                if (printToConsole)
                {
                    Console.WriteLine(FormatPrintMessage(("appName", m_appInfo.Name), ("appVersion", m_config.Version)));
                }
                Logger.Logger.Info(FormatPrintMessage(("appName", m_appInfo.Name), ("appVersion", m_config.Version)));
            }
            else
            {
                if (printToConsole)
                {
                    Console.WriteLine(FormatPrintMessage(("appName", m_config.AppKey), ("appVersion", "Unknown")));
                }
                Logger.Logger.Info(FormatPrintMessage(("appName", m_config.AppKey), ("appVersion", "Unknown")));
            }
        }

        /// <summary>
        /// Returns true only when an install succeeded, or when the base class reported that no
        /// update exists. Every failure path and every exception returns false without touching the
        /// cache.
        /// </summary>
        public override async Task<bool> UpdateAsync()
        {
            try
            {
                Logger.Logger.Info($"Starting app update: AppKey={m_config.AppKey}, Version={m_config.Version}, OtaKey={m_config.OtaKey}");
                
                // Use base class template method for common update logic
                var otaFilePath = await PrepareUpdateAsync();
                // An empty path counts as success only if m_updateInfo exists and HasUpdate is
                // false. A null m_updateInfo, or HasUpdate true with no file, returns false.
                if (string.IsNullOrWhiteSpace(otaFilePath))
                {
                    // No update needed
                    return m_updateInfo?.HasUpdate == false;
                }

                // Validate update file
                if (!ValidateUpdateFile(otaFilePath))
                {
                    Logger.Logger.Error($"Failed to validate update file, keeping OTA file for retry");
                    // Do not cleanup cache, keep file for retry
                    return false;
                }

                // The remaining budget is CommonDefine.TimeOut minus the milliseconds since
                // Program.StartTime. For example, a 60000 budget with 57000 ms elapsed leaves
                // 3000. If that is below MinUpgradeDuration, the install is never started.
                var startTime = Program.StartTime;
                var elapsedTime = (DateTime.Now - startTime).TotalMilliseconds;
                var timeToWait = CommonDefine.TimeOut - elapsedTime;
                if (timeToWait < CommonDefine.MinUpgradeDuration)
                {
                    Logger.Logger.Error($"Upgrade time is too short, remaining time: {timeToWait}ms");
                    return false;
                }
                // Install update
                if (!await InstallUpdate(otaFilePath))
                {
                    Logger.Logger.Error($"Failed to install update, keeping OTA file for retry");
                    // Do not cleanup cache, keep file for retry
                    return false;
                }

                // Only cleanup cache when update is completely successful
                Logger.Logger.Info($"App update completed successfully, cleaning up cache");
                // This is reached only after a zero exit code. Clearing the cache earlier would
                // lose the file that a retry depends on.
                CleanupCache();
                return true;
            }
            catch (Exception ex)
            {
                // Only the message is logged. The caller sees just false, the same as for a
                // validation or install failure.
                Logger.Logger.Error($"App update failed: {ex.Message}");
                // Do not cleanup cache on exception, keep file for retry
                return false;
            }
        }

        /// <summary>
        /// Validate update file
        /// </summary>
        private bool ValidateUpdateFile(string filePath)
        {
            // Runs cheap checks in order: the file exists, its length is non-zero, and its
            // extension is .exe or .msi. The first check that fails logs the reason and returns
            // false. An exception from the file system also yields false.
            try
            {
                if (!File.Exists(filePath))
                {
                    Logger.Logger.Error($"Update file not found: {filePath}");
                    return false;
                }

                var fileInfo = new FileInfo(filePath);
                if (fileInfo.Length == 0)
                {
                    Logger.Logger.Error($"Update file is empty");
                    return false;
                }

                // Check file extension
                var extension = Path.GetExtension(filePath).ToLower();
                // The extension is lower-cased first, so ".EXE" and ".Msi" pass. A file with no
                // extension gives an empty string and is rejected.
                if (extension != ".exe" && extension != ".msi")
                {
                    Logger.Logger.Error($"Unsupported update file type: {extension}");
                    return false;
                }

                Logger.Logger.Info($"Update file validation passed: {filePath}, Size: {fileInfo.Length} bytes");
                return true;
            }
            catch (Exception ex)
            {
                Logger.Logger.Error($"Error validating update file: {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Install update
        /// </summary>
        private async Task<bool> InstallUpdate(string filePath)
        {
            // Picks how to launch the file by its extension, waits for the process to exit, and
            // treats exit code 0 as success. Exceptions, such as a failed start, are logged and
            // return false.
            try
            {
                Logger.Logger.Info($"Installing update from: {filePath}");

                var extension = Path.GetExtension(filePath).ToLower();
                ProcessStartInfo processInfo;

                if (extension == ".exe")
                {
                    Logger.Logger.Info("Installing EXE update");
                    // A non-blank config Args replaces the default switch list completely. The
                    // default sends several silent-install switches at once, in the forms
                    // different installer types use.
                    var installArgs = !string.IsNullOrWhiteSpace(m_config.Args)
                        ? m_config.Args
                        : "/S /NoInstallUI /NoReboot /sp- /verysilent /silent /q /quiet /norestart /s /v";
                    Logger.Logger.Info($"Using installation arguments: {installArgs}");
                    
                    // UseShellExecute must be false for the output redirection and CreateNoWindow
                    // settings to take effect.
                    processInfo = new ProcessStartInfo
                    {
                        FileName = filePath,
                        Arguments = installArgs,
                        UseShellExecute = false,
                        CreateNoWindow = true,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true
                    };
                }
                else if (extension == ".msi")
                {
                    Logger.Logger.Info("Installing MSI update");
                    // The MSI path is quoted so spaces survive. Custom Args are appended after "/i
                    // path", so they add to the install command and do not replace it.
                    var installArgs = !string.IsNullOrWhiteSpace(m_config.Args)
                        ? $"/i \"{filePath}\" {m_config.Args}"
                        : $"/i \"{filePath}\" /quiet /qn";
                    Logger.Logger.Info($"Using installation arguments: {installArgs}");
                    
                    processInfo = new ProcessStartInfo
                    {
                        FileName = "C:\\Windows\\System32\\msiexec.exe",
                        Arguments = installArgs,
                        UseShellExecute = false,
                        CreateNoWindow = true,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true
                    };
                }
                else
                {
                    Logger.Logger.Error($"Unsupported update file type: {extension}");
                    return false;
                }

                // Process.Start can return null without throwing, so null is checked separately
                // from the catch block.
                using var process = Process.Start(processInfo);
                if (process == null)
                {
                    Logger.Logger.Error("Failed to start installer process");
                    return false;
                }

                await process.WaitForExitAsync();

                // Only 0 counts as success. Any other exit code returns false and keeps the OTA
                // file.
                if (process.ExitCode == 0)
                {
                    Logger.Logger.Info($"{extension.ToUpper()} update installed successfully");
                    return true;
                }
                else
                {
                    Logger.Logger.Error($"{extension.ToUpper()} installer failed with exit code: {process.ExitCode}");
                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Error($"Error installing update: {ex.Message}");
                return false;
            }
        }
    }
}
