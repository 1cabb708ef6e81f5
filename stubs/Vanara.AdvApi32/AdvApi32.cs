// Stand-in for the Vanara.PInvoke.Security (AdvApi32) package (not served by NuGet): the
// advapi32.dll declarations the parts call, in Vanara's names. Windows-only at run time.
using System.Runtime.InteropServices;

namespace Vanara.PInvoke;

public static partial class AdvApi32
{
    [DllImport("advapi32.dll")]
    public static extern Win32Error RegNotifyChangeKeyValue(HKEY hKey, [MarshalAs(UnmanagedType.Bool)] bool bWatchSubtree,
        RegNotifyChangeFilter dwNotifyFilter, Kernel32.SafeEventHandle hEvent, [MarshalAs(UnmanagedType.Bool)] bool fAsynchronous);

    [Flags]
    public enum RegNotifyChangeFilter
    {
        REG_NOTIFY_CHANGE_NAME = 0x1,
        REG_NOTIFY_CHANGE_ATTRIBUTES = 0x2,
        REG_NOTIFY_CHANGE_LAST_SET = 0x4,
        REG_NOTIFY_CHANGE_SECURITY = 0x8
    }
}
