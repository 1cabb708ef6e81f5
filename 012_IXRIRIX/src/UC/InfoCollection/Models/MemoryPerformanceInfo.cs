namespace UC.InfoCollection.Models;

/// <summary>
/// Value-equal record; every figure defaults to zero when left unset, so zero may mean unreported.
/// </summary>
public record class MemoryPerformanceInfo
{
    /// <summary>
    /// 获取内存使用率（百分比）。
    /// </summary>
    public double UsagePercent { get; init; }

    /// <summary>
    /// 获取总物理内存容量（MB）。
    /// </summary>
    public double TotalMBytes { get; init; }

    /// <summary>
    /// 获取可用物理内存（MB）。
    /// </summary>
    public double AvailableMBytes { get; init; }

    /// <summary>
    /// 获取已提交内存（MB）。
    /// </summary>
    public double CommittedMBytes { get; init; }

    /// <summary>
    /// 获取提交内存限制（MB）。
    /// </summary>
    public double CommitLimitMBytes { get; init; }
}
