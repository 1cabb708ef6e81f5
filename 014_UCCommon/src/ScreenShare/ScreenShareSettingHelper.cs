using UC.Common.Logging;

namespace UC.Common.ScreenShare;

/// <summary>
/// The camera that the share server (ExceedShareServer, run by the room's Skype account) uses for
/// BYOD, kept as <c>ByomSelectedCamera=name</c> in its setting.ini.
/// </summary>
public static class ScreenShareSettingHelper
{
    private const string SelectedCameraKey = "ByomSelectedCamera";

    internal static string SettingFilePath { get; set; } = @"C:\Users\Skype\AppData\Roaming\ExceedShareServer\setting.ini";

    /// <summary>The selected camera's name, or null when none is set or the file cannot be read.</summary>
    public static string? GetByodSelectedCamera()
    {
        try
        {
            if (!File.Exists(SettingFilePath))
            {
                return null;
            }
            var line = File.ReadLines(SettingFilePath).FirstOrDefault(l => l.TrimStart().StartsWith(SelectedCameraKey + "=", StringComparison.Ordinal));
            return line?[(line.IndexOf('=') + 1)..].Trim();
        }
        catch (Exception ex)
        {
            Logger.Error($"GetByodSelectedCamera failed: {ex.Message}");
            return null;
        }
    }

    /// <summary>Sets the camera's name, keeping the file's other lines; false when the file cannot be written.</summary>
    public static bool SetByodSelectedCamera(string cameraName)
    {
        try
        {
            var lines = File.Exists(SettingFilePath) ? File.ReadAllLines(SettingFilePath).ToList() : [];
            var entry = $"{SelectedCameraKey}={cameraName}";
            var index = lines.FindIndex(l => l.TrimStart().StartsWith(SelectedCameraKey + "=", StringComparison.Ordinal));
            if (index >= 0)
            {
                lines[index] = entry;
            }
            else
            {
                lines.Add(entry);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(SettingFilePath)!);
            File.WriteAllLines(SettingFilePath, lines);
            return true;
        }
        catch (Exception ex)
        {
            Logger.Error($"SetByodSelectedCamera {cameraName} failed: {ex.Message}");
            return false;
        }
    }
}
