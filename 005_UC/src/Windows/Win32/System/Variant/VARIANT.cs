// Hand-written in the shape the CsWin32 generator gives VARIANT (the generator is not served here):
// the layout of the native type, with only the union members that UC.Electron reads.
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using Windows.Win32.Foundation;

namespace Windows.Win32.System.Variant;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal partial struct VARIANT
{
    internal _Anonymous_e__Union Anonymous;

    /// <summary>The outer union: the tagged value, or a DECIMAL that spans the whole 16 bytes.</summary>
    [StructLayout(LayoutKind.Explicit)]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal partial struct _Anonymous_e__Union
    {
        [FieldOffset(0)]
        internal _Anonymous_e__Struct Anonymous;

        [FieldOffset(0)]
        internal decimal decVal;

        [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
        internal partial struct _Anonymous_e__Struct
        {
            internal VARENUM vt;
            internal ushort wReserved1;
            internal ushort wReserved2;
            internal ushort wReserved3;
            internal _Anonymous_e__Union Anonymous;

            /// <summary>The value, read as the member that vt names.</summary>
            [StructLayout(LayoutKind.Explicit)]
            [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
            internal unsafe partial struct _Anonymous_e__Union
            {
                [FieldOffset(0)]
                internal long llVal;

                [FieldOffset(0)]
                internal int lVal;

                [FieldOffset(0)]
                internal BSTR bstrVal;

                [FieldOffset(0)]
                internal void* byref;

                /// <summary>VT_RECORD: the widest member (two pointers), which sets the union's size.</summary>
                [FieldOffset(0)]
                internal _Anonymous_e__Struct Anonymous;

                [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
                internal partial struct _Anonymous_e__Struct
                {
                    internal void* pvRecord;
                    internal void* pRecInfo;
                }
            }
        }
    }
}

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal enum VARENUM : ushort
{
    VT_EMPTY = 0,
    VT_BSTR = 8,
}
