/*
 * Models the COM IMFAsyncResult interface as a struct holding a vtable pointer, serving both
 * managed calls into native objects and native calls into a managed implementation. Managed
 * callers use the QueryInterface overloads, which pin or build their arguments and forward them to
 * the pointer-based overload. Native callers enter through the static UnmanagedCallersOnly
 * methods. These unwrap the COM callable wrapper to the managed Interface, forward the call, and
 * turn exceptions into HRESULTs. Vtbl gives the slot order those function pointers occupy.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Windows.Win32.Foundation;

namespace Windows.Win32.Media.MediaFoundation;

[global::System.Runtime.InteropServices.Guid("AC6B7889-0740-4D51-8619-905994A55CC6")]
[global::System.Runtime.Versioning.SupportedOSPlatform("windows6.0.6000")]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
internal unsafe partial struct IMFAsyncResult : IVTable<IMFAsyncResult, IMFAsyncResult.Vtbl>, IVTable, IComIID
{
    /// <summary>
    /// The only instance field; it points to a function-pointer table laid out as in Vtbl, so this
    /// struct is only meaningful when reached through a pointer to a real COM object.
    /// </summary>
    private void** lpVtbl;

    /// <summary>GUID for <see cref="IMFAsyncResult" />.</summary>
    internal static readonly global::System.Guid IID_Guid = new global::System.Guid(0xAC6B7889, 0x0740, 0x4D51, 0x86, 0x19, 0x90, 0x59, 0x94, 0xA5, 0x5C, 0xC6);

    /// <summary>
    /// The priority makes this in/out overload win over the pointer overload when a call could
    /// match both.
    /// </summary>
    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT QueryInterface(in Guid riid, out void* ppvObject)
    {
        // Pinning both arguments lets their addresses be passed as raw pointers; they stay fixed
        // only until the inner call returns.
        fixed (void** _ppvObject_local = &ppvObject)
        fixed (Guid* _riid_local = &riid)
        {
            return QueryInterface(_riid_local, _ppvObject_local);
        }
    }

    /// <summary>
    /// A native caller reaches this through the vtable; stdcall matches the COM calling convention.
    /// </summary>
    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvStdcall)])]
    private static unsafe HRESULT GetState(IMFAsyncResult* pThis, Windows.Win32.System.Com.IUnknown** ppunkState)
    {
        try
        {
            // UnwrapCCW recovers the managed object behind pThis; if that fails, its HRESULT is
            // returned and the implementation is never called.
            var hr = ComHelpers.UnwrapCCW(pThis, out global::Windows.Win32.Media.MediaFoundation.IMFAsyncResult.Interface @this);
            if (hr.Failed)
            {
                return hr;
            }

            return @this.GetState(ppunkState);
        }
        catch (global::System.Exception e)
        {
            // Exceptions must not cross into native code, so the exception's HResult becomes the
            // return value.
            return e.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvStdcall)])]
    private static unsafe HRESULT GetStatus(IMFAsyncResult* pThis)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW(pThis, out global::Windows.Win32.Media.MediaFoundation.IMFAsyncResult.Interface @this);
            if (hr.Failed)
            {
                return hr;
            }

            return @this.GetStatus();
        }
        catch (global::System.Exception e)
        {
            return e.HResult;
        }
    }

    /// <summary>
    /// hrStatus is handed unchanged to the managed SetStatus; the returned HRESULT only reports
    /// whether that call succeeded.
    /// </summary>
    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvStdcall)])]
    private static unsafe HRESULT SetStatus(IMFAsyncResult* pThis, global::Windows.Win32.Foundation.HRESULT hrStatus)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW(pThis, out global::Windows.Win32.Media.MediaFoundation.IMFAsyncResult.Interface @this);
            if (hr.Failed)
            {
                return hr;
            }

            return @this.SetStatus(hrStatus);
        }
        catch (global::System.Exception e)
        {
            return e.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvStdcall)])]
    private static unsafe HRESULT GetObject(IMFAsyncResult* pThis, Windows.Win32.System.Com.IUnknown** ppObject)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW(pThis, out global::Windows.Win32.Media.MediaFoundation.IMFAsyncResult.Interface @this);
            if (hr.Failed)
            {
                return hr;
            }

            return @this.GetObject(ppObject);
        }
        catch (global::System.Exception e)
        {
            return e.HResult;
        }
    }

    /// <summary>
    /// This method returns a pointer rather than an HRESULT, so a failure cannot be reported
    /// through the return value.
    /// </summary>
    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvStdcall)])]
    private static unsafe Windows.Win32.System.Com.IUnknown* GetStateNoAddRef(IMFAsyncResult* pThis)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW(pThis, out global::Windows.Win32.Media.MediaFoundation.IMFAsyncResult.Interface @this);
            // ThrowOnFailure turns an unwrap failure into an exception, which the catch below
            // handles.
            hr.ThrowOnFailure();
            return @this.GetStateNoAddRef();
        }
        catch (global::System.Exception e)
        {
            // FailFast ends the process, so the rethrow after it is not reached.
            global::System.Environment.FailFast("COM object threw an exception from a non-HRESULT returning method.", e);
            throw;
        }
    }

    internal unsafe HRESULT QueryInterface<T>(out T* ppv)
        where T : unmanaged
    {
        // The IID comes from the GuidAttribute on T, so T must carry the right interface GUID or
        // the query asks for a different interface.
        var riid = typeof(T).GUID;
        void* ppvObject;
        HRESULT __result = QueryInterface(&riid, &ppvObject);
        if (__result.Succeeded)
        {
            ppv = (T*)ppvObject;
        }
        else
        {
            // Setting null on failure means callers never see an unassigned pointer.
            ppv = null;
        }

        return __result;
    }

    /// <summary>
    /// UnwrapCCW yields this interface; PreserveSig keeps HRESULTs as plain return values instead
    /// of exceptions.
    /// </summary>
    [ComImport, Guid("AC6B7889-0740-4D51-8619-905994A55CC6"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows6.0.6000")]
    internal interface Interface
    {
        [PreserveSig]
        HRESULT GetState(Windows.Win32.System.Com.IUnknown** ppunkState);

        [PreserveSig]
        HRESULT GetStatus();

        [PreserveSig]
        HRESULT SetStatus(global::Windows.Win32.Foundation.HRESULT hrStatus);

        [PreserveSig]
        HRESULT GetObject(Windows.Win32.System.Com.IUnknown** ppObject);

        [PreserveSig]
        Windows.Win32.System.Com.IUnknown* GetStateNoAddRef();
    }

    /// <summary>
    /// Field order is the vtable slot order: IUnknown's three methods first, then the five
    /// interface methods; reordering would make native callers invoke the wrong function.
    /// </summary>
    internal struct Vtbl
    {
        internal unsafe delegate* unmanaged[Stdcall]<IMFAsyncResult*, global::System.Guid*, void**, global::Windows.Win32.Foundation.HRESULT> QueryInterface_1;
        internal unsafe delegate* unmanaged[Stdcall]<IMFAsyncResult*, uint> AddRef_2;
        internal unsafe delegate* unmanaged[Stdcall]<IMFAsyncResult*, uint> Release_3;
        internal unsafe delegate* unmanaged[Stdcall]<IMFAsyncResult*, Windows.Win32.System.Com.IUnknown**, global::Windows.Win32.Foundation.HRESULT> GetState_4;
        internal unsafe delegate* unmanaged[Stdcall]<IMFAsyncResult*, global::Windows.Win32.Foundation.HRESULT> GetStatus_5;
        internal unsafe delegate* unmanaged[Stdcall]<IMFAsyncResult*, global::Windows.Win32.Foundation.HRESULT, global::Windows.Win32.Foundation.HRESULT> SetStatus_6;
        internal unsafe delegate* unmanaged[Stdcall]<IMFAsyncResult*, Windows.Win32.System.Com.IUnknown**, global::Windows.Win32.Foundation.HRESULT> GetObject_7;
        internal unsafe delegate* unmanaged[Stdcall]<IMFAsyncResult*, Windows.Win32.System.Com.IUnknown*> GetStateNoAddRef_8;
    }
}
