using System.Diagnostics;
using UC.Common.Logging;
using UC.InfoCollection.Models;

namespace UC.InfoCollection.InfoCollectionTools;

/// <summary>
/// Lists the running processes with their CPU and memory use.
/// </summary>
internal static class ProcessHelper
{
    private static readonly TimeSpan SampleTime = TimeSpan.FromSeconds(1);

    /// <summary>
    /// CPU usage is the processor time a process used during one second, as a percentage of the
    /// time of all processors. A process that ends or denies access meanwhile is left out; null when
    /// the processes cannot be listed.
    /// </summary>
    public static async Task<IReadOnlyList<ProcessInfo>?> GetProcesses()
    {
        try
        {
            var processes = Process.GetProcesses();
            try
            {
                var startTimes = processes.Select(TryGetProcessorTime).ToArray();
                var stopwatch = Stopwatch.StartNew();
                await Task.Delay(SampleTime);
                var allProcessorsTime = stopwatch.Elapsed * Environment.ProcessorCount;

                var result = new List<ProcessInfo>(processes.Length);
                for (var i = 0; i < processes.Length; i++)
                {
                    if (startTimes[i] is not TimeSpan startTime)
                    {
                        continue;
                    }

                    try
                    {
                        var process = processes[i];
                        process.Refresh();
                        result.Add(new ProcessInfo
                        {
                            Name = process.ProcessName,
                            Id = process.Id.ToString(),
                            CpuUsagePercent = (process.TotalProcessorTime - startTime) / allProcessorsTime * 100,
                            PrivateMemoryMBytes = process.PrivateMemorySize64 / 1024.0 / 1024.0,
                            HandleCount = process.HandleCount,
                            ThreadCount = process.Threads.Count,
                        });
                    }
                    catch (Exception)
                    {
                        // The process ended or its details are not readable by this user.
                    }
                }

                return result;
            }
            finally
            {
                foreach (var process in processes)
                {
                    process.Dispose();
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Warn($"Failed to get processes.{ex}");
            return null;
        }
    }

    private static TimeSpan? TryGetProcessorTime(Process process)
    {
        try
        {
            return process.TotalProcessorTime;
        }
        catch (Exception)
        {
            return null;
        }
    }
}
