/*
 * Checks for, locates and downloads update packages for subclasses, which supply PrintInfo and
 * UpdateAsync. CheckUpdateAsync stores its result in m_updateInfo, either built from local
 * firmware settings or fetched from the OTA server. PrepareUpdateAsync then returns either the
 * local firmware path or the result of DownloadOtaFileAsync, using the URL and MD5 from that
 * stored info, so for remote updates the check must run first. Downloads reuse a file in the
 * per-OtaKey cache directory whose MD5 matches; otherwise they wipe that directory, download
 * afresh and print JSON progress lines to standard output. Failures are logged and returned as
 * null rather than thrown.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Threading.Tasks;
using ELNEBEXUnifyUpdateTool.Dto;
using ELNEBEXUnifyUpdateTool.Logger;
using ELNEBEXUnifyUpdateTool.Util;
using UC.Model;

namespace ELNEBEXUnifyUpdateTool.Update
{
    /// <summary>
    /// Subclasses implement PrintInfo and UpdateAsync; the shared members below keep all their
    /// state in the config and the last check result.
    /// </summary>
    public abstract class UpdateBase
    {
        protected readonly CustomConfig m_config;

        /// <summary>
        /// Null until CheckUpdateAsync succeeds; PrepareUpdateAsync and the download progress
        /// output read it afterwards.
        /// </summary>
        protected UpdateInfo? m_updateInfo;

        protected UpdateBase(CustomConfig config)
        {
            m_config = config;
        }

        public bool IsForceUpdate()
        {
            return m_config.Force;
        }

        public bool IsLocalFirmwareUpgrade()
        {
            // A local firmware upgrade needs both the Firmware type and a non-blank FilePath; with
            // a blank path, a Firmware config still goes to the OTA server.
            return m_config.Type == CustomConfig.UpdateType.Firmware && !string.IsNullOrWhiteSpace(m_config.FilePath);
        }

        /// <summary>
        /// 从服务器获取最新的版本信息
        /// </summary>
        public virtual async Task<UpdateInfo?> CheckUpdateAsync()
        {
            try
            {
                Logger.Logger.Info($"Checking update: OtaKey={m_config.OtaKey}, Version={m_config.Version}, FirmwareType={m_config.FirmwareType}, Type={m_config.Type}");

                // For firmware this may strip a prefix from the configured version (see
                // GetVersionForComparison), so the server and the local comparison both see the
                // cleaned value.
                string compareVersion = GetVersionForComparison();

                if (IsLocalFirmwareUpgrade())
                {
                    // In the local case no server is contacted and DownloadUrl and FileMd5 stay
                    // unset; HasUpdate is true when forced or when the target version is strictly
                    // newer, e.g. target "2.1" against current "2.0".
                    m_updateInfo = new UpdateInfo()
                    {
                        HasUpdate = IsForceUpdate() || (CompareVersion(m_config.TargetFirmwareVersion, compareVersion) > 0),
                        VersionCode = m_config.TargetFirmwareVersion,
                    };
                }
                else
                {
                    // The remote query always passes the fixed category "android_rom", whatever
                    // the configured Type.
                    m_updateInfo = await OtaUtil.CheckUpdateAsync(m_config.OtaKey, compareVersion, "android_rom");
                }

                // A null server reply also leaves m_updateInfo null, which PrepareUpdateAsync
                // later reports as a missing check.
                if (m_updateInfo == null)
                {
                    return null;
                }

                Logger.Logger.Info($"Update check result: HasUpdate={m_updateInfo.HasUpdate}");

                return m_updateInfo;
            }
            catch (Exception ex)
            {
                Logger.Logger.Error($"Error checking update: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// 获取OTA缓存目录路径
        /// </summary>
        protected virtual string GetCacheDirectory()
        {
            // Each OtaKey gets its own subfolder, so CleanupCache only wipes files for the current
            // key.
            return Path.Combine(CommonDefine.DownloadDirectory, m_config.OtaKey);
        }

        /// <summary>
        /// 清除OTA缓存目录
        /// </summary>
        protected virtual void CleanupCache()
        {
            try
            {
                var cacheDirectory = GetCacheDirectory();
                if (Directory.Exists(cacheDirectory))
                {
                    Logger.Logger.Info($"Cleaning up cache directory: {cacheDirectory}");
                    // Recursive delete removes every file in the key's folder, including partial
                    // or mismatched downloads.
                    Directory.Delete(cacheDirectory, true);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Error($"Error cleaning up cache directory: {ex.Message}");
            }
        }

        /// <summary>
        /// 获取下载文件的完整路径
        /// </summary>
        protected virtual string GetDownloadFilePath(string downloadUrl)
        {
            var cacheDirectory = GetCacheDirectory();
            // The second argument is built from OtaKey and Version, e.g. key "abc" and version
            // "1.0" give "abc_1.0".
            var fileName = HttpUtil.GetFileNameFromUrl(downloadUrl, $"{m_config.OtaKey}_{m_config.Version}");
            return Path.Combine(cacheDirectory, fileName);
        }

        /// <summary>
        /// 根据MD5查找缓存目录中是否已有匹配的文件
        /// </summary>
        protected virtual string? FindCachedFileByMd5(string expectedMd5)
        {
            try
            {
                // Without an expected MD5 the cache is never reused, so the caller always falls
                // through to a fresh download.
                if (string.IsNullOrWhiteSpace(expectedMd5))
                {
                    Logger.Logger.Warn("No expected MD5 provided for cache search");
                    return null;
                }

                var cacheDirectory = GetCacheDirectory();
                if (!Directory.Exists(cacheDirectory))
                {
                    return null;
                }

                var allFiles = Directory.GetFiles(cacheDirectory);
                // Every file is hashed in turn and the first match wins, so the cost grows with
                // the size of the cache.
                foreach (var filePath in allFiles)
                {
                    var fileMd5 = Md5Util.ComputeFileMd5(filePath);
                    // Comparison ignores case, so an upper-case server hash matches a lower-case
                    // computed one.
                    if (!string.IsNullOrWhiteSpace(fileMd5) && fileMd5.Equals(expectedMd5, StringComparison.OrdinalIgnoreCase))
                    {
                        Logger.Logger.Info($"Found cached file with matching MD5: {filePath}");
                        return filePath;
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                Logger.Logger.Error($"Error searching for cached file: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// 下载升级文件到OTA目录（重构版）
        /// 逻辑：根据MD5检查缓存 -> 有匹配文件则直接返回路径 -> 无匹配文件则清除缓存并重新下载
        /// </summary>
        public virtual async Task<string?> DownloadOtaFileAsync(string downloadUrl, string expectedMd5)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(downloadUrl))
                {
                    Logger.Logger.Error("DownloadOtaFileAsync: downloadUrl is null or empty");
                    return null;
                }

                Logger.Logger.Info($"Starting OTA file download/cache check from: {downloadUrl}");

                // 核心逻辑：先检查缓存
                var cachedFile = FindCachedFileByMd5(expectedMd5);
                // A cache hit skips both the cleanup and the progress output, so no 100% JSON line
                // is printed in that case.
                if (!string.IsNullOrWhiteSpace(cachedFile))
                {
                    Logger.Logger.Info($"Valid cache file found, using existing file: {cachedFile}");
                    return cachedFile;
                }

                Logger.Logger.Info("No valid cache file found, clearing cache directory");

                // 清除缓存并确保目录存在
                CleanupCache();
                var filePath = GetDownloadFilePath(downloadUrl);

                Logger.Logger.Info($"Target download path: {filePath}");

                var dirPath = Path.GetDirectoryName(filePath);
                if (!string.IsNullOrWhiteSpace(dirPath))
                {
                    // Needed because CleanupCache has just deleted the directory that the target
                    // path lives in.
                    Directory.CreateDirectory(dirPath);
                }

                // 开始下载
                Logger.Logger.Info("Starting fresh download...");

                // Captured by the callback below so that only changes in the whole percentage are
                // printed; starting at -1 makes the first 0% report print. For example 42.1 and
                // 42.9 both truncate to 42 and produce one line.
                var lastProgressInt = -1;
                var downloadResult = await HttpUtil.DownloadFileAsync(
                    downloadUrl,
                    filePath,
                    progress =>
                    {
                        var intProgress = (int)progress;
                        if (intProgress != lastProgressInt)
                        {
                            lastProgressInt = intProgress;
                            // Each progress line is a JSON UpdateResult on standard output;
                            // HasUpdate defaults to true when no check result is stored.
                            Console.WriteLine(new UpdateResult(
                                m_updateInfo?.HasUpdate ?? true,
                                m_updateInfo?.VersionCode ?? string.Empty,
                                intProgress,
                                false,
                                ErrorCode.Downloading,
                                string.Empty,
                                false,
                                "").ToJson());

                            Logger.Logger.Info($"Download progress: {intProgress}%");
                        }
                    },
                    expectedMd5
                );

                if (!downloadResult)
                {
                    Logger.Logger.Error("Failed to download OTA file");
                    return null;
                }

                // The final line reports 100 with ErrorCode.Success once the download call returns
                // true.
                Console.WriteLine(new UpdateResult(
                    m_updateInfo?.HasUpdate ?? true,
                    m_updateInfo?.VersionCode ?? string.Empty,
                    100,
                    false,
                    ErrorCode.Success,
                    string.Empty,
                    false,
                    "").ToJson());

                Logger.Logger.Info($"Successfully downloaded OTA file: {filePath}");
                return filePath;
            }
            catch (Exception ex)
            {
                Logger.Logger.Error($"Error downloading OTA file: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// 准备升级，下载远程升级文件到OTA目录下，返回OTA本地文件路径
        /// </summary>
        protected virtual async Task<string?> PrepareUpdateAsync()
        {
            try
            {
                // The local branch does not use m_updateInfo, so a local firmware upgrade works
                // without calling CheckUpdateAsync first.
                if (m_config == null)
                {
                    Logger.Logger.Error("PrepareUpdateAsync: config is null");
                    return null;
                }

                if (IsLocalFirmwareUpgrade())
                {
                    var localFilePath = GetRealLocalFirmwareFilePath();

                    Logger.Logger.Info($"Local firmware upgrade, return local file path: {localFilePath}");

                    return localFilePath;
                }
                else
                {
                    if (m_updateInfo == null)
                    {
                        Logger.Logger.Error("PrepareUpdateAsync: No update information available, please call CheckUpdateAsync first");
                        return null;
                    }

                    // A stored result without an update yields null, the same value as a failure,
                    // so callers cannot tell the two apart by the return value alone.
                    if (!m_updateInfo.HasUpdate)
                    {
                        Logger.Logger.Info("No update available");
                        return null;
                    }

                    Logger.Logger.Info("Downloading update file...");

                    var filePath = await DownloadOtaFileAsync(m_updateInfo.DownloadUrl, m_updateInfo.FileMd5);
                    if (string.IsNullOrWhiteSpace(filePath))
                    {
                        Logger.Logger.Error("Failed to download update file");
                        return null;
                    }

                    Logger.Logger.Info($"Update file prepared successfully: {filePath}");

                    return filePath;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Error($"Error preparing update: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// 获取用于版本比较的版本号
        /// </summary>
        private string GetVersionForComparison()
        {
            string compareVersion = m_config.Version;

            // Only firmware versions are rewritten; every other type compares the configured
            // version unchanged.
            if (m_config.Type == CustomConfig.UpdateType.Firmware)
            {
                // 获取当前传入的版本号
                var incomingVersion = m_config.Version;

                // 默认情况下，传给检查使用的就是当前传入的版本号
                compareVersion = incomingVersion;

                // 只有当型号不是 SC 且不是 SC Pro 时，才进行额外的处理
                if (m_config.FirmwareType != UcFirmwareType.Product_SC && m_config.FirmwareType != UcFirmwareType.Product_SCPro)
                {
                    // 对传入版本号进行清洗：转小写
                    var cleanVersion = incomingVersion.ToLowerInvariant();

                    // 在清洗后的版本中，找到最后一个 'v' 出现的位置
                    var lastVIndex = cleanVersion.LastIndexOf('v');

                    // 如果找到了 'v' 作为分割符
                    if (lastVIndex != -1 && lastVIndex + 1 < cleanVersion.Length)
                    {
                        // 截取 'v' 后面的字符串（即真正的版本号）
                        compareVersion = cleanVersion.Substring(lastVIndex + 1);
                    }
                }
            }

            return compareVersion;
        }

        /// <summary>
        /// 比较两个版本号的大小
        /// 返回值：1表示version1 > version2，0表示版本相同，-1表示version1 < version2
        /// </summary>
        private int CompareVersion(string? version1, string? version2)
        {
            try
            {
                // 如果两个版本号都为空，认为相等
                if (string.IsNullOrEmpty(version1) && string.IsNullOrEmpty(version2))
                {
                    return 0;
                }
                // 如果version1为空，认为version1 < version2
                if (string.IsNullOrEmpty(version1))
                {
                    return -1;
                }
                // 如果version2为空，认为version1 > version2
                if (string.IsNullOrEmpty(version2))
                {
                    return 1;
                }

                Logger.Logger.Info($"Comparing versions: {version1} and {version2}");

                // 分割版本号，支持点号、减号等作为分隔符
                string[] v1Parts = version1.Split(['.', '-', '_'], StringSplitOptions.RemoveEmptyEntries);
                string[] v2Parts = version2.Split(['.', '-', '_'], StringSplitOptions.RemoveEmptyEntries);

                // 逐部分比较
                var maxParts = Math.Max(v1Parts.Length, v2Parts.Length);
                for (int i = 0; i < maxParts; i++)
                {
                    // Missing parts count as "0", so "1.2" and "1.2.0" compare equal.
                    var v1Part = i < v1Parts.Length ? v1Parts[i] : "0";
                    var v2Part = i < v2Parts.Length ? v2Parts[i] : "0";

                    // 尝试解析为数字进行比较
                    bool v1IsNum = int.TryParse(v1Part, out int v1Num);
                    bool v2IsNum = int.TryParse(v2Part, out int v2Num);

                    // Numeric parts compare by value, so "1.10" is newer than "1.9". A part that
                    // fails int.TryParse, including an out-of-range number, is compared as text.
                    if (v1IsNum && v2IsNum)
                    {
                        if (v1Num > v2Num) return 1;
                        if (v1Num < v2Num) return -1;
                    }
                    else
                    {
                        // 字符串比较
                        int strCompare = string.Compare(v1Part, v2Part, StringComparison.OrdinalIgnoreCase);
                        if (strCompare != 0)
                        {
                            // This returns the raw result of string.Compare, which can be any
                            // negative or positive number rather than just -1 or 1; the caller in
                            // CheckUpdateAsync only tests whether it is greater than zero. For
                            // example, "beta" against "alpha" gives a positive result.
                            return strCompare;
                        }
                    }
                }

                return 0;
            }
            catch (Exception ex)
            {
                Logger.Logger.Error($"Error comparing versions: {ex.Message}");
                return 1; // 比较失败时，默认允许更新
            }
        }

        /// <summary>
        /// 获取本地固件文件的真实路径
        /// </summary>
        private string GetRealLocalFirmwareFilePath()
        {
            // Relative paths are resolved against the process's current working directory, e.g.
            // "fw/a.bin" becomes "<cwd>/fw/a.bin".
            if (Path.IsPathRooted(m_config.FilePath))
            {
                return m_config.FilePath;
            }

            return Path.Combine(Directory.GetCurrentDirectory(), m_config.FilePath);
        }

        /// <summary>
        /// 格式化升级进度输出信息
        /// </summary>
        protected static string FormatPrintMessage(params ValueTuple<string, string>[] keyValuePairs)
        {
            var items = keyValuePairs.Select(kvp => $"{kvp.Item1}:{kvp.Item2}");
            // Example: ("Step","Download") and ("Progress","50") give "#########Step:Download |
            // Progress:50#########"; with no pairs, only the two runs of hashes remain.
            return $"#########{string.Join(" | ", items)}#########";
        }

        /// <summary>
        /// 打印升级进度信息
        /// </summary>
        public abstract void PrintInfo(bool printToConsole = true);

        /// <summary>
        /// Subclasses perform the actual update here, typically after using PrepareUpdateAsync to
        /// obtain the package path.
        /// </summary>
        public abstract Task<bool> UpdateAsync();
    }
}
