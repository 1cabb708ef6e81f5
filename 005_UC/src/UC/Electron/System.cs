/*
 * Exposes system queries and hostname changes as async methods that return plain objects. Each
 * call takes a trace token, logs its start, delegates to SystemInformation, logs the outcome, and
 * returns a completed task. Any exception is logged with the token and then rethrown to the
 * caller.
 */
using System;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Logging;

namespace UC.Electron;

/// <summary>
/// 系统信息
/// </summary>
public class System
{
    /// <summary>
    /// 获取系统信息
    /// </summary>
    /// <param name="a">参数，文档上没有写，但是内部实际调用处使用了，所以这里写入</param>
    /// <returns></returns>
    public async Task<object> GetSystemInformation(object a)
    {
        // The token prefixes every log line of this call, so its entries can be matched up,
        // including the error entry.
        var token = TraceToken.Newest;

        try
        {
            Logger.Info($"[{token}]System.GetSystemInformation");

            var info = SystemInformation.Current;

            // 记录详细的系统信息
            Logger.Info($"[{token}]System.GetSystemInformation, sku: {info.SystemSKU}, model: {info.SystemModel}, sn: {info.SerialNumber}, mf: {info.SystemManufacturer}, v7: {info.IsElnebexIfp7}, i3: {info.IsElnebexBox3}, i5: {info.IsElnebexBox5}, ms75: {info.IsElnebexBar75}");

            // The anonymous object uses camelCase member names, so callers receive these keys
            // rather than the C# property names.
            return await Task.FromResult(
                new
                {
                    systemSKU = info.SystemSKU,
                    systemModel = info.SystemModel,
                    systemManufacturer = info.SystemManufacturer,
                    serialNumber = info.SerialNumber,
                    isElnebexIfp7 = info.IsElnebexIfp7,
                    isElnebexBox3 = info.IsElnebexBox3,
                    isElnebexBox5 = info.IsElnebexBox5,
                    isElnebexBar75 = info.IsElnebexBar75
                });
        }
        catch (Exception e)
        {
            Logger.Error($"[{token}]System.GetSystemInformation error: {e}");
            // A bare throw keeps the original stack trace after logging, so callers still see the
            // failure.
            throw;
        }
    }

    /// <summary>
    /// 设备主机名
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public async Task<object> SetHostname(object input)
    {
        var token = TraceToken.Newest;
        try
        {
            // The input must have a hostname member that casts to string. A null input or a
            // missing member makes the dynamic access throw, which the catch block logs and
            // rethrows.
            var hostname = (string)((dynamic)input).hostname;
            Logger.Info($"[{token}]System.SetHostname, name: {hostname}");
            // The requested name is logged before this call, so a failed change is still traced
            // with the attempted name.
            SystemInformation.SetHostname(hostname);
            Logger.Info($"[{token}]System.SetHostname success");
            // 返回新的主机名，兼容旧版，仅这个与System.getHostname一样返回字符串
            return await Task.FromResult(hostname);
        }
        catch (Exception e)
        {
            Logger.Error($"[{token}]System.SetHostname error: {e}");
            throw;
        }
    }

    /// <summary>
    /// 获取待生效的主机名
    /// </summary>
    /// <param name="a"></param>
    /// <returns></returns>
    public async Task<object> GetPendingHostname(object a)
    {
        var token = TraceToken.Newest;

        try
        {
            Logger.Info($"[{token}]System.GetPendingHostname");

            var r = SystemInformation.GetPendingHostname();

            // The result is logged and then returned unchanged.
            Logger.Info($"[{token}]System.GetPendingHostname result: {r}");

            // 兼容老设计，此处返回的为字符串形式
            return await Task.FromResult(r);
        }
        catch (Exception e)
        {
            Logger.Error($"[{token}]System.GetPendingHostname error: {e}");
            throw;
        }
    }

}
