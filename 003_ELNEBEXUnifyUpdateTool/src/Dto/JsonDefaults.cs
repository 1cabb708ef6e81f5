using System.Text.Json;
using System.Text.Json.Serialization;

namespace ELNEBEXUnifyUpdateTool.Dto;

/// <summary>
/// The one JSON policy of the tool: camelCase names on output, any case on input, enums by name
/// (numbers are still read).
/// </summary>
internal static class JsonDefaults
{
    public static readonly JsonSerializerOptions Options = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        PropertyNameCaseInsensitive = true,
        Converters = { new JsonStringEnumConverter() }
    };
}
