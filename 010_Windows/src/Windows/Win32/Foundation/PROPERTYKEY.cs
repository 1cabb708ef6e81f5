namespace Windows.Win32.Foundation
{
    /// <summary>Names a property: a format GUID and a property id within it.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
    internal partial struct PROPERTYKEY
    {
        internal global::System.Guid fmtid;

        internal uint pid;
    }
}
