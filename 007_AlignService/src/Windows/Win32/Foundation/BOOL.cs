namespace Windows.Win32.Foundation
{
    /// <summary>The Win32 BOOL: a 4-byte integer, non-zero for true.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal readonly struct BOOL
    {
        internal readonly int Value;

        internal BOOL(int value) => this.Value = value;

        internal BOOL(bool value) => this.Value = value ? 1 : 0;

        public static implicit operator bool(BOOL value) => value.Value != 0;

        public static implicit operator BOOL(bool value) => new BOOL(value);

        public static explicit operator BOOL(int value) => new BOOL(value);

        public override string ToString() => $"0x{this.Value:x}";
    }
}
