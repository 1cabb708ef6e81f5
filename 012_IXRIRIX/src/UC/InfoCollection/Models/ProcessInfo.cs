namespace UC.InfoCollection.Models;

/// <summary>
/// Process information
/// </summary>
public record ProcessInfo
{
    /// <summary>
    /// Process name
    /// </summary>
    public required string Name { get; init; }
    /// <summary>
    /// Process Id
    /// </summary>
    public required string Id { get; init; }
    /// <summary>
    /// Cpu Usage
    /// </summary>
    public required double CpuUsagePercent { get; init; }
    /// <summary>
    /// Private memory in MBytes
    /// </summary>
    public required double PrivateMemoryMBytes { get; init; }
    /// <summary>
    /// Handle count
    /// </summary>
    public int HandleCount { get; init; }
    /// <summary>
    /// Thread count
    /// </summary>
    public int ThreadCount { get; init; }
}
