// Hand-written in the shape the CsWin32 generator gives (the generator is not served here).

namespace Windows.Win32.Graphics.Gdi;

internal readonly struct HDC
{
    internal readonly nint Value;

    internal HDC(nint value) => this.Value = value;

    internal static HDC Null => default;

    public static implicit operator nint(HDC value) => value.Value;

    public static explicit operator HDC(nint value) => new HDC(value);
}
