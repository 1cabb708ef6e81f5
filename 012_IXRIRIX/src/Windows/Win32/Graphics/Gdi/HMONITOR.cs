// Hand-written in the shape the CsWin32 generator gives (the generator is not served here).

namespace Windows.Win32.Graphics.Gdi;

internal readonly struct HMONITOR
{
    internal readonly nint Value;

    internal HMONITOR(nint value) => this.Value = value;

    public static implicit operator nint(HMONITOR value) => value.Value;

    public static explicit operator HMONITOR(nint value) => new HMONITOR(value);
}
