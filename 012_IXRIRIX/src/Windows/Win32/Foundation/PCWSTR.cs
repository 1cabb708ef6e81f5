// Hand-written in the shape the CsWin32 generator gives (the generator is not served here).

namespace Windows.Win32.Foundation;

internal unsafe readonly struct PCWSTR
{
    internal readonly char* Value;

    internal PCWSTR(char* value) => this.Value = value;

    public static explicit operator PCWSTR(char* value) => new PCWSTR(value);

    public static implicit operator char*(PCWSTR value) => value.Value;

    public override string? ToString() => Value is null ? null : new string(Value);
}
