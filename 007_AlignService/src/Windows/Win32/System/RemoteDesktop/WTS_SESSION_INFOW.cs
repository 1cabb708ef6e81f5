using System.Runtime.InteropServices;
using Windows.Win32.Foundation;

namespace Windows.Win32.System.RemoteDesktop
{
    /// <summary>
	/// <para>Contains information about a client session on a Remote Desktop Session Host (RD Session Host) server. </para>
	/// <para>The <c>WTSEnumerateSessions</c> function returns an array of structures of this type.</para>
	/// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal struct WTS_SESSION_INFOW
    {
        /// <summary>
		/// <para>Type: <c>DWORD</c> Session identifier of the session.</para>
		/// </summary>
        internal uint SessionId;

        /// <summary>
        /// <para>Type: <c>LPTSTR</c></para>
        /// <para>Pointer to a null-terminated string containing the Remote Desktop Services WinStation name of the session.</para>
        /// </summary>
        internal PWSTR pWinStationName;

        /// <summary>
        /// <para>Type: <c>WTS_CONNECTSTATE_CLASS</c></para>
        /// <para>Current WinStation connection state of the session. Session information is also provided after a connection with the server has been closed.</para>
        /// </summary>
		internal WTS_CONNECTSTATE_CLASS State;
	}
}
