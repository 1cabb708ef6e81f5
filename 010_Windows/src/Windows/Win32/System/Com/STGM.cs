namespace Windows.Win32.System.Com
{
    /// <summary>Storage access modes (the members this assembly uses).</summary>
    [global::System.Flags]
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
    internal enum STGM : uint
    {
        STGM_DIRECT = 0x00000000,
        STGM_READ = 0x00000000,
    }
}
