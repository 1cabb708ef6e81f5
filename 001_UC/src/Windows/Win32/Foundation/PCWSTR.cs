using System.CodeDom.Compiler;

namespace Windows.Win32.Foundation;

[global::System.Diagnostics.DebuggerDisplay("{DebuggerDisplay}")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal readonly unsafe struct PCWSTR : global::System.IEquatable<PCWSTR>
{
    internal readonly char* Value;

    internal PCWSTR(char* value)
    {
        this.Value = value;
    }

    public static explicit operator char*(PCWSTR value) => value.Value;

    public static implicit operator PCWSTR(char* value) => new PCWSTR(value);

    public bool Equals(PCWSTR other) => this.Value == other.Value;

    public override bool Equals(object? obj) => obj is PCWSTR other && this.Equals(other);

    public override int GetHashCode() => unchecked((int)this.Value);

    internal int Length
    {
        get
        {
            char* p = this.Value;

            if (p is null)
            {
                return 0;
            }

            while (*p != '\0')
            {
                p++;
            }

            return checked((int)(p - this.Value));
        }
    }

    public override string? ToString() => this.Value is not null ? new string(this.Value) : null;

    internal global::System.ReadOnlySpan<char> AsSpan()
    {
        return this.Value is not null ? new(this.Value, this.Length) : default;
    }

    private string DebuggerDisplay => this.ToString();
}
