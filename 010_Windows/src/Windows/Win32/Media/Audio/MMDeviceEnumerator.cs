namespace Windows.Win32.Media.Audio
{
    /// <summary>The class id of the system's audio endpoint enumerator (used through <c>typeof().GUID</c>).</summary>
    [global::System.Runtime.InteropServices.Guid("BCDE0395-E52F-467C-8E3D-C4579291692E")]
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
    internal partial struct MMDeviceEnumerator
    {
    }
}
