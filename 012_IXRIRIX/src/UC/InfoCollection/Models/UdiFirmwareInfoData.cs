/*
 * Immutable record of one firmware entry; every text field is optional.
 */
using System.Text.Json.Serialization;

namespace UC.InfoCollection.Models;

public record UdiFirmwareInfoData
{
    public string? Name { get; init; }
    public string? Module { get; init; }
    public string? Type { get; init; }
    public string? Version { get; init; }
    /// <summary>
    /// Read and written under the JSON name "otakey" instead of the property name.
    /// </summary>
    [JsonPropertyName("otakey")]
    public string? OtaKey { get; init; }
    public string? Id { get; init; }
    public bool Reboot { get; init; }
    public bool Monopolize { get; init; }
}
