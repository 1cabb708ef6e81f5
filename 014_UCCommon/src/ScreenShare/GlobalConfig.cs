using System.Text.Json;
using UC.Common.Logging;

namespace UC.Common.ScreenShare;

/// <summary>
/// The settings shared by the room's apps and Align.Service: a JSON object of string values in a
/// file under ProgramData.
/// </summary>
public static class GlobalConfig
{
    public enum GlobalConfigKeys
    {
        Camera,
    }

    public static readonly IDictionary<GlobalConfigKeys, string> GlobalConfigKeysMap = new Dictionary<GlobalConfigKeys, string>
    {
        [GlobalConfigKeys.Camera] = "ByomSelectedCamera",
    };

    internal static string ConfigFilePath { get; set; } = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SOLLEVO", "AlignSetting", "GlobalConfig.json");

    private static readonly object s_lock = new();

    /// <summary>The stored value, or null when the key (or the file) is missing or unreadable.</summary>
    public static string? ReadGlobalConfig(string key)
    {
        lock (s_lock)
        {
            try
            {
                return Load().TryGetValue(key, out var value) ? value : null;
            }
            catch (Exception ex)
            {
                Logger.Error($"ReadGlobalConfig {key} failed: {ex.Message}");
                return null;
            }
        }
    }

    /// <summary>Stores the value; false when the file cannot be written.</summary>
    public static bool WriteGlobalConfig(string key, string value)
    {
        lock (s_lock)
        {
            try
            {
                var config = Load();
                config[key] = value;
                Directory.CreateDirectory(Path.GetDirectoryName(ConfigFilePath)!);
                File.WriteAllText(ConfigFilePath, JsonSerializer.Serialize(config));
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error($"WriteGlobalConfig {key}={value} failed: {ex.Message}");
                return false;
            }
        }
    }

    private static Dictionary<string, string> Load()
        => File.Exists(ConfigFilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(ConfigFilePath)) ?? []
            : [];
}
