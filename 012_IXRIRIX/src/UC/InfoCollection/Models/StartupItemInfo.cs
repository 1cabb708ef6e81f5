namespace UC.InfoCollection.Models;

/// <summary>
/// Statup item info
/// </summary>
public record StartupItemInfo
{
    /// <summary>
    /// User startup items
    /// </summary>
    public IReadOnlyList<StartupItem> UserStartupItems { get; init; } = [];
    /// <summary>
    /// Machine startup items
    /// </summary>
    public IReadOnlyList<StartupItem> MachineStartupItems { get; init; } = [];
}
