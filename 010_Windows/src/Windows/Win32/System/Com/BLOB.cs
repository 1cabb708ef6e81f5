namespace Windows.Win32.System.Com
{
    /// <summary>A counted byte buffer; the widest member of the PROPVARIANT value union.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
    internal unsafe partial struct BLOB
    {
        internal uint cbSize;

        internal byte* pBlobData;
    }
}
