// Stand-in for the Vanara.PInvoke.User32 package (not served by NuGet): the user32.dll
// declarations the parts call, in Vanara's names. Windows-only at run time.
using System.Runtime.InteropServices;

namespace Vanara.PInvoke;

public static partial class User32
{
    [DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "EnumDisplayDevicesW", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool EnumDisplayDevices(string? lpDevice, uint iDevNum, ref DISPLAY_DEVICE lpDisplayDevice, uint dwFlags);

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct DISPLAY_DEVICE
    {
        public uint cb;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string DeviceName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string DeviceString;

        public DISPLAY_DEVICE_FLAGS StateFlags;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string DeviceID;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string DeviceKey;
    }

    [Flags]
    public enum DISPLAY_DEVICE_FLAGS : uint
    {
        DISPLAY_DEVICE_ACTIVE = 0x00000001,
        DISPLAY_DEVICE_MIRRORING_DRIVER = 0x00000008
    }
}
