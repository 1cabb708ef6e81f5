// Hand-written in the style of the CsWin32 output (the generator is not served here): only the
// Win32 functions and types UC.Common calls.
using System.Runtime.InteropServices;

namespace Windows.Win32
{
    internal static partial class PInvoke
    {
        internal const uint IOCTL_MOUNTDEV_QUERY_UNIQUE_ID = 0x004D0000;
        internal const uint IOCTL_MOUNTDEV_QUERY_DEVICE_NAME = 0x004D0008;

        /// <summary>CR_SUCCESS of CONFIGRET.</summary>
        internal const uint CR_SUCCESS = 0;
        internal const uint CM_LOCATE_DEVNODE_NORMAL = 0;
        internal const uint CM_DISABLE_PERSIST = 0x00000008;

        [DllImport("KERNEL32.dll", ExactSpelling = true, EntryPoint = "SetComputerNameExW", CharSet = CharSet.Unicode, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern bool SetComputerNameEx(COMPUTER_NAME_FORMAT NameType, string lpBuffer);

        [DllImport("KERNEL32.dll", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern uint WTSGetActiveConsoleSessionId();

        [DllImport("KERNEL32.dll", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe bool DeviceIoControl(SafeHandle hDevice, uint dwIoControlCode, void* lpInBuffer, uint nInBufferSize, void* lpOutBuffer, uint nOutBufferSize, out uint lpBytesReturned, void* lpOverlapped);

        [DllImport("WTSAPI32.dll", ExactSpelling = true, EntryPoint = "WTSQuerySessionInformationW", SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern bool WTSQuerySessionInformation(IntPtr hServer, uint SessionId, WTS_INFO_CLASS WTSInfoClass, out IntPtr ppBuffer, out uint pBytesReturned);

        [DllImport("WTSAPI32.dll", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern void WTSFreeMemory(IntPtr pMemory);

        [DllImport("CFGMGR32.dll", ExactSpelling = true, EntryPoint = "CM_Locate_DevNodeW", CharSet = CharSet.Unicode)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern uint CM_Locate_DevNode(out uint pdnDevInst, string pDeviceID, uint ulFlags);

        [DllImport("CFGMGR32.dll", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern uint CM_Enable_DevNode(uint dnDevInst, uint ulFlags);

        [DllImport("CFGMGR32.dll", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern uint CM_Disable_DevNode(uint dnDevInst, uint ulFlags);
    }

    internal enum COMPUTER_NAME_FORMAT
    {
        ComputerNamePhysicalDnsHostname = 5,
    }

    internal enum WTS_INFO_CLASS
    {
        WTSUserName = 5,
    }
}
