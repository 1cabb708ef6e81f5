// Hand-written in the shape the CsWin32 generator gives (the generator is not served here).

namespace Windows.Win32.Foundation;

internal readonly struct HANDLE
{
    internal readonly nint Value;

    internal HANDLE(nint value) => this.Value = value;

    internal static HANDLE Null => default;

    internal bool IsNull => Value == default;

    public static implicit operator nint(HANDLE value) => value.Value;

    public static explicit operator HANDLE(nint value) => new HANDLE(value);
}
