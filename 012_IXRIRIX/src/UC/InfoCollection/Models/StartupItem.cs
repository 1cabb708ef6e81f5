namespace UC.InfoCollection.Models;

/// <summary>
/// Startup item
/// </summary>
public record StartupItem
{
    /// <summary>
    /// Item name
    /// </summary>
    public required string Name { get; init; }
    /// <summary>
    /// Item path
    /// </summary>
    public string? Path { get; init; }
}
