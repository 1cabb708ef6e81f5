using System.Text.Json;

namespace ELNEBEXUnifyUpdateTool.Dto;

/// <summary>
/// The OTA server's answer to an update check.
/// </summary>
public class UpdateInfo
{
    public bool HasUpdate { get; set; }

    public string VersionCode { get; set; } = string.Empty;

    public string DownloadUrl { get; set; } = string.Empty;

    public string FileMd5 { get; set; } = string.Empty;

    public string UpdateDesc { get; set; } = string.Empty;

    /// <summary>
    /// Null when the text is not a JSON object.
    /// </summary>
    public static UpdateInfo? FromJson(string json)
    {
        try
        {
            return JsonSerializer.Deserialize<UpdateInfo>(json, JsonDefaults.Options);
        }
        catch (JsonException ex)
        {
            Logger.Logger.Error($"Invalid update info: {ex.Message}");
            return null;
        }
    }

    public override string ToString()
    {
        return $"HasUpdate={HasUpdate}, VersionCode={VersionCode}, DownloadUrl={DownloadUrl}, FileMd5={FileMd5}, UpdateDesc={UpdateDesc}";
    }
}
