using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;

namespace Windows.Win32.UI.Accessibility;

[Guid("C270F6B5-5C69-4290-9745-7A7F97169468")]
[SupportedOSPlatform("windows6.1")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal unsafe partial struct IUIAutomationFocusChangedEventHandler : IVTable<IUIAutomationFocusChangedEventHandler, IUIAutomationFocusChangedEventHandler.Vtbl>, IVTable, IComIID {
    private void** lpVtbl;

    internal static readonly Guid IID_Guid = new(0xC270F6B5U, 0x5C69, 0x4290, 0x97, 0x45, 0x7A, 0x7F, 0x97, 0x16, 0x94, 0x68);

    [ComImport]
    [Guid("C270F6B5-5C69-4290-9745-7A7F97169468")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [SupportedOSPlatform("windows6.1")]
    internal interface Interface {
        [PreserveSig]
        HRESULT HandleFocusChangedEvent(
            IUIAutomationElement* sender);
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT HandleFocusChangedEvent(
        IUIAutomationFocusChangedEventHandler* pThis,
        IUIAutomationElement* sender)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW(pThis, out Interface? ccw);
            if (hr.Failed)
            {
                return hr;
            }
            return ccw.HandleFocusChangedEvent(sender);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    internal struct Vtbl {
        internal delegate* unmanaged[Stdcall]<IUIAutomationFocusChangedEventHandler*, Guid*, void**, HRESULT> QueryInterface_1;
        internal delegate* unmanaged[Stdcall]<IUIAutomationFocusChangedEventHandler*, uint> AddRef_2;
        internal delegate* unmanaged[Stdcall]<IUIAutomationFocusChangedEventHandler*, uint> Release_3;
        internal delegate* unmanaged[Stdcall]<IUIAutomationFocusChangedEventHandler*, IUIAutomationElement*, HRESULT> HandleFocusChangedEvent_4;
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
