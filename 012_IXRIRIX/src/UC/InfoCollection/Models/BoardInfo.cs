namespace UC.InfoCollection.Models;

/// <summary>
/// Fields stay null where the board did not report that value, so a partial read still yields a
/// record.
/// </summary>
public record BoardInfo
{
    public string? SerialNumber { get; init; }
    public string? Flavor { get; init; }
    public string? Mac { get; init; }
    public string? Model { get; init; }
    public string? AndroidVersion { get; init; }
    public string? AndroidCommitVersion { get; init; }
    public IReadOnlyList<UdiFirmwareInfoData>? FirmwareInfo { get; init; }
    public bool? ActivationStatus { get; init; }
    public int? ActivationExpiration { get; init; }
    public int? TotalRunTime { get; init; }
}
