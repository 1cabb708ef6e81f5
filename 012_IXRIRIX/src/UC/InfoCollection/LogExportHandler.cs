/*
 * Exports groups of log files (PC, board, Touch Console, per-device) into a caller-supplied zip
 * writer and reports the outcome as a LogsExportResult instead of throwing. Each export awaits a
 * helper that returns whether anything was exported. True maps to the shared success result and
 * false to an error with a fixed message. Any exception is logged and converted into an error
 * result. Device listing follows the same catch-and-log pattern but returns null on failure, while
 * the main device query lets exceptions propagate.
 */
using System.Runtime.Versioning;
using UC.Common.Logging;
using UC.InfoCollection.Models;

namespace UC.InfoCollection;

[SupportedOSPlatform("windows")]
public class LogExportHandler
{
    /// <summary>
    /// Single shared instance; the private constructor prevents creating any other.
    /// </summary>
    public static readonly LogExportHandler Instance = new LogExportHandler();

    private LogExportHandler() { }

    public async Task<LogsExportResult> ExportPcLogsAsync(IAsyncZipWriter zipWriter,
                                                          IProgress<double>? progress,
                                                          CancellationToken token = default)
    {
        try
        {
            var result = await LogExportTools.PcLogsExportHelper.ExportPcLogs(zipWriter, progress, token);
            // A false result means the helper exported nothing, which is reported as an error
            // result rather than an exception.
            return result ? LogsExportResult.SuccessResult : LogsExportResult.ErrorResult("Failed to export any PC logs.");
        }
        catch (Exception ex)
        {
            // Catches everything, cancellation included, so a cancelled export also comes back as
            // an error result; the log gets the full exception while the result carries only its
            // message.
            Logger.Warn($"Failed to export PC logs.{ex}");
            return LogsExportResult.ErrorResult($"Failed to export PC logs: {ex.Message}");
        }
    }

    public async Task<LogsExportResult> ExportBoardLogsAsync(IAsyncZipWriter zipWriter,
                                                             IProgress<double>? progress,
                                                             CancellationToken token = default)
    {
        try
        {
            var result = await LogExportTools.BoardLogsExportHelper.ExportBoardLogs(zipWriter, progress, token);
            return result ? LogsExportResult.SuccessResult : LogsExportResult.ErrorResult("Failed to export any Board logs.");
        }
        catch (Exception ex)
        {
            Logger.Warn($"Failed to export Board logs.{ex}");
            return LogsExportResult.ErrorResult($"Failed to export Board logs: {ex.Message}");
        }
    }

    public async Task<LogsExportResult> ExportTouchConsoleLogsAsync(IAsyncZipWriter zipWriter,
                                                                    IProgress<double>? progress,
                                                                    bool needXBug,
                                                                    CancellationToken token = default)
    {
        try
        {
            var result = await LogExportTools.TouchConsoleLogsExportHelper.ExportTouchConsoleLogs(zipWriter, progress, needXBug, token);
            return result ? LogsExportResult.SuccessResult : LogsExportResult.ErrorResult("Failed to export any Touch Console logs.");
        }
        catch (Exception ex)
        {
            Logger.Warn($"Failed to export Touch Console logs.{ex}");
            return LogsExportResult.ErrorResult($"Failed to export Touch Console logs: {ex.Message}");
        }
    }

    public async Task<LogsExportResult> ExportDeviceLogsAsync(IAsyncZipWriter zipWriter,
                                                              string          name,
                                                              string          hidPath,
                                                              string          type, // Audio | Video
                                                              IProgress<double>? progress,
                                                              CancellationToken  token = default)
    {
        try
        {
            // The device name, HID path and type are forwarded unchanged to the helper, together
            // with the same progress and token.
            var result =
                await UC.Core.InfoCollection.LogExportTools.DeviceLogsExportHelper.ExportDeviceLogs(zipWriter, name, hidPath, type, progress, token);
            return result ? LogsExportResult.SuccessResult : LogsExportResult.ErrorResult("Failed to export any Device logs.");
        }
        catch (Exception ex)
        {
            Logger.Warn($"Failed to export Device logs.{ex}");
            return LogsExportResult.ErrorResult($"Failed to export Device logs: {ex.Message}");
        }
    }

    public async Task<IReadOnlyList<LogDeviceInfo>?> GetDeviceListAsync(CancellationToken token = default)
    {
        try
        {
            return await UC.Core.InfoCollection.LogExportTools.LogDeviceInfoHelper.GetDeviceInfos();
        }
        catch (Exception ex)
        {
            // Null here signals failure, so callers must treat it differently from an empty list.
            Logger.Warn($"Failed to get device list.{ex}");
            return null;
        }
    }

    public async Task<LogMainDeviceInfo?> GetMainDeviceLogItems()
    {
        // Unlike the other methods there is no try/catch here, so any exception from the helper
        // reaches the caller.
        return await UC.Core.InfoCollection.LogExportTools.LogDeviceInfoHelper.GetMainDeviceLogItems();
    }
}

/// <summary>
/// Immutable outcome of an export. The private constructor and private init accessors mean
/// instances come only from SuccessResult and ErrorResult, and Success is false exactly when
/// ErrorResult set the message.
/// </summary>
public class LogsExportResult
{
    private LogsExportResult() { }

    public bool    Success      { get; private init; }

    public string? ErrorMessage { get; private init; }

    /// <summary>
    /// Gets the export result that indicates the export was successful.
    /// </summary>
    public static LogsExportResult SuccessResult { get; } = new() { Success = true };

    /// <summary>
    /// Gets the export result that indicates the export failed.
    /// </summary>
    public static LogsExportResult ErrorResult(string errorMessage)
    {
        // Creates a new instance on each call, and the message is stored as given, even if it is
        // empty.
        return new LogsExportResult { Success = false, ErrorMessage = errorMessage };
    }

    public override string ToString()
    {
        // For example, a failed PC export prints "Export failed: Failed to export any PC logs."
        return Success ? "Export succeeded." : "Export failed: " + ErrorMessage;
    }
}
