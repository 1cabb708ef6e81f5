/*
 * Immutable record for one named disk, with overall, read and write usage percentages and read and
 * write speeds.
 */
namespace UC.InfoCollection.Models;
public record class DiskPerformanceInfo
{
    public required string Name { get; init; }

    public double UsagePercent { get; init; }

    public double ReadUsagePercent { get; init; }

    public double WriteUsagePercent { get; init; }

    public double ReadSpeed { get; init; }

    public double WriteSpeed { get; init; }
}
