using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using Windows.Win32;

namespace UC.Common;

public static class SafeFileHandleExtensions
{
    /// <summary>
    /// For an opened volume (<c>\\?\E:</c>): the path of the device the volume is mounted from, as
    /// the mount manager keeps it (its unique id, e.g. <c>\\?\USBSTOR#Disk&amp;...#{guid}</c>), and its
    /// NT device name (<c>\Device\HarddiskVolume5</c>).
    /// </summary>
    public static string GetMountedDevicePath(this SafeFileHandle handle, out string deviceName)
    {
        deviceName = QueryName(handle, PInvoke.IOCTL_MOUNTDEV_QUERY_DEVICE_NAME);
        var uniqueId = QueryName(handle, PInvoke.IOCTL_MOUNTDEV_QUERY_UNIQUE_ID);
        // The mount manager names device links in the NT form \??\; Win32 writes them \\?\.
        return uniqueId.StartsWith(@"\??\", StringComparison.Ordinal) ? @"\\?\" + uniqueId[4..] : uniqueId;
    }

    /// <summary>Both queries answer a USHORT byte count followed by that many bytes of UTF-16.</summary>
    private static unsafe string QueryName(SafeFileHandle handle, uint ioControlCode)
    {
        var buffer = new byte[1024];
        fixed (byte* p = buffer)
        {
            if (!PInvoke.DeviceIoControl(handle, ioControlCode, null, 0, p, (uint)buffer.Length, out _, null))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            int length = *(ushort*)p;
            return new string((char*)(p + 2), 0, length / 2);
        }
    }
}
