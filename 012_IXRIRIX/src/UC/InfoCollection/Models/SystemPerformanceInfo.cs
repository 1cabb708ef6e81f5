namespace UC.InfoCollection.Models;

/// <summary>
/// System performance info
/// </summary>
public record SystemPerformanceInfo
{
    /// <summary>
    /// CPU performance info
    /// </summary>
    public required IReadOnlyList<CpuPerformanceInfo> CpuPerformanceInfos { get; init; }
    /// <summary>
    /// GPU performance info
    /// </summary>
    public required IReadOnlyList<GpuPerformanceInfo> GpuPerformanceInfos { get; init; }
    /// <summary>
    /// Memory performance info
    /// </summary>
    public required MemoryPerformanceInfo MemoryPerformanceInfo { get; init; }
    /// <summary>
    /// Disk performance info
    /// </summary>
    public required IReadOnlyList<DiskPerformanceInfo> DiskPerformanceInfos { get; init; }
}
