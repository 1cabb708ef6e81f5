// Hand-written in the shape the CsWin32 generator gives (the generator is not served here).

namespace Windows.Win32.Foundation;

internal readonly struct LPARAM
{
    internal readonly nint Value;

    internal LPARAM(nint value) => this.Value = value;

    public static implicit operator nint(LPARAM value) => value.Value;

    public static implicit operator LPARAM(nint value) => new LPARAM(value);
}
