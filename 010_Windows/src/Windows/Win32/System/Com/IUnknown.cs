using System;
using System.Runtime.CompilerServices;
using Windows.Win32.Foundation;

namespace Windows.Win32.System.Com
{
    [global::System.Runtime.InteropServices.Guid("00000000-0000-0000-C000-000000000046")]
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
    internal unsafe partial struct IUnknown : IComIID
    {
        private void** lpVtbl;

        internal HRESULT QueryInterface(Guid* riid, void** ppvObject) => ((Vtbl*)lpVtbl)->QueryInterface_1((IUnknown*)Unsafe.AsPointer(ref this), riid, ppvObject);

        internal uint AddRef() => ((Vtbl*)lpVtbl)->AddRef_2((IUnknown*)Unsafe.AsPointer(ref this));

        internal uint Release() => ((Vtbl*)lpVtbl)->Release_3((IUnknown*)Unsafe.AsPointer(ref this));

        internal static readonly Guid IID_Guid = new Guid(0x00000000, 0x0000, 0x0000, 0xC0, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x46);

        static ref readonly Guid IComIID.Guid => ref IID_Guid;

        internal struct Vtbl
        {
            internal delegate* unmanaged[Stdcall]<IUnknown*, Guid*, void**, HRESULT> QueryInterface_1;

            internal delegate* unmanaged[Stdcall]<IUnknown*, uint> AddRef_2;

            internal delegate* unmanaged[Stdcall]<IUnknown*, uint> Release_3;
        }
    }
}
