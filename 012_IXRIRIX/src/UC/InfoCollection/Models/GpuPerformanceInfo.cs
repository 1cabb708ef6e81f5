/*
 * Record pairing a string index, empty by default, with usage percent.
 */
using System;

namespace UC.InfoCollection.Models;
public record class GpuPerformanceInfo
{
    public string Index { get; init; } = string.Empty;

    public double UsagePercent { get; init; }
}
