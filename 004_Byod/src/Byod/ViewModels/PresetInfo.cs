namespace Byod.ViewModels;

public class PresetInfo
{
    /// <summary>
    /// Title is recomputed on every read, but no change notification is raised when the language
    /// changes.
    /// </summary>
    public int Num { get; set; }

    /// <summary>
    /// Localized title, computed from Num and the current language.
    /// </summary>
    public string Title => string.Format(Cvte.Windows.Localization.Lang.Get("Lang.Preset.Title"), Num);

    public string Pic { get; set; } = string.Empty;
}
