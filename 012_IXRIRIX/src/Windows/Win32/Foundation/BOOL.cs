// Hand-written in the shape the CsWin32 generator gives (the generator is not served here).

namespace Windows.Win32.Foundation;

internal readonly struct BOOL
{
    private readonly int value;

    internal BOOL(bool value) => this.value = value ? 1 : 0;

    internal BOOL(int value) => this.value = value;

    internal int Value => this.value;

    public static implicit operator bool(BOOL value) => value.value != 0;

    public static implicit operator BOOL(bool value) => new BOOL(value);

    public static explicit operator BOOL(int value) => new BOOL(value);
}
