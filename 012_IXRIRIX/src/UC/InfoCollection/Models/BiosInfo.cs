namespace UC.InfoCollection.Models;

/// <summary>
/// Every field is nullable because any value may be unavailable.
/// </summary>
public record BiosInfo
{
    public string? Version { get; init; }
    public DateTime? ReleaseDate { get; init; }
    public string? BaseBoardSerialNumber { get; init; }
}
