using System;
using System.Runtime.CompilerServices;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com.StructuredStorage;

namespace Windows.Win32.UI.Shell.PropertiesSystem
{
    [global::System.Runtime.InteropServices.Guid("886D8EEB-8CF2-4446-8D02-CDBA1DBDCF99")]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows6.0.6000")]
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
    internal unsafe partial struct IPropertyStore
    {
        private void** lpVtbl;

        internal uint Release() => ((Vtbl*)lpVtbl)->Release_3((IPropertyStore*)Unsafe.AsPointer(ref this));

        internal HRESULT GetValue(PROPERTYKEY* key, PROPVARIANT* pv) => ((Vtbl*)lpVtbl)->GetValue_6((IPropertyStore*)Unsafe.AsPointer(ref this), key, pv);

        /// <inheritdoc cref="GetValue(PROPERTYKEY*, PROPVARIANT*)"/>
        [OverloadResolutionPriority(1)]
        internal HRESULT GetValue(in PROPERTYKEY key, out PROPVARIANT pv)
        {
            fixed (PROPVARIANT* pvLocal = &pv)
            fixed (PROPERTYKEY* keyLocal = &key)
            {
                return this.GetValue(keyLocal, pvLocal);
            }
        }

        internal static readonly Guid IID_Guid = new Guid(0x886D8EEB, 0x8CF2, 0x4446, 0x8D, 0x02, 0xCD, 0xBA, 0x1D, 0xBD, 0xCF, 0x99);

        internal struct Vtbl
        {
            internal delegate* unmanaged[Stdcall]<IPropertyStore*, Guid*, void**, HRESULT> QueryInterface_1;

            internal delegate* unmanaged[Stdcall]<IPropertyStore*, uint> AddRef_2;

            internal delegate* unmanaged[Stdcall]<IPropertyStore*, uint> Release_3;

            internal delegate* unmanaged[Stdcall]<IPropertyStore*, uint*, HRESULT> GetCount_4;

            internal delegate* unmanaged[Stdcall]<IPropertyStore*, uint, PROPERTYKEY*, HRESULT> GetAt_5;

            internal delegate* unmanaged[Stdcall]<IPropertyStore*, PROPERTYKEY*, PROPVARIANT*, HRESULT> GetValue_6;
        }
    }
}
