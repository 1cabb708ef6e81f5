using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;
namespace Windows.Win32.UI.Accessibility
{
    [Guid("14314595-B4BC-4055-95F2-58F2E42C9855")]
    [SupportedOSPlatform("windows6.1")]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal unsafe partial struct IUIAutomationElementArray : IVTable<IUIAutomationElementArray, IUIAutomationElementArray.Vtbl>
    {
        private void** lpVtbl;

        internal static readonly Guid IID_Guid = new Guid(0x14314595, 0xb4bc, 0x4055, 0x95, 0xf2, 0x58, 0xf2, 0xe4, 0x2c, 0x98, 0x55);
        
        internal struct Vtbl
        {
            internal delegate* unmanaged[Stdcall]<IUIAutomationElementArray*, Guid*, void**, HRESULT> QueryInterface_1;
            internal delegate* unmanaged[Stdcall]<IUIAutomationElementArray*, uint> AddRef_2;
            internal delegate* unmanaged[Stdcall]<IUIAutomationElementArray*, uint> Release_3;
            internal delegate* unmanaged[Stdcall]<IUIAutomationElementArray*, int*, HRESULT> get_Length_4;
            internal delegate* unmanaged[Stdcall]<IUIAutomationElementArray*, int, IUIAutomationElement**, HRESULT> GetElement_5;
        }

        [ComImport]
        [Guid("14314595-B4BC-4055-95F2-58F2E42C9855")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [SupportedOSPlatform("windows6.1")]
        internal interface Interface
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            HRESULT get_Length(int* length);
        
            [MethodImpl(MethodImplOptions.PreserveSig)]
            HRESULT GetElement(int index, IUIAutomationElement** element);
        
        }
    }
}
namespace Windows.Win32.UI.Accessibility
{
    internal unsafe partial struct IUIAutomationElementArray
    {
        [OverloadResolutionPriority(1)]
        internal unsafe HRESULT QueryInterface(in Guid riid, out void* ppvObject)
        {
            fixed (void** ppvObjectLocal = &ppvObject)
            fixed (Guid* riidLocal = &riid)
            return QueryInterface(riidLocal, ppvObjectLocal);
        }

        internal unsafe HRESULT QueryInterface<T>(out T* ppv) where T : unmanaged
        {
            Guid guid = typeof(T).GUID;
            void* pv;
            HRESULT hr = this.QueryInterface(&guid, &pv);
            ppv = hr.Succeeded ? (T*)pv : null;
            return hr;
        }
        
        [OverloadResolutionPriority(1)]
        internal unsafe HRESULT get_Length(out int length)
        {
            fixed (int* lengthLocal = &length)
            return this.get_Length(lengthLocal);
        }
        
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static unsafe HRESULT get_Length(IUIAutomationElementArray* pThis, int* length)
        {
            try
            {
                var hr = ComHelpers.UnwrapCCW<IUIAutomationElementArray, IUIAutomationElementArray.Interface>(pThis, out var inst);
                if (hr.Failed)
                {
                    return hr;
                }
        
                return inst.get_Length(length);
            }
            catch (global::System.Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static unsafe HRESULT GetElement(IUIAutomationElementArray* pThis, int index, IUIAutomationElement** element)
        {
            try
            {
                var hr = ComHelpers.UnwrapCCW<IUIAutomationElementArray, IUIAutomationElementArray.Interface>(pThis, out var inst);
                if (hr.Failed)
                {
                    return hr;
                }
        
                return inst.GetElement(index, element);
            }
            catch (global::System.Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
    }
}
