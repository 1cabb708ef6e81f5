using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Windows.Win32.Foundation;

namespace Windows.Win32.UI.Accessibility;

[Guid("85B94ECD-849D-42B6-B94D-D6DB23FDF5A4")]
[SupportedOSPlatform("windows6.1")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal unsafe partial struct IUIAutomationProxyFactory : IVTable<IUIAutomationProxyFactory, IUIAutomationProxyFactory.Vtbl>, IVTable, IComIID {
    private void** lpVtbl;

    internal static readonly Guid IID_Guid = new(0x85B94ECDU, 0x849D, 0x42B6, 0xB9, 0x4D, 0xD6, 0xDB, 0x23, 0xFD, 0xF5, 0xA4);

    [ComImport]
    [Guid("85B94ECD-849D-42B6-B94D-D6DB23FDF5A4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [SupportedOSPlatform("windows6.1")]
    internal interface Interface {
        [PreserveSig]
        HRESULT CreateProvider(
            HWND hwnd,
            int idObject,
            int idChild,
            IRawElementProviderSimple** provider);

        [PreserveSig]
        HRESULT get_ProxyFactoryId(
            BSTR* factoryId);
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT CreateProvider(
        IUIAutomationProxyFactory* pThis,
        HWND hwnd,
        int idObject,
        int idChild,
        IRawElementProviderSimple** provider)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW(pThis, out Interface? ccw);
            if (hr.Failed)
            {
                return hr;
            }
            return ccw.CreateProvider(hwnd, idObject, idChild, provider);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT get_ProxyFactoryId(
        IUIAutomationProxyFactory* pThis,
        BSTR* factoryId)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW(pThis, out Interface? ccw);
            if (hr.Failed)
            {
                return hr;
            }
            return ccw.get_ProxyFactoryId(factoryId);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    internal struct Vtbl {
        internal delegate* unmanaged[Stdcall]<IUIAutomationProxyFactory*, Guid*, void**, HRESULT> QueryInterface_1;
        internal delegate* unmanaged[Stdcall]<IUIAutomationProxyFactory*, uint> AddRef_2;
        internal delegate* unmanaged[Stdcall]<IUIAutomationProxyFactory*, uint> Release_3;
        internal delegate* unmanaged[Stdcall]<IUIAutomationProxyFactory*, HWND, int, int, IRawElementProviderSimple**, HRESULT> CreateProvider_4;
        internal delegate* unmanaged[Stdcall]<IUIAutomationProxyFactory*, BSTR*, HRESULT> get_ProxyFactoryId_5;
    }


    [OverloadResolutionPriority(1)]
    internal HRESULT QueryInterface(
        in /* REFIID */ Guid/* Const */ riid,
        out /* void** */ void* ppvObject)
    {
        fixed (void** ppvObject_ = &ppvObject)
        fixed (/* REFIID */ Guid/* Const */  *riid_ = &riid)
        {
            return QueryInterface(riid_, ppvObject_);
        }
    }

    [OverloadResolutionPriority(1)]
    internal HRESULT get_ProxyFactoryId(
        out SysFreeStringSafeHandle factoryId)
    {
        BSTR factoryId_;
        var __result__ = this.get_ProxyFactoryId(
            &factoryId_);
        factoryId = new SysFreeStringSafeHandle((nint)factoryId_, true);
        return __result__;
    }

    internal HRESULT QueryInterface<T>(out T* ppv) where T : unmanaged
    {
        var iid = typeof(T).GUID;
        void* p;
        var hr = QueryInterface(&iid, &p);
        ppv = hr.Succeeded ? (T*)p : null;
        return hr;
    }

}
