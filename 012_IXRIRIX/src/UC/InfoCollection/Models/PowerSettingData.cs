using System.Text.Json.Serialization;

namespace UC.InfoCollection.Models;

/// <summary>
/// Represents a power setting value
/// </summary>
public record PowerSettingData
{
    /// <summary>
    /// Power setting name
    /// </summary>
    public required string Name { get; init; }
    /// <summary>
    /// Power setting value
    /// </summary>
    public required uint Value { get; init; }
    /// <summary>
    /// Power setting description
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? Description { get; init; }
    /// <summary>
    /// Electric flow policy value
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? EnumValue { get; init; }
}
