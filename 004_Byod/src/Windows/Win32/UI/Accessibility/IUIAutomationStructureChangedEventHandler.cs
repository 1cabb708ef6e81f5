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

[Guid("E81D1B4E-11C5-42F8-9754-E7036C79F054")]
[SupportedOSPlatform("windows6.1")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal unsafe partial struct IUIAutomationStructureChangedEventHandler : IVTable<IUIAutomationStructureChangedEventHandler, IUIAutomationStructureChangedEventHandler.Vtbl>, IVTable, IComIID {
    private void** lpVtbl;

    internal static readonly Guid IID_Guid = new(0xE81D1B4EU, 0x11C5, 0x42F8, 0x97, 0x54, 0xE7, 0x03, 0x6C, 0x79, 0xF0, 0x54);

    [ComImport]
    [Guid("E81D1B4E-11C5-42F8-9754-E7036C79F054")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [SupportedOSPlatform("windows6.1")]
    internal interface Interface {
        [PreserveSig]
        HRESULT HandleStructureChangedEvent(
            IUIAutomationElement* sender,
            StructureChangeType changeType,
            SAFEARRAY* runtimeId);
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT HandleStructureChangedEvent(
        IUIAutomationStructureChangedEventHandler* pThis,
        IUIAutomationElement* sender,
        StructureChangeType changeType,
        SAFEARRAY* runtimeId)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW(pThis, out Interface? ccw);
            if (hr.Failed)
            {
                return hr;
            }
            return ccw.HandleStructureChangedEvent(sender, changeType, runtimeId);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    internal struct Vtbl {
        internal delegate* unmanaged[Stdcall]<IUIAutomationStructureChangedEventHandler*, Guid*, void**, HRESULT> QueryInterface_1;
        internal delegate* unmanaged[Stdcall]<IUIAutomationStructureChangedEventHandler*, uint> AddRef_2;
        internal delegate* unmanaged[Stdcall]<IUIAutomationStructureChangedEventHandler*, uint> Release_3;
        internal delegate* unmanaged[Stdcall]<IUIAutomationStructureChangedEventHandler*, IUIAutomationElement*, StructureChangeType, SAFEARRAY*, HRESULT> HandleStructureChangedEvent_4;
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

    internal HRESULT QueryInterface<T>(out T* ppv) where T : unmanaged
    {
        var iid = typeof(T).GUID;
        void* p;
        var hr = QueryInterface(&iid, &p);
        ppv = hr.Succeeded ? (T*)p : null;
        return hr;
    }

}
