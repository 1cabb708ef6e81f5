/*
 * Packs a board's factory-test info and an xbug archive into a zip while reporting progress that
 * is simulated by elapsed time, because the export gives no real progress. ExportBoardLogs reads
 * the board info and writes it as JSON. It then tries to get xbug over UDI and falls back to an
 * HTTP download if that fails. Cancellation of the caller's token propagates out of these steps,
 * while other failures are logged and become a false result. The method returns true if at least
 * one entry was written.
 */
using System.Net.Http;
using System.Text.Json.Nodes;
using UC.Common;
using UC.Common.Logging;
using UC.Core.InfoCollection.Models;
using UC.InfoCollection.InfoCollectionTools;
using UC.InfoCollection.Models;
using Win.Communication.UDI;

namespace UC.InfoCollection.LogExportTools;

internal static class BoardLogsExportHelper
{
    /// <summary>
    /// Expected duration used by the simulated xbug progress tracker.
    /// </summary>
    public static TimeSpan XbugExpectedTime { get; } = TimeSpan.FromMinutes(5);

    /// <summary>
    /// 导出固件产测信息和 xbug log
    /// </summary>
    public static async Task<bool> ExportBoardLogs(IAsyncZipWriter zipWriter, IProgress<double> progress, CancellationToken cancelToken = default)
    {
        cancelToken.ThrowIfCancellationRequested();

        // 由于无法判断 udi 日志导出进度，所以先使用一个固定的耗时进度来模拟
        var xbugProgress = new TimerTaskProgress(XbugExpectedTime);
        // 固件产测信息生成进度
        var boardInfoProgress = new TimerTaskProgress(TimeSpan.FromSeconds(10));

        // `await using` disposes the combined progress provider when the method exits, whether it
        // returns normally or throws.
        await using var progressProvider = new ProgressProvider(progress, [xbugProgress, boardInfoProgress]);

        // Board info retrieval is timed by its own 10-second tracker and may produce null, which
        // AddBoardInfoTo turns into a false result.
        var boardInfo = await boardInfoProgress.WaitTask(BoardInfoHelper.GetBoardInfo(), cancelToken);

        bool hasLogs = false;
        // Non-short-circuit `|=` means the xbug export below still runs even when board info was
        // already written.
        hasLogs |= await AddBoardInfoTo(zipWriter, boardInfo, cancelToken);
        hasLogs |= await xbugProgress.WaitTask(AddXbugTo(zipWriter, cancelToken), cancelToken);

        // With nothing written, the provider is ended explicitly before returning false.
        if (!hasLogs)
        {
            progressProvider.End();
        }
        return hasLogs;
    }

    /// <summary>
    /// The HTTP source is tried only when UDI returns false; a cancellation exception from UDI
    /// propagates instead, so no fallback happens after cancellation.
    /// </summary>
    public static async ValueTask<bool> AddXbugTo(IAsyncZipWriter zipWriter, CancellationToken cancelToken)
    {
        if (await AddXbugFromUdi(zipWriter, cancelToken))
        {
            return true;
        }
        return await AddXbugFromHttp(zipWriter, cancelToken);
    }

    static async Task<bool> AddXbugFromUdi(IAsyncZipWriter zipWriter, CancellationToken cancelToken)
    {
        // The timestamp goes down to milliseconds so repeated exports get distinct temp names.
        var fileName = Path.Combine(Path.GetTempPath(), $"xbug_{DateTime.Now:yyyyMMddHHmmssfff}.tgz");

        try
        {
            var param = new JsonObject()
            {
                ["filePath"] = fileName,
            }.ToJsonString();
            Logger.Info("Udi post `/v1/system/transfer/xbug` param => " + param);

            // WithCancellation binds this await to cancelToken.
            var resp = await UdiCommunication.GetInstance()
                .PostReqeustAsync("/v1/system/transfer/xbug", param, 1200000)
                .WithCancellation(cancelToken);
            Logger.Info("Udi post `/v1/system/transfer/xbug` response => " + resp);

            // The archive is read from the temp path named in the request parameters; any
            // exception while adding it lands in the general catch, so the HTTP fallback runs.
            await zipWriter.AddFileAsync(new FileInfo(fileName), "xbug.tgz", cancelToken);
            return true;
        }
        catch (OperationCanceledException) when (cancelToken.IsCancellationRequested)
        {
            throw;
        }
        catch (Exception e)
        {
            Logger.Warn("Failed to export xbug from UDI." + e);
            return false;
        }
        finally
        {
            // Runs in every outcome, including rethrown cancellation; delete errors are logged and
            // swallowed so they do not replace the method's result.
            try
            {
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
            catch (Exception e)
            {
                Logger.Warn("Failed to delete temporary xbug file." + e);
            }
        }
    }

    static async ValueTask<bool> AddBoardInfoTo(IAsyncZipWriter zipWriter, BoardInfo? boardInfo, CancellationToken cancelToken)
    {
        try
        {
            if (boardInfo == null)
            {
                Logger.Warn("Board info not found.");
                return false;
            }

            var text = System.Text.Json.JsonSerializer.Serialize(boardInfo, SerializerContext.Default.BoardInfo);
            await zipWriter.AddTextAsync(text, "IFPFactoryInfo.json", cancelToken);
            return true;
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception e)
        {
            Logger.Warn($"Failed to copy Board info. {e}");
            return false;
        }
    }

    static async Task<bool> AddXbugFromHttp(IAsyncZipWriter zipWriter, CancellationToken cancelToken)
    {
        try
        {
            using var httpClient = new HttpClient();

            // xbug生成可能需要较长时间，设置超时时间（15分钟）
            httpClient.Timeout = TimeSpan.FromMinutes(15);

            // The response stream is written straight into the zip without a temp file, and
            // disposed after the copy.
            await using var httpFileStream = await httpClient.GetStreamAsync("http://192.168.153.253:8455/xbug.tgz", cancelToken);
            await zipWriter.AddStreamAsync(httpFileStream, "xbug.tgz", cancelToken);

            return true;
        }
        catch (OperationCanceledException) when (cancelToken.IsCancellationRequested)
        {
            throw;
        }
        catch (Exception e)
        {
            Logger.Warn("Failed to copy xbug from http." + e);
            return false;
        }
    }
}
