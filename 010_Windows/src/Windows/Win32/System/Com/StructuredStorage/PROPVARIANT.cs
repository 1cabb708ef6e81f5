using System.Runtime.InteropServices;
using Windows.Win32.Foundation;
using Windows.Win32.System.Variant;

namespace Windows.Win32.System.Com.StructuredStorage
{
    /// <summary>
    /// A tagged property value. The value union holds the members this assembly reads; its BLOB
    /// member gives the union the native size.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
    internal partial struct PROPVARIANT
    {
        internal _Anonymous_e__Union Anonymous;

        [StructLayout(LayoutKind.Explicit)]
        internal partial struct _Anonymous_e__Union
        {
            [FieldOffset(0)]
            internal _Anonymous_e__Struct Anonymous;

            [FieldOffset(0)]
            internal DECIMAL decVal;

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
                    internal int lVal;

                    [FieldOffset(0)]
                    internal uint ulVal;

                    [FieldOffset(0)]
                    internal VARIANT_BOOL boolVal;

                    [FieldOffset(0)]
                    internal BSTR bstrVal;

                    [FieldOffset(0)]
                    internal PWSTR pwszVal;

                    [FieldOffset(0)]
                    internal global::System.Guid* puuid;

                    [FieldOffset(0)]
                    internal BLOB blob;
                }
            }
        }
    }
}
