// Hand-written in the style of the CsWin32 output (the generator is not served here): the GDI
// monitor and display-device types the Byod code uses.
using global::System;
using global::System.Diagnostics;
using Windows.Win32.Foundation;

namespace Windows.Win32.Graphics.Gdi
{
    [DebuggerDisplay("{Value}")]
    internal readonly unsafe partial struct HMONITOR : IEquatable<HMONITOR>
    {
        internal readonly void* Value;

        internal HMONITOR(void* value) => this.Value = value;

        internal static HMONITOR Null => default;

        internal bool IsNull => this.Value == default;

        public static bool operator ==(HMONITOR left, HMONITOR right) => left.Value == right.Value;

        public static bool operator !=(HMONITOR left, HMONITOR right) => !(left == right);

        public bool Equals(HMONITOR other) => this.Value == other.Value;

        public override bool Equals(object? obj) => obj is HMONITOR other && this.Equals(other);

        public override int GetHashCode() => unchecked((int)(nint)this.Value);
    }

    internal partial struct MONITORINFO
    {
        internal uint cbSize;
        internal RECT rcMonitor;
        internal RECT rcWork;
        internal uint dwFlags;
    }

    internal enum MONITOR_FROM_FLAGS : uint
    {
        MONITOR_DEFAULTTONULL = 0,
        MONITOR_DEFAULTTOPRIMARY = 1,
        MONITOR_DEFAULTTONEAREST = 2,
    }

    internal partial struct DISPLAY_DEVICEW
    {
        internal uint cb;
        internal __char_32 DeviceName;
        internal __char_128 DeviceString;
        internal DISPLAY_DEVICE_STATE_FLAGS StateFlags;
        internal __char_128 DeviceID;
        internal __char_128 DeviceKey;
    }

    [Flags]
    internal enum DISPLAY_DEVICE_STATE_FLAGS : uint
    {
        DISPLAY_DEVICE_ATTACHED_TO_DESKTOP = 0x00000001,
        DISPLAY_DEVICE_MULTI_DRIVER = 0x00000002,
        DISPLAY_DEVICE_PRIMARY_DEVICE = 0x00000004,
        DISPLAY_DEVICE_MIRRORING_DRIVER = 0x00000008,
        DISPLAY_DEVICE_VGA_COMPATIBLE = 0x00000010,
        DISPLAY_DEVICE_REMOVABLE = 0x00000020,
        DISPLAY_DEVICE_ACTIVE = 0x00000001,
    }
}
