/*
 * Exports logs into one zip file for a dynamically typed caller, and lets that caller cancel the
 * export or list the devices it can choose from. ExportLogsAsync allows only one export at a time
 * by keeping its task and token source in static fields under a lock. CancelExportAsync reads
 * those same fields to cancel the running export and wait for it. ExportLogsCore reads optional
 * sections from the input and starts one background task each for PC, board and touch console
 * logs, plus one per device type, all writing through a shared AsyncZipBuilder. It completes the
 * zip only if every task finished and nothing was cancelled, and it reports progress and results
 * through input-supplied callbacks that it invokes without awaiting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Logging;
using UC.InfoCollection;
using UC.InfoCollection.Models;

namespace UC.Electron;

public class LogsExport
{
    /// <summary>
    /// Guards both static fields below; because they are static, the one-export rule spans every
    /// LogsExport instance.
    /// </summary>
    static readonly Lock LockObj = new Lock();

    /// <summary>
    /// These two fields are set together while an export runs and cleared together when it ends; a
    /// non-null _exportTask is what makes a second export get rejected.
    /// </summary>
    static CancellationTokenSource? _cancellationTokenSource;
    static Task<LogsExportResult>? _exportTask;

    /// <summary>
    /// Returns an error result if another export is running; otherwise it starts ExportLogsCore,
    /// awaits it and turns any exception that escapes into an error result.
    /// </summary>
    public async Task<object> ExportLogsAsync(dynamic input)
    {
        var cancellationTokenSource = new CancellationTokenSource();
        Task<LogsExportResult> exportTask;
        using (LockObj.EnterScope())
        {
            if (_exportTask is { } existTask)
                return LogsExportResult.ErrorResult("Exporting is already in progress.");

            _cancellationTokenSource = cancellationTokenSource;
            // The check and the assignment share one lock scope, so two concurrent calls cannot
            // both find no export and both start one. ExportLogsCore begins with Task.Yield, so
            // the lock is released before its real work runs.
            exportTask = _exportTask = ExportLogsCore(input, cancellationTokenSource.Token);
        }

        try
        {
            return await exportTask;
        }
        catch (Exception ex)
        {
            Logger.Error($"[LogsExport] Failed to export logs: {ex}");
            return LogsExportResult.ErrorResult($"Failed to export logs: {ex.Message}");
        }
        finally
        {
            // Clearing the fields in finally lets a new export start after success, failure or
            // cancellation alike.
            using (LockObj.EnterScope())
            {
                _exportTask = null;
                _cancellationTokenSource = null;
            }
        }
    }

    /// <summary>
    /// Runs the export itself; on any failure or cancellation after the path is read, it deletes
    /// the partly written zip, as tracked by isSucess.
    /// </summary>
    static async Task<LogsExportResult> ExportLogsCore(dynamic input, CancellationToken cancellationToken)
    {
        await Task.Yield();

        // A missing, null or non-string logZipPath ends the call here, before any file is touched.
        var logZipPath = TryGet<string>(() => input?.logZipPath, null);
        if (logZipPath == null)
            return LogsExportResult.ErrorResult("logZipPath is null.");

        bool isSucess = false;

        try
        {
            var exportPc = TryGet<dynamic?>(() => input?.exportPc, null);
            var exportBoard = TryGet<dynamic?>(() => input?.exportBoard, null);
            var exportTouchConsole = TryGet<dynamic?>(() => input?.exportTouchConsole, null);
            // A section that is absent, null or of the wrong shape reads as null, or as an empty
            // array for other devices, and is then skipped.
            var exportOtherDevices = TryGet(() => (dynamic[]?)input?.exportOtherDevices, []);

            // Only paths containing % are expanded; for example, %UserProfile%\logs.zip becomes a
            // path under the actual profile folder.
            if (logZipPath.Contains("%")) // %UserProfile% ... so on
                logZipPath = Environment.ExpandEnvironmentVariables(logZipPath);

            Logger.Info($"[LogsExport] Exporting logs to {logZipPath}...");

            if (File.Exists(logZipPath))
                File.Delete(logZipPath);

            // Every export task below writes into this one builder.
            var zipBuilder = new AsyncZipBuilder(logZipPath);
            try
            {
                var tasks = new List<Task>();
                if (exportPc is not null)
                    tasks.Add(Task.Run(async () =>
                    {
                        Func<object, Task<object>>? progressCallback = TryGet<Func<object, Task<object>>?>(() => exportPc.progressCallback, null);
                        // A missing resultCallback throws inside the task; Task.WhenAll then
                        // rethrows it, so the whole export fails and the zip is deleted.
                        Func<object, Task<object>>? resultCallback = TryGet<Func<object, Task<object>>?>(() => exportPc.resultCallback, null) ?? throw new ArgumentException("exportPc.resultCallback is not function");

                        Logger.Info("[LogsExport] Exporting PC logs...");
                        // Each progress value goes to the optional progressCallback, and the task
                        // it returns is discarded, so the export does not wait on the caller.
                        var result = await LogExportHandler.Instance.ExportPcLogsAsync(
                            zipBuilder,
                            new Progress<double>(d => _ = progressCallback?.Invoke(d)),
                            cancellationToken
                        );
                        Logger.Info($"[LogsExport] Exported PC logs, result: {result}");
                        _ = resultCallback(result);
                    }, cancellationToken));

                if (exportBoard is not null)
                    tasks.Add(Task.Run(async () =>
                    {
                        Func<object, Task<object>>? progressCallback = TryGet<Func<object, Task<object>>?>(() => exportBoard.progressCallback, null);
                        Func<object, Task<object>>? resultCallback = TryGet<Func<object, Task<object>>?>(() => exportBoard.resultCallback, null) ?? throw new ArgumentException("exportBoard.resultCallback is not function");

                        Logger.Info("[LogsExport] Exporting Board logs...");
                        var result = await LogExportHandler.Instance.ExportBoardLogsAsync(
                            zipBuilder,
                            new Progress<double>(d => _ = progressCallback?.Invoke(d)),
                            cancellationToken
                        );
                        Logger.Info($"[LogsExport] Exported Board logs, result: {result}");
                        _ = resultCallback(result);
                    }, cancellationToken));

                if (exportTouchConsole is not null)
                    tasks.Add(Task.Run(async () =>
                    {
                        Func<object, Task<object>>? progressCallback = TryGet<Func<object, Task<object>>?>(() => exportTouchConsole.progressCallback, null);
                        Func<object, Task<object>>? resultCallback = TryGet<Func<object, Task<object>>?>(() => exportTouchConsole.resultCallback, null) ?? throw new ArgumentException("exportTouchConsole.resultCallback is not function");

                        Logger.Info("[LogsExport] Exporting Touch Console logs...");
                        // The flag passed after the progress reporter is true only when this call
                        // requested no board export and the SystemInformation.Current property
                        // tested here is set.
                        var result = await LogExportHandler.Instance.ExportTouchConsoleLogsAsync(
                            zipBuilder,
                            new Progress<double>(d => _ = progressCallback?.Invoke(d)),
                            exportBoard is null && SystemInformation.Current.IsElnebexIfp7,
                            cancellationToken
                        );
                        Logger.Info($"[LogsExport] Exported Touch Console logs, result: {result}");
                        _ = resultCallback(result);
                    }, cancellationToken));

                if (exportOtherDevices.Length != 0)
                {
                    // Select is lazy, and the foreach below evaluates it once. A null options
                    // yields null for both callbacks.
                    var exportDeviceInfos = exportOtherDevices.Select(exportDevice =>
                    (
                        deviceName: TryGet<string>(() => exportDevice.device.Name, null),
                        hidPath: TryGet<string>(() => exportDevice.device.HidPath, null),
                        type: TryGet<string>(() => exportDevice.device.Type, null),
                        resultCallback: TryGet<Func<object, Task<object>>?>(() => exportDevice.options?.resultCallback, null),
                        progressCallback: TryGet<Func<object, Task<object>>?>(() => exportDevice.options?.progressCallback, null)
                    ));

                    var validExportDevices = new List<(string deviceName, string hidPath, string type, Func<object, Task<object>> resultCallback, Func<object, Task<object>>? progressCallback)>();
                    foreach (var x in exportDeviceInfos)
                    {
                        // A device without a resultCallback is only logged, since nothing can
                        // receive its result. A device with a callback but an empty name, HID path
                        // or type gets an error result. Neither case fails the export.
                        if (x.resultCallback is null)
                        {
                            Logger.Warn($"[LogsExport] deviceName:{x.deviceName ?? "{null}"}, exportDevice.resultCallback is not function");
                        }
                        else if (string.IsNullOrEmpty(x.deviceName) || string.IsNullOrEmpty(x.hidPath) || string.IsNullOrEmpty(x.type))
                        {
                            Logger.Warn($"[LogsExport] deviceName:{x.deviceName ?? "{null}"}, hidPath:{x.hidPath ?? "{null}"}, type:{x.type ?? "{null}"} is null or empty.");
                            _ = x.resultCallback(LogsExportResult.ErrorResult("Device Name or HidPath or Type is null or empty."));
                        }
                        else
                        {
                            validExportDevices.Add((x.deviceName, x.hidPath, x.type, x.resultCallback, x.progressCallback));
                        }
                    }

                    // Grouping by type gives one task per type, so devices of the same type export
                    // one after another while different types run in parallel. Type is never empty
                    // at this point, so the ?? fallback does not affect grouping.
                    var groupedExportDevices = validExportDevices.ToLookup(x => x.type ?? string.Empty);

                    tasks.AddRange(groupedExportDevices.Select(exportDevices => Task.Run(async () =>
                        {
                            // Names are made unique only within one type's group; a fresh counter
                            // is created for every group.
                            var nameCounter = new NameCounter();
                            foreach (var (name, hidPath, deviceType, resultCallback, progressCallback) in exportDevices)
                            {
                                var uniqueName = nameCounter.GetUniqueName(name!);
                                try
                                {
                                    Logger.Info($"[LogsExport] Exporting {uniqueName}({deviceType}) logs...");
                                    var result = await LogExportHandler.Instance.ExportDeviceLogsAsync(
                                        zipBuilder,
                                        uniqueName,
                                        hidPath!,
                                        deviceType,
                                        new Progress<double>(d => _ = progressCallback?.Invoke(d)),
                                        cancellationToken
                                    );
                                    Logger.Info($"[LogsExport] Exported {uniqueName}({deviceType}) logs, result: {result}");
                                    _ = resultCallback(result);
                                }
                                catch (Exception e)
                                {
                                    Logger.Warn($"[LogsExport] Exporting device logs error: {e}");
                                    // A failing device is logged and skipped so the rest of its
                                    // group still exports; its result callback receives an error
                                    // result in that case.
                                    _ = resultCallback(LogsExportResult.ErrorResult($"Failed to export device logs: {e.Message}"));
                                    continue;
                                }
                            }
                        }, cancellationToken)
                    ));
                }

                // Any exception from a task, such as a missing PC, board or touch console result
                // callback or a task cancelled before it started, makes WhenAll throw and lands in
                // the outer catch.
                await Task.WhenAll(tasks.ToArray());

                // If the handlers returned normally despite cancellation, this still stops the
                // export. Returning before CompleteAsync leaves isSucess false, so the outer
                // finally deletes the file.
                if (cancellationToken.IsCancellationRequested)
                    return LogsExportResult.ErrorResult("Export cancelled.");

                // The zip is completed only after every task has finished writing to it.
                await zipBuilder.CompleteAsync();
                isSucess = true;
            }
            finally
            {
                // The builder is disposed on every path, before the outer finally tries to delete
                // the file.
                if (zipBuilder != null)
                    await zipBuilder.DisposeAsync();
            }
        }
        catch (Exception e)
        {
            Logger.Warn("[LogsExport] Failed to export logs." + e);
            return LogsExportResult.ErrorResult($"Failed to export logs: {e.Message}");
        }
        finally
        {
            // This covers the early return on cancellation as well as exceptions. A failed delete
            // is only logged and does not change the result already returned.
            if (!isSucess)
            {
                try
                {
                    if (File.Exists(logZipPath))
                        File.Delete(logZipPath);
                }
                catch (Exception e)
                {
                    Logger.Warn("[LogsExport] Failed to delete log zip file after error: " + e);
                }
            }
        }

        return LogsExportResult.SuccessResult;
    }

    /// <summary>
    /// Requests cancellation of the running export and waits for it to end; returns an error result
    /// when no export is running.
    /// </summary>
    public async Task<object> CancelExportAsync(dynamic input)
    {
        Logger.Info("[LogsExport] Cancelling export...");

        Task exportTask;
        Task cancelTask;
        using (LockObj.EnterScope())
        {
            if (_cancellationTokenSource is not { } cancellationTokenSource)
            {
                Logger.Info("[LogsExport] No export in progress.");
                return LogsExportResult.ErrorResult("No export in progress.");
            }

            Logger.Info("[LogsExport] Cancelling export...");
            cancelTask = cancellationTokenSource.CancelAsync();
            // The task is captured under the lock because ExportLogsAsync clears the fields as
            // soon as the export ends. ExportLogsCore catches its own exceptions, so awaiting it
            // normally completes, and the success result below does not reflect what the export
            // returned.
            exportTask = _exportTask ?? Task.CompletedTask;
        }

        try
        {
            await cancelTask;
            await exportTask;
        }
        catch (Exception e)
        {
            Logger.Warn("[LogsExport] Failed to cancel export: " + e);
            return LogsExportResult.ErrorResult($"Failed to cancel export: {e.Message}");
        }
        Logger.Info("[LogsExport] Export cancelled.");
        return LogsExportResult.SuccessResult;
    }

    /// <summary>
    /// Returns an empty array when the handler gives null. Otherwise it projects each device to
    /// Name, HidPath and Type, the same names ExportLogsCore reads from
    /// exportOtherDevices[].device.
    /// </summary>
    public async Task<object> GetDeviceListAsync(dynamic input)
    {
        var devices = await LogExportHandler.Instance.GetDeviceListAsync();
        if (devices is null)
            return Array.Empty<object>();

        return devices
            .Select(x => new
            {
                Name = x.Name,
                HidPath = x.HidPath,
                Type = x.Type
            })
            .ToArray<object>();
    }

    /// <summary>
    /// Copies the handler's Name, Pc, Board and TouchConsole values into a new anonymous object for
    /// the caller.
    /// </summary>
    public async Task<object> GetMainDeviceInfoAsync(dynamic input)
    {
        var result = await LogExportHandler.Instance.GetMainDeviceLogItems();
        return new
        {
            Name = result.Name,
            Pc = result.Pc,
            Board = result.Board,
            TouchConsole = result.TouchConsole
        };
    }

    /// <summary>
    /// Reads a member of the dynamic input without throwing: a missing member, a failed cast, any
    /// other exception or a null value all yield defaultValue. Nothing is logged, so a malformed
    /// section looks the same as an absent one.
    /// </summary>
    static T TryGet<T>(Func<T> getter, T defaultValue)
    {
        try
        {
            var value = getter();
            return value ?? defaultValue;
        }
        catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException)
        {
            return defaultValue;
        }
        catch (InvalidCastException)
        {
            return defaultValue;
        }
        catch (Exception)
        {
            return defaultValue;
        }
    }
}
