using System.Text.Json;
using UC.Model;

namespace ELNEBEXUnifyUpdateTool.Dto;

/// <summary>
/// One item of the custom_config file (a JSON array of these), or a service's own settings.
/// </summary>
public class CustomConfig
{
    public enum UpdateType
    {
        App,
        Firmware
    }

    public UpdateType Type { get; set; }

    public string AppKey { get; set; } = string.Empty;

    public string OtaKey { get; set; } = string.Empty;

    public string Version { get; set; } = string.Empty;

    /// <summary>
    /// Installer arguments; they replace the built-in silent switches.
    /// </summary>
    public string Args { get; set; } = string.Empty;

    /// <summary>
    /// A local firmware file: no OTA check and no download.
    /// </summary>
    public string FilePath { get; set; } = string.Empty;

    /// <summary>
    /// Version of the local firmware file, compared with the device's.
    /// </summary>
    public string TargetFirmwareVersion { get; set; } = string.Empty;

    public bool Force { get; set; }

    /// <summary>
    /// Unknown selects every firmware component of the device.
    /// </summary>
    public UcFirmwareType FirmwareType { get; set; }

    /// <summary>
    /// Unknown matches any device.
    /// </summary>
    public UcDeviceModel DeviceModel { get; set; }

    public string Pid { get; set; } = string.Empty;

    public string Vid { get; set; } = string.Empty;

    /// <summary>
    /// Null when the text is not a JSON object of this shape.
    /// </summary>
    public static CustomConfig? FromJson(string json)
    {
        try
        {
            return JsonSerializer.Deserialize<CustomConfig>(json, JsonDefaults.Options);
        }
        catch (JsonException ex)
        {
            Logger.Logger.Error($"Invalid custom config: {ex.Message}");
            return null;
        }
    }

    /// <summary>
    /// An app item needs the keys the OTA check and the installed-app lookup use; a local firmware
    /// file needs a target version to compare, unless it is forced.
    /// </summary>
    public bool IsValid()
    {
        if (Type == UpdateType.App)
        {
            return !string.IsNullOrWhiteSpace(AppKey) && !string.IsNullOrWhiteSpace(OtaKey);
        }

        return string.IsNullOrWhiteSpace(FilePath) || Force || !string.IsNullOrWhiteSpace(TargetFirmwareVersion);
    }

    public override string ToString()
    {
        return JsonSerializer.Serialize(this, JsonDefaults.Options);
    }
}
