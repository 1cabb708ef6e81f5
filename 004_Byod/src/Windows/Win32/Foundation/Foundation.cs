// Hand-written in the style of the CsWin32 output (the generator is not served here): the
// foundation types the Byod interop and code use.
using global::System;
using global::System.Diagnostics;
using global::System.Runtime.InteropServices;

namespace Windows.Win32.Foundation
{
    [DebuggerDisplay("{Value}")]
    internal readonly partial struct HRESULT : IEquatable<HRESULT>
    {
        internal readonly int Value;

        internal HRESULT(int value) => this.Value = value;

        internal static readonly HRESULT S_OK = new HRESULT(0);

        internal bool Succeeded => this.Value >= 0;

        internal bool Failed => this.Value < 0;

        public static implicit operator int(HRESULT value) => value.Value;

        public static explicit operator HRESULT(int value) => new HRESULT(value);

        public static bool operator ==(HRESULT left, HRESULT right) => left.Value == right.Value;

        public static bool operator !=(HRESULT left, HRESULT right) => !(left == right);

        public bool Equals(HRESULT other) => this.Value == other.Value;

        public override bool Equals(object? obj) => obj is HRESULT other && this.Equals(other);

        public override int GetHashCode() => this.Value.GetHashCode();

        public override string ToString() => string.Format(global::System.Globalization.CultureInfo.InvariantCulture, "0x{0:X8}", this.Value);
    }

    [DebuggerDisplay("{Value}")]
    internal readonly partial struct BOOL : IEquatable<BOOL>
    {
        internal readonly int Value;

        internal BOOL(bool value) => this.Value = value ? 1 : 0;

        internal BOOL(int value) => this.Value = value;

        public static implicit operator bool(BOOL value) => value.Value != 0;

        public static implicit operator BOOL(bool value) => new BOOL(value);

        public static explicit operator BOOL(int value) => new BOOL(value);

        public static bool operator ==(BOOL left, BOOL right) => left.Value == right.Value;

        public static bool operator !=(BOOL left, BOOL right) => !(left == right);

        public bool Equals(BOOL other) => this.Value == other.Value;

        public override bool Equals(object? obj) => obj is BOOL other && this.Equals(other);

        public override int GetHashCode() => this.Value.GetHashCode();
    }

    [DebuggerDisplay("{Value}")]
    internal readonly unsafe partial struct BSTR : IEquatable<BSTR>
    {
        internal readonly char* Value;

        internal BSTR(char* value) => this.Value = value;

        public static implicit operator char*(BSTR value) => value.Value;

        public static explicit operator BSTR(char* value) => new BSTR(value);

        public static implicit operator nint(BSTR value) => (nint)value.Value;

        public static explicit operator BSTR(nint value) => new BSTR((char*)value);

        internal int Length => this.Value is null ? 0 : *(((int*)this.Value) - 1) / sizeof(char);

        public override string? ToString() => this.Value != null ? new string(this.Value, 0, this.Length) : null;

        public bool Equals(BSTR other) => this.Value == other.Value;

        public override bool Equals(object? obj) => obj is BSTR other && this.Equals(other);

        public override int GetHashCode() => unchecked((int)(nint)this.Value);
    }

    [DebuggerDisplay("{Value}")]
    internal readonly unsafe partial struct PWSTR : IEquatable<PWSTR>
    {
        internal readonly char* Value;

        internal PWSTR(char* value) => this.Value = value;

        public static implicit operator char*(PWSTR value) => value.Value;

        public static implicit operator PWSTR(char* value) => new PWSTR(value);

        public override string? ToString() => this.Value is null ? null : new string(this.Value);

        public bool Equals(PWSTR other) => this.Value == other.Value;

        public override bool Equals(object? obj) => obj is PWSTR other && this.Equals(other);

        public override int GetHashCode() => unchecked((int)(nint)this.Value);
    }

    [DebuggerDisplay("{Value}")]
    internal readonly unsafe partial struct HWND : IEquatable<HWND>
    {
        internal readonly void* Value;

        internal HWND(void* value) => this.Value = value;

        internal HWND(IntPtr value) : this(unchecked((void*)value)) { }

        internal static HWND Null => default;

        internal bool IsNull => this.Value == default;

        public static implicit operator IntPtr(HWND value) => new IntPtr(value.Value);

        public static explicit operator HWND(IntPtr value) => new HWND(value);

        public static bool operator ==(HWND left, HWND right) => left.Value == right.Value;

        public static bool operator !=(HWND left, HWND right) => !(left == right);

        public bool Equals(HWND other) => this.Value == other.Value;

        public override bool Equals(object? obj) => obj is HWND other && this.Equals(other);

        public override int GetHashCode() => unchecked((int)(nint)this.Value);
    }

    [DebuggerDisplay("{Value}")]
    internal readonly partial struct LPARAM : IEquatable<LPARAM>
    {
        internal readonly nint Value;

        internal LPARAM(nint value) => this.Value = value;

        public static implicit operator nint(LPARAM value) => value.Value;

        public static implicit operator LPARAM(nint value) => new LPARAM(value);

        public bool Equals(LPARAM other) => this.Value == other.Value;

        public override bool Equals(object? obj) => obj is LPARAM other && this.Equals(other);

        public override int GetHashCode() => this.Value.GetHashCode();
    }

    internal partial struct RECT
    {
        internal int left;
        internal int top;
        internal int right;
        internal int bottom;

        internal readonly int Width => unchecked(this.right - this.left);

        internal readonly int Height => unchecked(this.bottom - this.top);
    }
}

namespace Windows.Win32
{
    /// <summary>Represents a BSTR that is freed with SysFreeString when disposed.</summary>
    internal partial class SysFreeStringSafeHandle : SafeHandle
    {
        private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(0L);

        internal SysFreeStringSafeHandle() : base(INVALID_HANDLE_VALUE, true) { }

        internal SysFreeStringSafeHandle(IntPtr preexistingHandle, bool ownsHandle = true) : base(INVALID_HANDLE_VALUE, ownsHandle)
        {
            this.SetHandle(preexistingHandle);
        }

        public override bool IsInvalid => this.handle == INVALID_HANDLE_VALUE;

        protected override bool ReleaseHandle()
        {
            Marshal.FreeBSTR(this.handle);
            return true;
        }
    }
}
