namespace Windows.Win32.System.Com
{
    /// <summary>Where a COM object may run (the members this assembly uses).</summary>
    [global::System.Flags]
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
    internal enum CLSCTX : uint
    {
        CLSCTX_INPROC_SERVER = 0x00000001,
        CLSCTX_INPROC_HANDLER = 0x00000002,
        CLSCTX_LOCAL_SERVER = 0x00000004,
        CLSCTX_REMOTE_SERVER = 0x00000010,
        CLSCTX_ALL = 0x00000017,
    }
}
