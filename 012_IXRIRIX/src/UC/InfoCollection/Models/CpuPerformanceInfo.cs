/*
 * Immutable record holding a required name and a usage percentage.
 */
namespace UC.InfoCollection.Models;
public record class CpuPerformanceInfo
{
    public required string Name { get; init; }

    public double UsagePercent { get; init; }
}
