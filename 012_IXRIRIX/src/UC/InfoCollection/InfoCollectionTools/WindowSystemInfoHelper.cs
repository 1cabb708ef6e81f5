/*
 * Gathers a snapshot of Windows system facts and a sampled reading of CPU, GPU, memory and disk
 * load. GetWindowSystemInfo fills one WindowSystemInfo from Win32 version calls, WMI queries, the
 * current user's International registry keys, the local culture and time zone, and three
 * environment variable scopes. GetSystemPerformanceInfo starts the four performance collections
 * before awaiting any of them. Rate counters are read once, read again one second later, and the
 * second value is reported. Because every per-instance sampler is started before the first await,
 * the one-second waits overlap instead of adding up. A failed instance is logged and reported with
 * NaN values, so the rest of the snapshot still comes back.
 */
using System.Diagnostics;
using System.Management;
using Microsoft.Win32;
using System.Collections;
using System.Collections.Generic;
using UC.Common.Logging;
using UC.InfoCollection.Models;
using Windows.Win32;
using Windows.Win32.System.SystemInformation;


namespace UC.InfoCollection.InfoCollectionTools
{
    internal static class WindowSystemInfoHelper
    {
        /// <summary>
        /// Only the installed-updates query is awaited; the other members are filled synchronously
        /// in initializer order. Missing registry keys leave CountryName and Languages null.
        /// </summary>
        public static async Task<WindowSystemInfo> GetWindowSystemInfo()
        {
            var productType = GetOsProductType();
            var windowSystemInfo = new WindowSystemInfo
            {
                SystemVersion = Environment.OSVersion.VersionString,
                ProductType = GetProductName(productType),
                StartupTime = GetStartupTime(),
                InstalledUpdates = await GetInstalledUpdates(),
                CountryName = GetCurrentCountry(),
                Languages = GetCurrentLanguages(),
                TimeZone = GetCurrentTimeZone(),
                DateTimeFormat = GetCurrentDateTimeFormat(),
                EnvironmentVariables = GetEnvironmentVariables(EnvironmentVariableTarget.Process),
                UserEnvironmentVariables = GetEnvironmentVariables(EnvironmentVariableTarget.User),
                MachineEnvironmentVariables = GetEnvironmentVariables(EnvironmentVariableTarget.Machine),
            };
            
            return windowSystemInfo;
        }
        
        private static unsafe OS_PRODUCT_TYPE GetOsProductType()
        {
            // GetVersionEx reads dwOSVersionInfoSize to learn which layout it was given, so the
            // size of the extended struct has to be set before the call. The pointer cast lets the
            // extended struct pass through the narrower signature.
            var versionInfoEx = new OSVERSIONINFOEXW { dwOSVersionInfoSize = (uint)sizeof(OSVERSIONINFOEXW) };
            PInvoke.GetVersionEx((OSVERSIONINFOW*)&versionInfoEx);
            // GetProductInfo turns the major and minor version plus the service pack numbers into
            // an OS_PRODUCT_TYPE value.
            PInvoke.GetProductInfo(versionInfoEx.dwMajorVersion, versionInfoEx.dwMinorVersion,
                versionInfoEx.wServicePackMajor, versionInfoEx.wServicePackMinor, out var osProductType);
            return osProductType;
        }

        private static string GetProductName(OS_PRODUCT_TYPE productType)
        {
            // Strips the "PRODUCT_" prefix from the enum member name. Split() with no arguments
            // splits only on whitespace, so underscores stay in the name: PRODUCT_HOME_BASIC
            // becomes the single element "HOME_BASIC".
            var productNameArray = productType.ToString()["PRODUCT_".Length..].Split();
            for (var i = 0; i < productNameArray.Length; i++)
            {
                productNameArray[i] = productNameArray[i].ToLowerInvariant();
                // Upper-cases the first character of the lowered text, so "home_basic" becomes
                // "Home_basic".
                productNameArray[i] = $"{char.ToUpper(productNameArray[i][0])}{productNameArray[i][1..]}";
            }

            return String.Join("", productNameArray);
        }

        private static DateTime? GetStartupTime()
        {
            // Uses only the first Win32_OperatingSystem instance. With no instance, the method
            // returns null rather than throwing.
            var wmiObject = WmiSearcherHelper.Query("root\\CIMV2", "SELECT LastBootUpTime FROM Win32_OperatingSystem")
                .FirstOrDefault();
            if (wmiObject == null)
            {
                return null;
            }

            // The conversion is left to TryGetDateTime; its nullable result passes straight
            // through.
            return wmiObject["LastBootUpTime"].TryGetDateTime();
        }

        private static async ValueTask<List<string>?> GetInstalledUpdates()
        {
            // OfType<string> drops entries whose HotFixID did not yield a string, nulls included.
            // The list is therefore empty, not null, when no hotfix has an ID.
            return await WmiSearcherHelper.QueryAsync("root\\CIMV2", "SELECT HotFixID FROM Win32_QuickFixEngineering")
                .Select(x => x["HotFixID"].TryGetString()).OfType<string>()
                .ToListAsync();
        }

        private static string? GetCurrentCountry()
        {
            // OpenSubKey returns null for a missing key, and the null-conditional chain turns
            // that, or a missing Name value, into a null country.
            using var geoKey = Registry.CurrentUser.OpenSubKey(@"Control Panel\International\Geo");
            return geoKey?.GetValue("Name")?.ToString();
        }

        private static IReadOnlyList<string>? GetCurrentLanguages()
        {
            using var languageKey = Registry.CurrentUser.OpenSubKey(@"Control Panel\International\User Profile");
            // Languages is read as a string array; a value of any other type gives null through
            // the "as" cast.
            return languageKey?.GetValue("Languages") as string[];
        }

        private static string GetCurrentTimeZone()
        {
            return TimeZoneInfo.Local.DisplayName;
        }

        private static string GetCurrentDateTimeFormat()
        {
            // Uses the current culture's long date-and-time pattern, for example "dddd, MMMM d,
            // yyyy h:mm:ss tt" under en-US.
            return System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FullDateTimePattern;
        }
        
        private static IReadOnlyDictionary<string, string?> GetEnvironmentVariables(EnvironmentVariableTarget environmentVariableTarget)
        {
            var environmentVariables = new Dictionary<string, string?>();
            // The non-generic dictionary yields DictionaryEntry items. Entries whose value is not
            // a string are skipped, a null key text becomes an empty key, and the indexer
            // assignment lets a repeated key overwrite the earlier entry instead of throwing.
            foreach (DictionaryEntry environmentVariable in Environment.GetEnvironmentVariables(environmentVariableTarget))
            {
                if (environmentVariable.Value is string value)
                {
                    environmentVariables[environmentVariable.Key.ToString() ?? String.Empty] = value;
                }
            }

            return environmentVariables;
        }
        
        public static async Task<SystemPerformanceInfo> GetSystemPerformanceInfo()
        {
            // All four tasks are created before the first await, so their sampling delays run at
            // the same time. The awaits that follow only collect the results in a fixed order.
            var cpuPerformanceInfosTask = GetCpuPerformanceInfos();
            var gpuPerformanceInfosTask = GetGpuPerformanceInfos();
            var memoryPerformanceInfoTask = GetMemoryPerformanceInfo();
            var diskPerformanceInfosTask = GetDiskPerformanceInfos();
            var systemPerformanceInfo = new SystemPerformanceInfo
            {
                CpuPerformanceInfos = await cpuPerformanceInfosTask,
                GpuPerformanceInfos = await gpuPerformanceInfosTask,
                MemoryPerformanceInfo = await memoryPerformanceInfoTask,
                DiskPerformanceInfos = await diskPerformanceInfosTask,
            };
            return systemPerformanceInfo;
        }

        private static async Task<IReadOnlyList<CpuPerformanceInfo>> GetCpuPerformanceInfos()
        {
            var cpuPerformanceInfoTasks = new List<ValueTask<CpuPerformanceInfo>>();
            // Each instance, which usually includes "_Total", gets its sampler started at once.
            // Awaiting them afterwards in list order keeps the output in instance-name order while
            // the delays overlap.
            foreach (var instanceName in new PerformanceCounterCategory("Processor").GetInstanceNames())
            {
                cpuPerformanceInfoTasks.Add(GetCpuPerformanceInfo(instanceName));
            }

            var cpuPerformanceInfos = new List<CpuPerformanceInfo>();
            foreach (var cpuPerformanceInfoTask in cpuPerformanceInfoTasks)
            {
                cpuPerformanceInfos.Add(await cpuPerformanceInfoTask);
            }

            return cpuPerformanceInfos;
        }
        
        internal static async ValueTask<CpuPerformanceInfo> GetCpuPerformanceInfo(string instanceName)
        {
            var cpuTimeCounter = new PerformanceCounter("Processor", "% Processor Time", instanceName);
            try
            {
                // "% Processor Time" is a rate counter: the first NextValue only sets a baseline,
                // and the read after the one-second delay gives the average over that second.
                cpuTimeCounter.NextValue();
                await Task.Delay(TimeSpan.FromSeconds(1));
                var cpuUsage = cpuTimeCounter.NextValue();                    
                return new CpuPerformanceInfo { Name = instanceName, UsagePercent = cpuUsage };
            }
            catch (Exception e)
            {
                Logger.Warn($"Failed to get CPU performance info for {instanceName}: {e}");
                // A failed instance keeps its name and reports NaN, so callers still see one entry
                // per instance.
                return new CpuPerformanceInfo { Name = instanceName, UsagePercent = Double.NaN };
            }
            finally
            {
                // Close runs on both the success and the failure path and releases the counter's
                // handle.
                cpuTimeCounter.Close();
            }            
        }

        private static async Task<IReadOnlyList<GpuPerformanceInfo>> GetGpuPerformanceInfos()
        {
            // Engines are grouped by their "phys" part and their utilizations are summed. For
            // example, engines at 3.0 and 12.5 on phys 0 give 15.5. Any NaN engine makes its
            // adapter's sum NaN, and with several busy engines the sum can pass 100.
            return (await GetGpuEngineInfos())
                .GroupBy(x => x.PhysicalId)
                .Select(x => new GpuPerformanceInfo
                {
                    Index = x.Key,
                    UsagePercent = x.Sum(a => a.UtilizationPercentage)
                }).ToList();
        }

        private static async ValueTask<IReadOnlyList<GpuEngineInfo>> GetGpuEngineInfos()
        {
            var tasks = new List<ValueTask<GpuEngineInfo>>();
            foreach (var instanceName in new PerformanceCounterCategory("GPU Engine").GetInstanceNames())
            {
                // Splitting on '_' must give exactly eleven parts in the order pid, value, luid,
                // two values, phys, value, eng, value, engtype, value, as in
                // pid_10_luid_0x0_0x1_phys_0_eng_0_engtype_3D. Any other shape, such as an engine
                // type that itself contains an underscore, matches no case and is skipped.
                var arr = instanceName.Split('_');
                switch (arr)
                {
                    case ["pid", { } pid, "luid", { } luid0, { } luid1, "phys", { } physicalId, "eng", { } engineId,
                        "engtype", { } engineType]:
                       tasks.Add(GetGpuEngineInfo(pid, luid0, luid1, physicalId, engineId, engineType, instanceName));
                       break;
                }
            }

            var gpuEngineInfos = new List<GpuEngineInfo>();
            foreach (var task in tasks)
            {
                // Results are awaited in the order the instances were listed; every sampler is
                // already running, so the total wait is about one second.
                gpuEngineInfos.Add(await task);
            }

            return gpuEngineInfos;
        }
        
        /// <summary>
        /// Samples one engine instance the same way as the CPU sampler. The luid's two halves are
        /// joined back with an underscore, and a failure yields NaN utilization.
        /// </summary>
        private static async ValueTask<GpuEngineInfo> GetGpuEngineInfo(string pid, string localUid0, string localUid1, string physicalId,
            string engineId, string engineType, string instanceName)
        {
            var utilCounter = new PerformanceCounter("GPU Engine", "Utilization Percentage", instanceName);
            try
            {
                utilCounter.NextValue();
                await Task.Delay(TimeSpan.FromSeconds(1));
                var usageValue = utilCounter.NextValue();                    
                return new GpuEngineInfo(pid, $"{localUid0}_{localUid1}", physicalId, engineId, engineType, usageValue);
            }
            catch (Exception e)
            {
                Logger.Warn($"Failed to get GPU engine info for {instanceName}: {e}");
                return new GpuEngineInfo(pid, $"{localUid0}_{localUid1}", physicalId, engineId, engineType, Double.NaN);
            }
            finally
            {
                utilCounter.Close();
            }            
        }    

        /// <summary>
        /// Holds one parsed engine instance with its sampled utilization. Only PhysicalId and
        /// UtilizationPercentage feed the summary built above.
        /// </summary>
        private record GpuEngineInfo(string Pid, string LocalUid, string PhysicalId, string EngineId,
            string EngineType, double UtilizationPercentage);

        /// <summary>
        /// The nested try/finally blocks make sure each counter that was created gets disposed,
        /// even if a later constructor or the WMI query throws.
        /// </summary>
        private static async Task<MemoryPerformanceInfo> GetMemoryPerformanceInfo()
        {
            var availableBytesCounter = new PerformanceCounter("Memory", "Available Bytes");
            try
            {
                var committedBytesCounter = new PerformanceCounter("Memory", "Committed Bytes");
                try
                {
                    var commitLimitCounter = new PerformanceCounter("Memory", "Commit Limit");
                    try
                    {
                        var win32ComputerSystem = await WmiSearcherHelper
                            .GetClassInstancesAsync("root\\CIMV2", "Win32_ComputerSystem")
                            .FirstOrDefaultAsync();
                        // These memory counters give instant values, so a single read is enough
                        // and no baseline delay is needed. The byte values are divided by 1024
                        // twice to get MB.
                        var availableMBytes = availableBytesCounter.NextValue() / 1024.0 / 1024.0;
                        var committedMBytes = committedBytesCounter.NextValue() / 1024.0 / 1024.0;
                        var commitLimitMBytes = commitLimitCounter.NextValue() / 1024.0 / 1024.0;
                        // When there is no Win32_ComputerSystem instance or the total cannot be
                        // read as UInt64, the lifted division gives null and the ?? turns it into
                        // NaN.
                        var totalMBytes = win32ComputerSystem?["TotalPhysicalMemory"].TryGetUInt64() / (1024.0 * 1024.0) 
                            ?? Double.NaN;
                        return new MemoryPerformanceInfo
                        {
                            UsagePercent = 100 - availableMBytes / totalMBytes * 100,
                            TotalMBytes = totalMBytes,
                            AvailableMBytes = availableMBytes,
                            CommittedMBytes = committedMBytes,
                            CommitLimitMBytes = commitLimitMBytes
                        };
                    }
                    finally
                    {
                        commitLimitCounter.Dispose();
                    }
                }
                finally
                {
                    committedBytesCounter.Dispose();
                }
            }
            finally
            {
                availableBytesCounter.Dispose();
            }
        }

        private static async Task<IReadOnlyList<DiskPerformanceInfo>> GetDiskPerformanceInfos()
        {
            var diskPerformanceInfoTasks = new List<ValueTask<DiskPerformanceInfo>>();
            // Samples every PhysicalDisk instance concurrently, the same way the CPU instances are
            // handled.
            foreach (var instanceName in new PerformanceCounterCategory("PhysicalDisk").GetInstanceNames())
            {
                diskPerformanceInfoTasks.Add(GetDiskPerformanceInfo(instanceName));
            }

            var diskPerformanceInfos = new List<DiskPerformanceInfo>();
            foreach (var diskPerformanceInfoTask in diskPerformanceInfoTasks)
            {
                diskPerformanceInfos.Add(await diskPerformanceInfoTask);
            }

            return diskPerformanceInfos;
        }
        
        internal static async ValueTask<DiskPerformanceInfo> GetDiskPerformanceInfo(string instanceName)
        {
            var diskTimeCounter = new PerformanceCounter("PhysicalDisk", "% Disk Time", instanceName);
            var diskReadTimeCounter = new PerformanceCounter("PhysicalDisk", "% Disk Read Time", instanceName);
            var diskWriteTimeCounter = new PerformanceCounter("PhysicalDisk", "% Disk Write Time", instanceName);
            var diskReadCounter = new PerformanceCounter("PhysicalDisk", "Disk Read Bytes/sec", instanceName);
            var diskWriteCounter = new PerformanceCounter("PhysicalDisk", "Disk Write Bytes/sec", instanceName);
            try
            {
                // All five counters get their baseline read before the single shared one-second
                // delay, so they cover the same interval.
                diskTimeCounter.NextValue();
                diskReadTimeCounter.NextValue();
                diskWriteTimeCounter.NextValue();
                diskReadCounter.NextValue();
                diskWriteCounter.NextValue();
                await Task.Delay(TimeSpan.FromSeconds(1));
                return new DiskPerformanceInfo
                {
                    Name = instanceName,
                    UsagePercent = diskTimeCounter.NextValue(),
                    ReadUsagePercent = diskReadTimeCounter.NextValue(),
                    WriteUsagePercent = diskWriteTimeCounter.NextValue(),
                    ReadSpeed = diskReadCounter.NextValue() / 1024.0 / 1024.0,
                    WriteSpeed = diskWriteCounter.NextValue() / 1024.0 / 1024.0,
                };
            }
            catch (Exception e)
            {
                Logger.Warn($"Failed to get disk performance info for {instanceName}: {e}");
                // A failed disk keeps its name and gets NaN for every measure.
                return new DiskPerformanceInfo
                {
                    Name = instanceName,
                    UsagePercent = Double.NaN,
                    ReadUsagePercent = Double.NaN,
                    WriteUsagePercent = Double.NaN,
                    ReadSpeed = Double.NaN,
                    WriteSpeed = Double.NaN,
                };
            }  
            finally
            {
                // Closes all five counters on both the success and the failure path.
                diskTimeCounter.Close();
                diskReadTimeCounter.Close();
                diskWriteTimeCounter.Close();
                diskReadCounter.Close();
                diskWriteCounter.Close();
            }               
        }
    }
}
