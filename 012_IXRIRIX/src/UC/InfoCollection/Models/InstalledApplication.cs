/*
 * Immutable record describing one installed application; Name must be set when it is created,
 * while the other text details may stay null.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace UC.InfoCollection.Models;

public record InstalledApplication
{
    public required string Name { get; init; }
    public string? Version { get; init; }
    public string? Publisher { get; init; }
    public string? ExecutablePath { get; init; }
    public string[]? X509S { get; init; }
    public bool Is64Bit { get; init; }
    /// <summary>
    /// When serialized to JSON, this property is left out while it is null rather than written as
    /// null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public bool? IsSystemComponent { get; init; }
    public bool IsUwp { get; init; }
    public string? SignatureKind { get; init; }
}
