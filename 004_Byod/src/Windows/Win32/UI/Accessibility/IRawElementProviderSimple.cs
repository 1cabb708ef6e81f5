using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;
using Windows.Win32.System.Variant;

namespace Windows.Win32.UI.Accessibility;

[Guid("D6DD68D1-86FD-4332-8666-9ABEDEA2D24C")]
[SupportedOSPlatform("windows5.1.2600")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal unsafe partial struct IRawElementProviderSimple : IVTable<IRawElementProviderSimple, IRawElementProviderSimple.Vtbl>, IVTable, IComIID {
    private void** lpVtbl;

    internal static readonly Guid IID_Guid = new(0xD6DD68D1U, 0x86FD, 0x4332, 0x86, 0x66, 0x9A, 0xBE, 0xDE, 0xA2, 0xD2, 0x4C);

    [ComImport]
    [Guid("D6DD68D1-86FD-4332-8666-9ABEDEA2D24C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [SupportedOSPlatform("windows5.1.2600")]
    internal interface Interface {
        [PreserveSig]
        HRESULT get_ProviderOptions(
            ProviderOptions* pRetVal);

        [PreserveSig]
        HRESULT GetPatternProvider(
            UIA_PATTERN_ID patternId,
            IUnknown** pRetVal);

        [PreserveSig]
        HRESULT GetPropertyValue(
            UIA_PROPERTY_ID propertyId,
            VARIANT* pRetVal);

        [PreserveSig]
        HRESULT get_HostRawElementProvider(
            IRawElementProviderSimple** pRetVal);
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT get_ProviderOptions(
        IRawElementProviderSimple* pThis,
        ProviderOptions* pRetVal)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW(pThis, out Interface? ccw);
            if (hr.Failed)
            {
                return hr;
            }
            return ccw.get_ProviderOptions(pRetVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT GetPatternProvider(
        IRawElementProviderSimple* pThis,
        UIA_PATTERN_ID patternId,
        IUnknown** pRetVal)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW(pThis, out Interface? ccw);
            if (hr.Failed)
            {
                return hr;
            }
            return ccw.GetPatternProvider(
                patternId,
                pRetVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT GetPropertyValue(
        IRawElementProviderSimple* pThis,
        UIA_PROPERTY_ID propertyId,
        VARIANT* pRetVal)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW(pThis, out Interface? ccw);
            if (hr.Failed)
            {
                return hr;
            }
            return ccw.GetPropertyValue(
                propertyId,
                pRetVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT get_HostRawElementProvider(
        IRawElementProviderSimple* pThis,
        IRawElementProviderSimple** pRetVal)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW(pThis, out Interface? ccw);
            if (hr.Failed)
            {
                return hr;
            }
            return ccw.get_HostRawElementProvider(pRetVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    internal struct Vtbl {
        internal delegate* unmanaged[Stdcall]<IRawElementProviderSimple*, Guid*, void**, HRESULT> QueryInterface_1;
        internal delegate* unmanaged[Stdcall]<IRawElementProviderSimple*, uint> AddRef_2;
        internal delegate* unmanaged[Stdcall]<IRawElementProviderSimple*, uint> Release_3;
        internal delegate* unmanaged[Stdcall]<IRawElementProviderSimple*, ProviderOptions*, HRESULT> get_ProviderOptions_4;
        internal delegate* unmanaged[Stdcall]<IRawElementProviderSimple*, UIA_PATTERN_ID, IUnknown**, HRESULT> GetPatternProvider_5;
        internal delegate* unmanaged[Stdcall]<IRawElementProviderSimple*, UIA_PROPERTY_ID, VARIANT*, HRESULT> GetPropertyValue_6;
        internal delegate* unmanaged[Stdcall]<IRawElementProviderSimple*, IRawElementProviderSimple**, HRESULT> get_HostRawElementProvider_7;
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
    internal HRESULT get_ProviderOptions(
        out ProviderOptions pRetVal)
    {
        fixed (ProviderOptions* pRetVal_ = &pRetVal)
        {
            return this.get_ProviderOptions(pRetVal_);
        }
    }

    [OverloadResolutionPriority(1)]
    internal HRESULT GetPropertyValue(
        UIA_PROPERTY_ID propertyId,
        out VARIANT pRetVal)
    {
        fixed (VARIANT* pRetVal_ = &pRetVal)
        {
            return this.GetPropertyValue(
                 propertyId,
                pRetVal_);
        }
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
