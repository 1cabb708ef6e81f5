namespace Windows.Win32.System.Variant
{
    /// <summary>The value type tag of a VARIANT or PROPVARIANT (the members this assembly reads).</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
    internal enum VARENUM : ushort
    {
        VT_EMPTY = 0,
        VT_I4 = 3,
        VT_BSTR = 8,
        VT_BOOL = 11,
        VT_UI4 = 19,
        VT_LPWSTR = 31,
        VT_CLSID = 72,
    }
}
