using System;
using System.Runtime.CompilerServices;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;
using Windows.Win32.System.Com.StructuredStorage;
using Windows.Win32.UI.Shell.PropertiesSystem;

namespace Windows.Win32.Media.Audio
{
    [global::System.Runtime.InteropServices.Guid("D666063F-1587-4E43-81F1-B948E807363F")]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows6.0.6000")]
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
    internal unsafe partial struct IMMDevice
    {
        private void** lpVtbl;

        internal HRESULT QueryInterface(Guid* riid, void** ppvObject) => ((Vtbl*)lpVtbl)->QueryInterface_1((IMMDevice*)Unsafe.AsPointer(ref this), riid, ppvObject);

        /// <inheritdoc cref="QueryInterface(Guid*, void**)"/>
        [OverloadResolutionPriority(1)]
        internal HRESULT QueryInterface(in Guid riid, out void* ppvObject)
        {
            fixed (void** ppvObjectLocal = &ppvObject)
            fixed (Guid* riidLocal = &riid)
            {
                return this.QueryInterface(riidLocal, ppvObjectLocal);
            }
        }

        internal uint Release() => ((Vtbl*)lpVtbl)->Release_3((IMMDevice*)Unsafe.AsPointer(ref this));

        internal HRESULT OpenPropertyStore(STGM stgmAccess, IPropertyStore** ppProperties) => ((Vtbl*)lpVtbl)->OpenPropertyStore_5((IMMDevice*)Unsafe.AsPointer(ref this), stgmAccess, ppProperties);

        internal HRESULT GetId(PWSTR* ppstrId) => ((Vtbl*)lpVtbl)->GetId_6((IMMDevice*)Unsafe.AsPointer(ref this), ppstrId);

        /// <inheritdoc cref="GetId(PWSTR*)"/>
        [OverloadResolutionPriority(1)]
        internal HRESULT GetId(out PWSTR ppstrId)
        {
            fixed (PWSTR* ppstrIdLocal = &ppstrId)
            {
                return this.GetId(ppstrIdLocal);
            }
        }

        internal static readonly Guid IID_Guid = new Guid(0xD666063F, 0x1587, 0x4E43, 0x81, 0xF1, 0xB9, 0x48, 0xE8, 0x07, 0x36, 0x3F);

        internal struct Vtbl
        {
            internal delegate* unmanaged[Stdcall]<IMMDevice*, Guid*, void**, HRESULT> QueryInterface_1;

            internal delegate* unmanaged[Stdcall]<IMMDevice*, uint> AddRef_2;

            internal delegate* unmanaged[Stdcall]<IMMDevice*, uint> Release_3;

            internal delegate* unmanaged[Stdcall]<IMMDevice*, Guid*, CLSCTX, PROPVARIANT*, void**, HRESULT> Activate_4;

            internal delegate* unmanaged[Stdcall]<IMMDevice*, STGM, IPropertyStore**, HRESULT> OpenPropertyStore_5;

            internal delegate* unmanaged[Stdcall]<IMMDevice*, PWSTR*, HRESULT> GetId_6;

            internal delegate* unmanaged[Stdcall]<IMMDevice*, DEVICE_STATE*, HRESULT> GetState_7;
        }
    }
}
