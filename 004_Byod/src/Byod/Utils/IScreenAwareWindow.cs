namespace Byod.Utils;

/// <summary>
/// A window that WindowService places on one screen and tells which screen that is.
/// </summary>
public interface IScreenAwareWindow
{
    void SetScreenInfo(ExtendedScreenInfo screenInfo);
}
