// Hand-written in the shape the CsWin32 generator gives (the generator is not served here):
// the fixed-length inline buffers of the structures in this folder.

using global::System.Diagnostics.CodeAnalysis;
using global::System.Runtime.CompilerServices;

namespace Windows.Win32;

internal unsafe struct __char_32
{
    internal fixed char Value[32];

    public override string ToString()
    {
        fixed (char* p = Value)
        {
            return BufferText.ToString(p, 32);
        }
    }
}

internal unsafe struct __char_128
{
    internal fixed char Value[128];

    public override string ToString()
    {
        fixed (char* p = Value)
        {
            return BufferText.ToString(p, 128);
        }
    }
}

internal unsafe struct __char_256
{
    internal fixed char Value[256];

    public override string ToString()
    {
        fixed (char* p = Value)
        {
            return BufferText.ToString(p, 256);
        }
    }
}

internal unsafe struct __byte_6
{
    internal fixed byte Value[6];
}

internal unsafe struct __byte_32
{
    internal fixed byte Value[32];
}

internal unsafe struct __ushort_126
{
    internal fixed ushort Value[126];
}

/// <summary>
/// A trailing array whose length the native code gives in a count field beside it.
/// </summary>
internal struct VariableLengthInlineArray<T>
    where T : unmanaged
{
    internal T e0;

    internal ref T this[int index]
    {
        [UnscopedRef]
        get => ref Unsafe.Add(ref this.e0, index);
    }
}

internal static class BufferText
{
    /// <summary>
    /// The text up to the first NUL, or the whole buffer when it holds none.
    /// </summary>
    internal static unsafe string ToString(char* buffer, int length)
    {
        var text = new global::System.ReadOnlySpan<char>(buffer, length);
        int end = text.IndexOf('\0');
        return new string(end < 0 ? text : text[..end]);
    }
}
