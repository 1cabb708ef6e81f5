using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using UC.Common.Logging;
using UC.Core.InfoCollection.Models;
using UC.InfoCollection.InfoCollectionTools;

namespace UC.InfoCollection.LogExportTools;

/// <summary>
/// Exports the PC's part of the log zip, under "PC/": the log folders of the product's programs and
/// the system information written as JSON.
/// </summary>
internal static class PcLogsExportHelper
{
    /// <summary>
    /// The folder of the maker's programs under each application data folder; each program keeps
    /// its logs in a "Logs" folder of its own beside it.
    /// </summary>
    private const string ProductFolderName = "SOLLEVO";

    private static readonly (string EntryName, Environment.SpecialFolder Folder)[] LogRoots =
    [
        ("ProgramData", Environment.SpecialFolder.CommonApplicationData),
        ("AppData", Environment.SpecialFolder.ApplicationData),
    ];

    public static async Task<bool> ExportPcLogs(IAsyncZipWriter zipWriter, IProgress<double> progress, CancellationToken cancelToken = default)
    {
        cancelToken.ThrowIfCancellationRequested();

        // Neither part reports its own progress, so fixed expected times drive the progress.
        var systemInfoProgress = new TimerTaskProgress(TimeSpan.FromSeconds(15));
        var logFoldersProgress = new TimerTaskProgress(TimeSpan.FromSeconds(10));

        await using var progressProvider = new ProgressProvider(progress, [systemInfoProgress, logFoldersProgress]);

        var pcZipWriter = zipWriter.WithBasePath("PC");
        var results = await Task.WhenAll(
            systemInfoProgress.WaitTask(AddSystemInfoTo(pcZipWriter, cancelToken), cancelToken),
            logFoldersProgress.WaitTask(AddLogFoldersTo(pcZipWriter, cancelToken), cancelToken));

        var hasLogs = results.Any(x => x);
        if (!hasLogs)
        {
            progressProvider.End();
        }
        return hasLogs;
    }

    /// <summary>
    /// The collectors run side by side; each one that yields data adds one JSON entry.
    /// </summary>
    private static async Task<bool> AddSystemInfoTo(IAsyncZipWriter zipWriter, CancellationToken cancelToken)
    {
        var context = SerializerContext.Default;
        var results = await Task.WhenAll(
            AddJsonTo(zipWriter, "PowerPlans.json", () => PowerPlanHelper.GetPowerPlans(cancelToken), context.IReadOnlyListPowerPlan, cancelToken),
            AddJsonTo(zipWriter, "ScheduledTasks.json", ScheduledTaskHelper.GetScheduledTasks, context.IReadOnlyListScheduledTask, cancelToken),
            AddJsonTo(zipWriter, "InstalledApplications.json", () => Task.Run(() => InstalledApplicationHelper.GetInstalledApplications()), context.IReadOnlyListInstalledApplication, cancelToken),
            AddJsonTo(zipWriter, "StartupItems.json", () => Task.Run(StartupItemHelper.GetStartupItems), context.StartupItemInfo, cancelToken),
            AddJsonTo(zipWriter, "NetworkQuality.json", () => NetworkQualityHelper.GetNetworkQualityStatus("www.vendor.example", 10, 1000, cancelToken), context.NetworkQualityStatus, cancelToken),
            AddJsonTo(zipWriter, "DisplayInfo.json", () => DisplayHelper.GetDisplayInfo(cancelToken), context.DisplayInfo, cancelToken),
            AddJsonTo(zipWriter, "McuVersionInfo.json", () => McuHelper.GetMcuVersionInfo(cancelToken), context.McuVersionInfo, cancelToken));
        return results.Any(x => x);
    }

    private static async Task<bool> AddJsonTo<T>(IAsyncZipWriter zipWriter, string entryPath, Func<Task<T?>> collect, JsonTypeInfo<T> typeInfo, CancellationToken cancelToken)
        where T : class
    {
        try
        {
            var value = await collect();
            if (value == null)
            {
                Logger.Warn($"No data for {entryPath}.");
                return false;
            }

            await zipWriter.AddTextAsync(JsonSerializer.Serialize(value, typeInfo), entryPath, cancelToken);
            return true;
        }
        catch (OperationCanceledException) when (cancelToken.IsCancellationRequested)
        {
            throw;
        }
        catch (Exception e)
        {
            Logger.Warn($"Failed to add {entryPath}. {e}");
            return false;
        }
    }

    /// <summary>
    /// Adds each program's "Logs" folder as "&lt;root&gt;/SOLLEVO/&lt;program&gt;/Logs"; a folder that fails is
    /// skipped.
    /// </summary>
    private static async Task<bool> AddLogFoldersTo(IAsyncZipWriter zipWriter, CancellationToken cancelToken)
    {
        var hasLogs = false;
        foreach (var (entryName, folder) in LogRoots)
        {
            var productFolder = new DirectoryInfo(Path.Combine(Environment.GetFolderPath(folder), ProductFolderName));
            if (!productFolder.Exists)
            {
                continue;
            }

            foreach (var programFolder in productFolder.EnumerateDirectories())
            {
                var logFolder = new DirectoryInfo(Path.Combine(programFolder.FullName, "Logs"));
                if (!logFolder.Exists)
                {
                    continue;
                }

                try
                {
                    await zipWriter.AddDirectoryAsync(logFolder, $"{entryName}/{ProductFolderName}/{programFolder.Name}/Logs", cancelToken);
                    hasLogs = true;
                }
                catch (OperationCanceledException) when (cancelToken.IsCancellationRequested)
                {
                    throw;
                }
                catch (Exception e)
                {
                    Logger.Warn($"Failed to add log folder {logFolder.FullName}. {e}");
                }
            }
        }
        return hasLogs;
    }
}
