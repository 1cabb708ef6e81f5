using UC.Common.Logging;
using UC.Core;
using UC.Core.InfoCollection.LogExportTools;
using UC.Model;

namespace UC.InfoCollection.LogExportTools;

/// <summary>
/// Exports the logs of the attached touch consoles and, when asked, the board's xbug archive.
/// </summary>
internal static class TouchConsoleLogsExportHelper
{
    /// <summary>
    /// The console's export tool does not report to this helper, so a fixed expected time drives
    /// the progress, as for the board.
    /// </summary>
    public static TimeSpan ConsoleLogsExpectedTime { get; } = TimeSpan.FromMinutes(1);

    /// <summary>
    /// needXBug adds the board's xbug archive too (the caller asks for it on the panel when the
    /// board's own export is not requested). True when any entry reached the zip.
    /// </summary>
    public static async Task<bool> ExportTouchConsoleLogs(IAsyncZipWriter zipWriter, IProgress<double> progress, bool needXBug, CancellationToken cancelToken = default)
    {
        cancelToken.ThrowIfCancellationRequested();

        var consoles = DeviceManager.GetDeviceList()
            .Where(x => LogDeviceInfoHelper.Dt10ConsoleModels.Contains(x.DeviceModel) || LogDeviceInfoHelper.Dt12ConsoleModels.Contains(x.DeviceModel))
            .ToList();

        var consoleProgress = new TimerTaskProgress(ConsoleLogsExpectedTime);
        var xbugProgress = new TimerTaskProgress(BoardLogsExportHelper.XbugExpectedTime);
        await using var progressProvider = new ProgressProvider(progress, needXBug ? [consoleProgress, xbugProgress] : [consoleProgress]);

        var hasLogs = await consoleProgress.WaitTask(AddConsoleLogsTo(zipWriter, consoles, cancelToken), cancelToken);
        if (needXBug)
        {
            hasLogs |= await xbugProgress.WaitTask(BoardLogsExportHelper.AddXbugTo(zipWriter, cancelToken), cancelToken);
        }

        if (!hasLogs)
        {
            progressProvider.End();
        }
        return hasLogs;
    }

    /// <summary>
    /// Each console's log goes through its device service into a temp file, then into the zip as
    /// "&lt;name&gt;_TouchConsole.log"; a console that fails is skipped.
    /// </summary>
    private static async Task<bool> AddConsoleLogsTo(IAsyncZipWriter zipWriter, IReadOnlyList<UcDeviceInfo> consoles, CancellationToken cancelToken)
    {
        var hasLogs = false;
        foreach (var console in consoles)
        {
            var tempFile = Path.GetTempFileName();
            try
            {
                File.Delete(tempFile);
                await DeviceManager.GetDeviceService(console.DeviceId)
                    .ExportDeviceLogAsync(console.DeviceId, tempFile, new Progress<double>(), cancelToken);
                await zipWriter.AddFileAsync(new FileInfo(tempFile), $"{DeviceLogsExportHelper.FilterPathChar(console.DeviceName)}_TouchConsole.log", cancelToken);
                hasLogs = true;
            }
            catch (OperationCanceledException) when (cancelToken.IsCancellationRequested)
            {
                throw;
            }
            catch (Exception e)
            {
                Logger.Warn($"Failed to export touch console logs of {console.DeviceName}. {e}");
            }
            finally
            {
                File.Delete(tempFile);
            }
        }
        return hasLogs;
    }
}
