namespace Windows.Win32.Foundation
{
    /// <summary>A Win32 handle.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal readonly unsafe struct HANDLE
    {
        internal readonly void* Value;

        internal HANDLE(void* value) => this.Value = value;

        internal static HANDLE Null => default;

        internal bool IsNull => this.Value == null;

        /// <summary>The local RD Session Host server (WTS_CURRENT_SERVER_HANDLE).</summary>
        internal static readonly HANDLE WTS_CURRENT_SERVER_HANDLE = new HANDLE(null);

        public static implicit operator void*(HANDLE value) => value.Value;

        public static explicit operator HANDLE(void* value) => new HANDLE(value);

        public override string ToString() => $"0x{(nuint)this.Value:x}";
    }
}
