/*
 * Holds an immutable snapshot of one window's handle, owning process, bounds, enabled and visible
 * state, screen placement and style flags; every property is required, so an instance can only be
 * built with all of them set.
 */
using Windows.Foundation;
using Windows.Graphics;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.Graphics.Gdi;
using Windows.Win32.UI.WindowsAndMessaging;
using UC.Common.Logging;

namespace Byod.Services.TeamsDetection;

internal record WindowInfo
{
    public required HWND Hwnd { get; init; }
    public required uint ProcessId { get; init; }
    public required string ProcessName { get; init; }
    public required Rect WindowRect { get; init; }
    public required bool IsEnabled { get; init; }
    public required bool IsVisible { get; init; }
    public required Rect ScreenRect { get; init; }
    public required bool IsOnPrimaryScreen { get; init; }
    public required WINDOW_STYLE Style { get; init; }
    public required WINDOW_EX_STYLE ExtendedStyle { get; init; }
}
