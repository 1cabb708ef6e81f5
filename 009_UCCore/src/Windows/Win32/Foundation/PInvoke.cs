using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using global::Windows.Win32.Foundation;

using Guid = global::System.Guid;
namespace Windows.Win32.Foundation;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
[StructLayout(LayoutKind.Sequential)]
[global::System.Diagnostics.DebuggerDisplay("{Value}")]
internal readonly struct BOOL : IEquatable<BOOL>
{
    internal readonly int Value;
    internal BOOL(int value)
    {
        this.Value = value;
    }

    public static implicit operator int(BOOL value) => value.Value;
    /// <inheritdoc cref="I4"/>
    public static explicit operator BOOL(int value) => new(value);

    public static bool operator ==(BOOL left, BOOL right) => left.Value == right.Value;
    public static bool operator !=(BOOL left, BOOL right) => !(left == right);
    public bool Equals(BOOL other) => Value == other.Value;
    public override bool Equals(object? obj) => obj is BOOL o && Equals(o);
    public override int GetHashCode() => Value.GetHashCode();
    public override string ToString() => $"0x{Value:x}";

    internal BOOL(bool value)
    {
        this.Value = value ? 1 : 0;
    }

    public static implicit operator bool(BOOL value) => value.Value != 0;
    public static implicit operator BOOL(bool value) => new(value);
}

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
[StructLayout(LayoutKind.Sequential)]
[global::System.Diagnostics.DebuggerDisplay("{Value}")]
internal readonly unsafe struct HANDLE : IEquatable<HANDLE>
{
    internal readonly void* Value;
    internal HANDLE(void* value)
    {
        this.Value = value;
    }

    internal HANDLE(nint value) : this((void*)value)
    {
    }

    internal static HANDLE Null => default;

    internal readonly bool IsNull => (nuint)Value == 0u;

    public static implicit operator void*(HANDLE value) => value.Value;
    /// <inheritdoc cref="P:void*"/>
    public static explicit operator HANDLE(void* value) => new(value);

    public static bool operator ==(HANDLE left, HANDLE right) => left.Value == right.Value;
    public static bool operator !=(HANDLE left, HANDLE right) => !(left == right);
    public bool Equals(HANDLE other) => Value == other.Value;
    public override bool Equals(object? obj) => obj is HANDLE o && Equals(o);
    public override int GetHashCode() => unchecked((int)Value);
    public override string ToString() => $"0x{(nuint)Value:x}";
    /// <inheritdoc cref="nint"/>
    public static implicit operator nint(HANDLE value) => new IntPtr(value.Value);
    /// <inheritdoc cref="void*"/>
    public static explicit operator HANDLE(nint value) => new HANDLE(value.ToPointer());
    /// <inheritdoc cref="void*"/>
    public static explicit operator HANDLE(nuint value) => new HANDLE(value.ToPointer());
}

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
[StructLayout(LayoutKind.Sequential)]
[global::System.Diagnostics.DebuggerDisplay("{DebuggerDisplay,nq}")]
internal readonly unsafe struct PWSTR : IEquatable<PWSTR>
{
    internal readonly char* Value;
    internal PWSTR(char* value)
    {
        this.Value = value;
    }

    internal PWSTR(nint value) : this((char*)value)
    {
    }

    public static implicit operator char*(PWSTR value) => value.Value;
    public static implicit operator PWSTR(char* value) => new(value);
    public static bool operator ==(PWSTR left, PWSTR right) => left.Value == right.Value;
    public static bool operator !=(PWSTR left, PWSTR right) => !(left == right);
    public bool Equals(PWSTR other) => Value == other.Value;
    public override bool Equals(object? obj) => obj is PWSTR o && Equals(o);
    public override int GetHashCode() => unchecked((int)Value);
    public override string? ToString() => new PCWSTR(Value).ToString();
    public static implicit operator PCWSTR(PWSTR value) => new PCWSTR(value.Value);
    internal int Length => new PCWSTR(Value).Length;

    internal Span<char> AsSpan()
    {
        if (Value == null)
            return default(Span<char>);

        return new Span<char>(Value, Length);
    }

    private string DebuggerDisplay => ToString() ?? string.Empty;
}

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
[StructLayout(LayoutKind.Sequential)]
[global::System.Diagnostics.DebuggerDisplay("{DebuggerDisplay}")]
internal readonly unsafe struct PCWSTR : IEquatable<PCWSTR>
{
    internal readonly char* Value;
    internal PCWSTR(char* value)
    {
        this.Value = value;
    }

    public static explicit operator char*(PCWSTR value) => value.Value;
    public static implicit operator PCWSTR(char* value) => new(value);
    public bool Equals(PCWSTR other) => Value == other.Value;
    public override bool Equals(object? obj) => obj is PCWSTR o && Equals(o);
    public override int GetHashCode() => unchecked((int)Value);

    internal int Length
    {
        get
        {
            if (Value == null)
                return 0;

            for (char* ptr = Value; ; ptr++)
                if (*ptr == '\0')
                    return checked((int)(ptr - Value));
        }
    }

    public override string? ToString() => Value == null ? null : new string(Value);

    internal ReadOnlySpan<char> AsSpan()
    {
        if (Value == null)
            return default(ReadOnlySpan<char>);

        return new ReadOnlySpan<char>(Value, Length);
    }

    private string DebuggerDisplay => ToString() ?? string.Empty;
}

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
[StructLayout(LayoutKind.Sequential)]
[global::System.Diagnostics.DebuggerDisplay("{DebuggerDisplay}")]
internal readonly unsafe struct PCZZWSTR : IEquatable<PCZZWSTR>
{
    internal readonly char* Value;
    internal PCZZWSTR(char* value)
    {
        this.Value = value;
    }

    public static explicit operator char*(PCZZWSTR value) => value.Value;
    public static implicit operator PCZZWSTR(char* value) => new(value);
    public bool Equals(PCZZWSTR other) => Value == other.Value;
    public override bool Equals(object? obj) => obj is PCZZWSTR o && Equals(o);
    public override int GetHashCode() => unchecked((int)Value);

    internal int Length
    {
        get
        {
            PCWSTR value = new(Value);
            while (true)
            {
                int num;
                if ((num = value.Length) > 0)
                {
                    value = new PCWSTR(value.Value + num + 1);
                    continue;
                }

                return checked((int)(value.Value - Value));
            }
        }
    }

    public override string? ToString() => Value == null ? null : new string(Value, 0, Length);

    internal ReadOnlySpan<char> AsSpan()
    {
        if (Value == null)
            return default(ReadOnlySpan<char>);

        return new ReadOnlySpan<char>(Value, Length);
    }

    private string DebuggerDisplay => ToString() ?? string.Empty;
}

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
[StructLayout(LayoutKind.Sequential)]
[global::System.Diagnostics.DebuggerDisplay("{DebuggerDisplay}")]
internal readonly unsafe struct PZZWSTR : IEquatable<PZZWSTR>
{
    internal readonly char* Value;
    internal PZZWSTR(char* value)
    {
        this.Value = value;
    }

    public static explicit operator char*(PZZWSTR value) => value.Value;
    public static implicit operator PZZWSTR(char* value) => new(value);
    public static implicit operator PCZZWSTR(PZZWSTR value) => new PCZZWSTR(value.Value);
    public bool Equals(PZZWSTR other) => Value == other.Value;
    public override bool Equals(object? obj) => obj is PZZWSTR o && Equals(o);
    public override int GetHashCode() => unchecked((int)Value);
    internal int Length => new PCZZWSTR(Value).Length;
    public override string? ToString() => new PCZZWSTR(Value).ToString();

    internal Span<char> AsSpan()
    {
        if (Value == null)
            return default(Span<char>);

        return new Span<char>(Value, Length);
    }

    private string DebuggerDisplay => ToString() ?? string.Empty;
}
