using System.Windows.Media;
using System.Windows.Media.Imaging;
using Byod.Utils;
using UC.Model.Sytazo;

namespace Byod.Models;

/// <summary>
/// Represents camera mode information with all necessary properties.
/// </summary>
/// <param name="ModeName">Name of the camera mode.</param>
/// <param name="ModeValue">Actual camera mode value used for switching.</param>
/// <param name="RequiredCapability">Required camera capability to support this mode.</param>
/// <param name="IsManual">Whether this is a manual camera mode.</param>
/// <param name="Image">Image source for the camera mode.</param>
public record CameraModeInfo(
    string ModeName,
    SytazoCameraMode ModeValue,
    SytazoCameraCapabilities RequiredCapability,
    bool IsManual,
    ImageSource? Image = null)
{
    /// <summary>
    /// Helper method to safely get language resources with fallback.
    /// </summary>
    private static string SafeGetLang(string key, string defaultValue)
    {
        // Any exception from the lookup, including an unregistered key or an uninitialised
        // localisation service, falls back to the built-in English text.
        try
        {
            // The keys carry the "Lang." prefix of the generated English dictionary.
            return Cvte.Windows.Localization.Lang.Get(key);
        }
        catch
        {
            return defaultValue;
        }
    }

    /// <summary>
    /// Each mode is built lazily so that localisation is consulted on first access rather than at
    /// type initialisation, before a language may be loaded.
    /// </summary>
    private static readonly Lazy<CameraModeInfo> _manual = new(() => new CameraModeInfo(
        SafeGetLang("Lang.CameraModes.Manual", "Manual"),
        SytazoCameraMode.Manual,
        SytazoCameraCapabilities.ManualPtz,
        true));

    /// <summary>
    /// Pack URIs resolve only for images compiled into the application as resources; a missing file
    /// throws when the Lazy value is first read.
    /// </summary>
    private static readonly Lazy<CameraModeInfo> _autoFraming = new(() => new CameraModeInfo(
        SafeGetLang("Lang.CameraModes.AutoFraming", "Auto Framing"),
        SytazoCameraMode.AutoFraming,
        SytazoCameraCapabilities.AutoFraming,
        false,
        new BitmapImage(new Uri("pack://application:,,,/Assets/Images/img_auto_framing.png"))));

    private static readonly Lazy<CameraModeInfo> _speakerFraming = new(() => new CameraModeInfo(
        SafeGetLang("Lang.CameraModes.SpeakerTracking", "Speaker Tracking"),
        SytazoCameraMode.SpeakerFraming,
        SytazoCameraCapabilities.Speaker,
        false,
        new BitmapImage(new Uri("pack://application:,,,/Assets/Images/img_speaker_tracking.png"))));

    private static readonly Lazy<CameraModeInfo> _smartGalleryIntelligentFocus = new(() => new CameraModeInfo(
        SafeGetLang("Lang.CameraModes.IntelligentFocus", "Intelligent Focus"),
        SytazoCameraMode.SmartGalleryIntelligentFocus,
        SytazoCameraCapabilities.SmartGalleryIntelligentFocus,
        false,
        new BitmapImage(new Uri("pack://application:,,,/Assets/Images/img_intelligent_focus.png"))));

    private static readonly Lazy<CameraModeInfo> _smartGather = new(() => new CameraModeInfo(
        SafeGetLang("Lang.CameraModes.SmartGathering", "Smart Gathering"),
        SytazoCameraMode.SmartGather,
        SytazoCameraCapabilities.SmartGather,
        false,
        new BitmapImage(new Uri("pack://application:,,,/Assets/Images/img_smart_frame.png"))));

    /// <summary>
    /// Discussion and Portrait appear only in the IFP list, so bar devices never offer them.
    /// </summary>
    private static readonly Lazy<CameraModeInfo> _discussion = new(() => new CameraModeInfo(
        SafeGetLang("Lang.CameraModes.MultipleSpeakerTracking", "Multiple Speaker Tracking"),
        SytazoCameraMode.Discussion,
        SytazoCameraCapabilities.Discussion,
        false,
        new BitmapImage(new Uri("pack://application:,,,/Assets/Images/img_discussion_mode.png"))));

    private static readonly Lazy<CameraModeInfo> _portrait = new(() => new CameraModeInfo(
        SafeGetLang("Lang.CameraModes.PresenterTracking", "Presenter Tracking"),
        SytazoCameraMode.Portrait,
        SytazoCameraCapabilities.Portrait,
        false,
        new BitmapImage(new Uri("pack://application:,,,/Assets/Images/img_presenter_tracking.png"))));

    /// <summary>
    /// Gets the manual camera mode.
    /// </summary>
    public static CameraModeInfo Manual => _manual.Value;

    /// <summary>
    /// Gets the auto framing camera mode.
    /// </summary>
    public static CameraModeInfo AutoFraming => _autoFraming.Value;

    /// <summary>
    /// Gets the speaker framing camera mode.
    /// </summary>
    public static CameraModeInfo SpeakerFraming => _speakerFraming.Value;

    /// <summary>
    /// Gets the smart gallery intelligent focus camera mode.
    /// </summary>
    public static CameraModeInfo SmartGalleryIntelligentFocus => _smartGalleryIntelligentFocus.Value;

    /// <summary>
    /// Gets the smart gather camera mode.
    /// </summary>
    public static CameraModeInfo SmartGather => _smartGather.Value;

    /// <summary>
    /// Gets the discussion camera mode.
    /// </summary>
    public static CameraModeInfo Discussion => _discussion.Value;

    /// <summary>
    /// Gets the portrait camera mode.
    /// </summary>
    public static CameraModeInfo Portrait => _portrait.Value;

    /// <summary>
    /// List order is the display order; Manual comes first in both lists.
    /// </summary>
    private static readonly Lazy<IReadOnlyList<CameraModeInfo>> _barModes = new(() => new List<CameraModeInfo>
    {
        Manual,
        AutoFraming,
        SpeakerFraming,
        SmartGalleryIntelligentFocus,
        SmartGather
    }.AsReadOnly());

    /// <summary>
    /// The IFP list is a superset of the bar list, with Discussion and Portrait inserted between
    /// the shared modes.
    /// </summary>
    private static readonly Lazy<IReadOnlyList<CameraModeInfo>> _ifpModes = new(() => new List<CameraModeInfo>
    {
        Manual,
        AutoFraming,
        SpeakerFraming,
        Discussion,
        SmartGalleryIntelligentFocus,
        Portrait,
        SmartGather
    }.AsReadOnly());

    /// <summary>
    /// Gets all available camera modes based on device type.
    /// </summary>
    /// <returns>A read-only list of camera modes appropriate for the current device type.</returns>
    public static IReadOnlyList<CameraModeInfo> GetAvailableModes()
    {
        // The choice is made on every call, but each list is built once and shared, so callers
        // must not rely on getting a fresh copy.
        return SystemHelper.IsIfpDevice ? IfpModes : BarModes;
    }

    /// <summary>
    /// Gets the camera modes available for Bar devices.
    /// </summary>
    public static IReadOnlyList<CameraModeInfo> BarModes => _barModes.Value;

    /// <summary>
    /// Gets the camera modes available for IFP devices.
    /// </summary>
    public static IReadOnlyList<CameraModeInfo> IfpModes => _ifpModes.Value;
}
