// Hand-written in the shape the CsWin32 generator gives (the generator is not served here).

namespace Windows.Win32.Foundation;

internal readonly struct BOOLEAN
{
    internal readonly byte Value;

    internal BOOLEAN(byte value) => this.Value = value;

    public static implicit operator bool(BOOLEAN value) => value.Value != 0;

    public static implicit operator BOOLEAN(bool value) => new BOOLEAN(value ? (byte)1 : (byte)0);
}
