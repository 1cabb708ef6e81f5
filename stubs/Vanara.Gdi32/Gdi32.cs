// Stand-in for the Vanara.PInvoke.Gdi32 package (not served by NuGet): the gdi32.dll
// declarations the parts call, in Vanara's names. Windows-only at run time.
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace Vanara.PInvoke;

public static partial class Gdi32
{
    [DllImport("gdi32.dll", CharSet = CharSet.Unicode, EntryPoint = "CreateDCW", SetLastError = true)]
    public static extern SafeHDC CreateDC(string? pwszDriver, string? pwszDevice, string? pszPort, IntPtr pdm);

    [DllImport("gdi32.dll")]
    public static extern int GetDeviceCaps(SafeHDC hdc, DeviceCap index);

    [DllImport("gdi32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool DeleteDC(IntPtr hdc);

    public enum DeviceCap
    {
        HORZSIZE = 4,
        VERTSIZE = 6
    }

    /// <summary>
    /// A device context from CreateDC, deleted on dispose.
    /// </summary>
    public class SafeHDC : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeHDC() : base(true)
        {
        }

        protected override bool ReleaseHandle() => DeleteDC(handle);
    }
}
