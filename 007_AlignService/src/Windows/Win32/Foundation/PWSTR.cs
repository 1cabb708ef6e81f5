namespace Windows.Win32.Foundation
{
    /// <summary>A pointer to a null-terminated string of 16-bit Unicode characters.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal readonly unsafe struct PWSTR
    {
        internal readonly char* Value;

        internal PWSTR(char* value) => this.Value = value;

        public static implicit operator char*(PWSTR value) => value.Value;

        public static implicit operator PWSTR(char* value) => new PWSTR(value);

        public override string? ToString() => this.Value is not null ? new string(this.Value) : null;
    }
}
