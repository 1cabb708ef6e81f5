// Hand-written in the style of the CsWin32 output (the generator is not served here): VARIANT with
// the members the Byod code reads.
using global::System;
using global::System.Runtime.InteropServices;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;

namespace Windows.Win32.System.Variant
{
    internal partial struct VARIANT
    {
        internal _Anonymous_e__Union Anonymous;

        [StructLayout(LayoutKind.Explicit)]
        internal partial struct _Anonymous_e__Union
        {
            [FieldOffset(0)]
            internal _Anonymous_e__Struct Anonymous;

            [FieldOffset(0)]
            internal decimal decVal;

            internal partial struct _Anonymous_e__Struct
            {
                internal VARENUM vt;
                internal ushort wReserved1;
                internal ushort wReserved2;
                internal ushort wReserved3;
                internal _Anonymous_e__Union Anonymous;

                [StructLayout(LayoutKind.Explicit)]
                internal unsafe partial struct _Anonymous_e__Union
                {
                    [FieldOffset(0)]
                    internal long llVal;

                    [FieldOffset(0)]
                    internal int lVal;

                    [FieldOffset(0)]
                    internal double dblVal;

                    [FieldOffset(0)]
                    internal short boolVal;

                    [FieldOffset(0)]
                    internal BSTR bstrVal;

                    [FieldOffset(0)]
                    internal IUnknown* punkVal;

                    [FieldOffset(0)]
                    internal void* byref;

                    [FieldOffset(0)]
                    internal _Anonymous_e__Struct Anonymous;

                    internal partial struct _Anonymous_e__Struct
                    {
                        internal void* pvRecord;
                        internal void* pRecInfo;
                    }
                }
            }
        }
    }

    internal enum VARENUM : ushort
    {
        VT_EMPTY = 0,
        VT_NULL = 1,
        VT_I2 = 2,
        VT_I4 = 3,
        VT_R4 = 4,
        VT_R8 = 5,
        VT_BSTR = 8,
        VT_DISPATCH = 9,
        VT_BOOL = 11,
        VT_VARIANT = 12,
        VT_UNKNOWN = 13,
        VT_I8 = 20,
        VT_ARRAY = 0x2000,
        VT_BYREF = 0x4000,
    }
}
