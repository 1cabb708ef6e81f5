/*
 * Immutable record of a network's required SSID, signal strength and center frequency.
 */
namespace UC.InfoCollection.Models;
public record class WifiQualityStatus
{
    public int SignalStrength { get; init; }

    public required string Ssid { get; init; }

    public int CenterFrequency { get; init; }
}
