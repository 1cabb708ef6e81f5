// Hand-written in the shape the CsWin32 generator gives (the generator is not served here).

namespace Windows.Win32.Foundation;

internal readonly struct HRESULT
{
    internal readonly int Value;

    internal HRESULT(int value) => this.Value = value;

    internal bool Succeeded => Value >= 0;

    internal bool Failed => Value < 0;

    public static implicit operator int(HRESULT value) => value.Value;

    public static explicit operator HRESULT(int value) => new HRESULT(value);

    public override string ToString() => $"0x{Value:X8}";
}
