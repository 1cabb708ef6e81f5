using System.Text.Json.Serialization;

namespace UC.Core.InfoCollection.Models;

/// <summary>
/// mall.json configuration model
/// </summary>
public class ConfigRoot
{
    /// <summary>
    /// MALL Host Configuration
    /// </summary>
    [JsonPropertyName("MALL_Host")]
    public string? MallHost { get; set; }

    /// <summary>
    /// Client Configuration
    /// </summary>
    [JsonPropertyName("Client")]
    public ClientConfig? Client { get; set; }
}

/// <summary>
/// Client configuration
/// </summary>
public class ClientConfig
{
    /// <summary>
    /// File Copy Process Configuration List
    /// </summary>
    [JsonPropertyName("FileCopyProcessesList")]
    public List<FileCopyProcessConfig>? FileCopyProcessesList { get; set; }
}

/// <summary>
/// File copy process configuration
/// </summary>
public class FileCopyProcessConfig
{
    /// <summary>
    /// Source path
    /// </summary>
    [JsonPropertyName("From")]
    public string? From { get; set; }

    /// <summary>
    /// Goal
    /// </summary>
    [JsonPropertyName("To")]
    public string? To { get; set; }
}
