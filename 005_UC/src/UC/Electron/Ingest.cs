/*
 * Exposes three async entry points that each take a dynamic argument and return a dynamic result:
 * the Skype country, the current ingest status, and the outcome of switching ingest type. Each
 * method reads a trace token, logs entry and success tagged with it, and delegates the work to
 * SkypeUtility or IngestHelper. On any exception it logs the error and rethrows, so the caller
 * still sees the failure.
 */
using System;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Ingest;
using UC.Common.Logging;
using UC.Model.Ingest;

namespace UC.Electron
{
    /// <summary>
    /// Electron 接口类
    /// </summary>
    public class Ingest
    {
        // 添加获取Skype地区的方法
        public async Task<dynamic> GetSkypeCountry(dynamic a)
        {
            // The token is read once and reused, so every log line of one call carries the same
            // value.
            uint trace = TraceToken.Newest;
            try
            {
                Logger.Info($"[{trace}]Ingest.GetSkypeCountry");
                string country = SkypeUtility.GetSkypeCountry();
                Logger.Info($"[{trace}]Ingest.GetSkypeCountry success, country: {country}");
                // The lookup runs synchronously; Task.FromResult only wraps its string in a
                // completed task.
                return await Task.FromResult(country);
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]Ingest.GetSkypeCountry error: {ex}");
                // A bare throw keeps the original stack trace.
                throw;
            }
        }

        public async Task<dynamic> GetIngestStatusAsync(dynamic a)
        {
            uint trace = TraceToken.Newest;
            try
            {
                Logger.Info($"[{trace}]Ingest.GetIngestStatusAsync");
                IngestStatus result = await IngestHelper.GetIngestStatusAsync();
                Logger.Info($"[{trace}]Ingest.GetIngestStatusAsync success, type: {result.CurrentType}, support: {result.SupportedType}, restart: {result.HasNeedRestart}");
                // The enum values are cast to int, so the caller gets plain numbers. ingestType
                // uses the same numbering that SwitchIngestTypeAsync reads back.
                return new { ingestType = (int)result.CurrentType, supportType = (int)result.SupportedType, hasNeedRestart = result.HasNeedRestart };
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]Ingest.GetIngestStatusAsync error: {ex}");
                throw;
            }
        }

        public async Task<dynamic> SwitchIngestTypeAsync(dynamic input)
        {
            uint trace = TraceToken.Newest;
            try
            {
                // The ingestType member is resolved at runtime and cast first to int, then to
                // IngestType. A missing or non-numeric member throws and is logged below.
                IngestType type = (IngestType)(int)input.ingestType;
                Logger.Info($"[{trace}]Ingest.SwitchIngestTypeAsync, type: {type}");
                bool result = await IngestHelper.SwitchIngestAsync(type);
                Logger.Info($"[{trace}]Ingest.SwitchIngestTypeAsync success, needRestart: {result}");
                // As the log above labels it, the returned flag is the needRestart value.
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]Ingest.SwitchIngestTypeAsync error: {ex}");
                throw;
            }
        }
    }
}
