namespace Windows.Win32.System.RemoteDesktop
{

    /// <summary>
	/// <para>Contains values that indicate the connection state of a Remote Desktop Services session.</para>
	/// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal enum WTS_CONNECTSTATE_CLASS : int
    {
        /// <summary>
        /// <para>A user is logged on to the WinStation. This state occurs when a user is signed in and actively connected to the device.</para>
        /// </summary>
        WTSActive,

        /// <summary>
        /// <para>The WinStation is connected to the client.</para>
        /// </summary>
        WTSConnected,

        /// <summary>
        /// <para>The WinStation is in the process of connecting to the client.</para>
        /// </summary>
        WTSConnectQuery,

        /// <summary>
        /// <para>The WinStation is shadowing another WinStation.</para>
        /// </summary>
        WTSShadow,

        /// <summary>
        /// <para>The WinStation is active but the client is disconnected. This state occurs when a user is signed in but not actively connected to the device, such as when the user has chosen to exit to the lock screen.</para>
        /// </summary>
        WTSDisconnected,

        /// <summary>
        /// <para>The WinStation is waiting for a client to connect.</para>
        /// </summary>
        WTSIdle,

        /// <summary>
        /// <para>The WinStation is listening for a connection. A listener session waits for requests for new client connections. No user is logged on a listener session. A listener session cannot be reset, shadowed, or changed to a regular client session.</para>
        /// </summary>
        WTSListen,

        /// <summary>
        /// <para>The WinStation is being reset.</para>
        /// </summary>
        WTSReset,

        /// <summary>
        /// <para>The WinStation is down due to an error.</para>
        /// </summary>
        WTSDown,

        /// <summary>
        /// <para>The WinStation is initializing.</para>
        /// </summary>
        WTSInit,
    }
}
