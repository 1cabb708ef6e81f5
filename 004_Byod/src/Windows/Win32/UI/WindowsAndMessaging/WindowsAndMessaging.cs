// Hand-written in the style of the CsWin32 output (the generator is not served here): the window
// style, index and position flags the Byod code uses.
using global::System;

namespace Windows.Win32.UI.WindowsAndMessaging
{
    [Flags]
    internal enum WINDOW_STYLE : uint
    {
        WS_OVERLAPPED = 0x00000000,
        WS_MAXIMIZEBOX = 0x00010000,
        WS_MINIMIZEBOX = 0x00020000,
        WS_THICKFRAME = 0x00040000,
        WS_SYSMENU = 0x00080000,
        WS_CAPTION = 0x00C00000,
        WS_MAXIMIZE = 0x01000000,
        WS_DISABLED = 0x08000000,
        WS_VISIBLE = 0x10000000,
        WS_MINIMIZE = 0x20000000,
        WS_CHILD = 0x40000000,
        WS_POPUP = 0x80000000,
    }

    [Flags]
    internal enum WINDOW_EX_STYLE : uint
    {
        WS_EX_TOPMOST = 0x00000008,
        WS_EX_TRANSPARENT = 0x00000020,
        WS_EX_TOOLWINDOW = 0x00000080,
        WS_EX_APPWINDOW = 0x00040000,
        WS_EX_LAYERED = 0x00080000,
        WS_EX_NOACTIVATE = 0x08000000,
    }

    internal enum WINDOW_LONG_PTR_INDEX
    {
        GWL_EXSTYLE = -20,
        GWL_STYLE = -16,
    }

    [Flags]
    internal enum SET_WINDOW_POS_FLAGS : uint
    {
        SWP_NOSIZE = 0x0001,
        SWP_NOMOVE = 0x0002,
        SWP_NOZORDER = 0x0004,
        SWP_NOACTIVATE = 0x0010,
        SWP_SHOWWINDOW = 0x0040,
    }
}
