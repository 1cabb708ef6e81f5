using System;
using System.Runtime.CompilerServices;
using Windows.Win32.Foundation;

namespace Windows.Win32.Media.Audio
{
    [global::System.Runtime.InteropServices.Guid("0BD7A1BE-7A1A-44DB-8397-CC5392387B5E")]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows6.0.6000")]
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
    internal unsafe partial struct IMMDeviceCollection
    {
        private void** lpVtbl;

        internal uint Release() => ((Vtbl*)lpVtbl)->Release_3((IMMDeviceCollection*)Unsafe.AsPointer(ref this));

        internal HRESULT GetCount(uint* pcDevices) => ((Vtbl*)lpVtbl)->GetCount_4((IMMDeviceCollection*)Unsafe.AsPointer(ref this), pcDevices);

        internal HRESULT Item(uint nDevice, IMMDevice** ppDevice) => ((Vtbl*)lpVtbl)->Item_5((IMMDeviceCollection*)Unsafe.AsPointer(ref this), nDevice, ppDevice);

        internal static readonly Guid IID_Guid = new Guid(0x0BD7A1BE, 0x7A1A, 0x44DB, 0x83, 0x97, 0xCC, 0x53, 0x92, 0x38, 0x7B, 0x5E);

        internal struct Vtbl
        {
            internal delegate* unmanaged[Stdcall]<IMMDeviceCollection*, Guid*, void**, HRESULT> QueryInterface_1;

            internal delegate* unmanaged[Stdcall]<IMMDeviceCollection*, uint> AddRef_2;

            internal delegate* unmanaged[Stdcall]<IMMDeviceCollection*, uint> Release_3;

            internal delegate* unmanaged[Stdcall]<IMMDeviceCollection*, uint*, HRESULT> GetCount_4;

            internal delegate* unmanaged[Stdcall]<IMMDeviceCollection*, uint, IMMDevice**, HRESULT> Item_5;
        }
    }
}
