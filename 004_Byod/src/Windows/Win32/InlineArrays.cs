// Hand-written in the style of the CsWin32 output (the generator is not served here): the fixed
// character buffers of DISPLAY_DEVICEW.
using global::System;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;

namespace Windows.Win32
{
    [InlineArray(32)]
    internal partial struct __char_32
    {
        private char _0;

        /// <summary>The text up to the first null character.</summary>
        public override readonly string ToString()
        {
            ReadOnlySpan<char> span = MemoryMarshal.CreateReadOnlySpan(ref Unsafe.AsRef(in this._0), 32);
            int length = span.IndexOf('\0');
            return new string(length < 0 ? span : span[..length]);
        }
    }

    [InlineArray(128)]
    internal partial struct __char_128
    {
        private char _0;

        /// <summary>The text up to the first null character.</summary>
        public override readonly string ToString()
        {
            ReadOnlySpan<char> span = MemoryMarshal.CreateReadOnlySpan(ref Unsafe.AsRef(in this._0), 128);
            int length = span.IndexOf('\0');
            return new string(length < 0 ? span : span[..length]);
        }
    }
}
