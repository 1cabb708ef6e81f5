using Windows.Win32.Foundation;
using Windows.Win32.System.RemoteDesktop;

namespace Windows.Win32
{
    /// <summary>
    /// The WTSAPI32 functions Align.Service calls (the declarations CsWin32 would generate).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal static unsafe partial class PInvoke
    {
        /// <summary>Retrieves a list of sessions on a Remote Desktop Session Host server; free the list with <see cref="WTSFreeMemory"/>.</summary>
        [global::System.Runtime.InteropServices.DllImport("WTSAPI32.dll", EntryPoint = "WTSEnumerateSessionsW", ExactSpelling = true, SetLastError = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern BOOL WTSEnumerateSessions(HANDLE hServer, uint Reserved, uint Version, out WTS_SESSION_INFOW* ppSessionInfo, out uint pCount);

        /// <summary>Frees memory allocated by a Remote Desktop Services function.</summary>
        [global::System.Runtime.InteropServices.DllImport("WTSAPI32.dll", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern void WTSFreeMemory(void* pMemory);

        /// <summary>Obtains the primary access token of the user logged on to the session; the caller closes it.</summary>
        [global::System.Runtime.InteropServices.DllImport("WTSAPI32.dll", ExactSpelling = true, SetLastError = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPaths(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern BOOL WTSQueryUserToken(uint SessionId, out HANDLE phToken);
    }
}
