using System;
using System.Runtime.CompilerServices;
using Windows.Win32.Foundation;

namespace Windows.Win32.Media.Audio
{
    [global::System.Runtime.InteropServices.Guid("1BE09788-6894-4089-8586-9A2A6C265AC5")]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows6.0.6000")]
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
    internal unsafe partial struct IMMEndpoint
    {
        private void** lpVtbl;

        internal uint Release() => ((Vtbl*)lpVtbl)->Release_3((IMMEndpoint*)Unsafe.AsPointer(ref this));

        internal HRESULT GetDataFlow(EDataFlow* pDataFlow) => ((Vtbl*)lpVtbl)->GetDataFlow_4((IMMEndpoint*)Unsafe.AsPointer(ref this), pDataFlow);

        /// <inheritdoc cref="GetDataFlow(EDataFlow*)"/>
        [OverloadResolutionPriority(1)]
        internal HRESULT GetDataFlow(out EDataFlow pDataFlow)
        {
            fixed (EDataFlow* pDataFlowLocal = &pDataFlow)
            {
                return this.GetDataFlow(pDataFlowLocal);
            }
        }

        internal static readonly Guid IID_Guid = new Guid(0x1BE09788, 0x6894, 0x4089, 0x85, 0x86, 0x9A, 0x2A, 0x6C, 0x26, 0x5A, 0xC5);

        internal struct Vtbl
        {
            internal delegate* unmanaged[Stdcall]<IMMEndpoint*, Guid*, void**, HRESULT> QueryInterface_1;

            internal delegate* unmanaged[Stdcall]<IMMEndpoint*, uint> AddRef_2;

            internal delegate* unmanaged[Stdcall]<IMMEndpoint*, uint> Release_3;

            internal delegate* unmanaged[Stdcall]<IMMEndpoint*, EDataFlow*, HRESULT> GetDataFlow_4;
        }
    }
}
