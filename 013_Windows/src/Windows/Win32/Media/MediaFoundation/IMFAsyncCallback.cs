using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Windows.Win32.Foundation;

namespace Windows.Win32.Media.MediaFoundation;

[global::System.Runtime.InteropServices.Guid("A27003CF-2354-4F2A-8D6A-AB7CFF15437E")]
[global::System.Runtime.Versioning.SupportedOSPlatform("windows6.0.6000")]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
internal unsafe partial struct IMFAsyncCallback : IVTable<IMFAsyncCallback, IMFAsyncCallback.Vtbl>, IVTable, IComIID
{
    /// <summary>
    /// Must remain the only field at offset zero, because the native side treats the struct's
    /// address as a pointer to its vtable pointer.
    /// </summary>
    private void** lpVtbl;

    /// <summary>GUID for <see cref="IMFAsyncCallback" />.</summary>
    internal static readonly global::System.Guid IID_Guid = new global::System.Guid(0xA27003CF, 0x2354, 0x4F2A, 0x8D, 0x6A, 0xAB, 0x7C, 0xFF, 0x15, 0x43, 0x7E);

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT QueryInterface(in Guid riid, out void* ppvObject)
    {
        fixed (void** _ppvObject_local = &ppvObject)
        fixed (Guid* _riid_local = &riid)
        {
            return QueryInterface(_riid_local, _ppvObject_local);
        }
    }

    /// <param name="pdwFlags">A pointer to a variable that receives a set of flags from <c>MFASYNC</c>. </param>
    /// <param name="pdwQueue">Receives a work queue identifier. The application can use this identifier to give a hint to the work queue about the relative priority of the item. The value of this identifier depends on the work queue type. </param>
    /// <returns>
    /// <para>If the method succeeds, it returns <c>S_OK</c>.  If it fails, it returns an <c>HRESULT</c> error code.</para>
    /// </returns>
    /// <remarks>
    /// <para>Applications should not call this method. Media Foundation calls it internally to determine how to dispatch the asynchronous callback.</para>
    /// </remarks>
    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT GetParameters(out uint pdwFlags, out uint pdwQueue)
    {
        // Both out parameters are pinned so the pointer overload can write through them while the
        // call is running.
        fixed (uint* _pdwQueue_local = &pdwQueue)
        fixed (uint* _pdwFlags_local = &pdwFlags)
        {
            return this.GetParameters(_pdwFlags_local, _pdwQueue_local);
        }
    }

    /// <summary>
    /// This entry point is called from native code, so it takes only raw pointers and uses stdcall
    /// to match the vtable slot type.
    /// </summary>
    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvStdcall)])]
    private static unsafe HRESULT GetParameters(IMFAsyncCallback* pThis, uint* pdwFlags, uint* pdwQueue)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW(pThis, out global::Windows.Win32.Media.MediaFoundation.IMFAsyncCallback.Interface @this);
            if (hr.Failed)
            {
                return hr;
            }

            return @this.GetParameters(pdwFlags, pdwQueue);
        }
        catch (global::System.Exception e)
        {
            // Any managed exception becomes its HRESULT, because an exception must not unwind into
            // the native caller.
            return e.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvStdcall)])]
    private static unsafe HRESULT Invoke(IMFAsyncCallback* pThis, IMFAsyncResult* pAsyncResult)
    {
        try
        {
            // When no managed object can be recovered from the native pointer, that failure code
            // is returned and Invoke is never reached.
            var hr = ComHelpers.UnwrapCCW(pThis, out global::Windows.Win32.Media.MediaFoundation.IMFAsyncCallback.Interface @this);
            if (hr.Failed)
            {
                return hr;
            }

            return @this.Invoke(pAsyncResult);
        }
        catch (global::System.Exception e)
        {
            return e.HResult;
        }
    }

    internal unsafe HRESULT QueryInterface<T>(out T* ppv)
        where T : unmanaged
    {
        // The interface ID comes from the GUID attribute on T, so T has to carry the correct Guid
        // attribute.
        var riid = typeof(T).GUID;
        void* ppvObject;
        HRESULT __result = QueryInterface(&riid, &ppvObject);
        if (__result.Succeeded)
        {
            ppv = (T*)ppvObject;
        }
        else
        {
            // Failure leaves the out value null, so a non-success result never pairs with a
            // dangling pointer.
            ppv = null;
        }

        return __result;
    }

    [ComImport, Guid("A27003CF-2354-4F2A-8D6A-AB7CFF15437E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows6.0.6000")]
    internal interface Interface
    {
        /// <summary>
        /// PreserveSig lets the implementation return an HRESULT directly, which the static
        /// wrappers pass on unchanged.
        /// </summary>
        [PreserveSig]
        HRESULT GetParameters(
            uint* pdwFlags,
            uint* pdwQueue);

        [PreserveSig]
        HRESULT Invoke(IMFAsyncResult* pAsyncResult);
    }

    /// <summary>
    /// Slots 1 to 3 are the IUnknown methods and must stay ahead of GetParameters and Invoke, in
    /// exactly this order.
    /// </summary>
    internal struct Vtbl
    {
        internal unsafe delegate* unmanaged[Stdcall]<IMFAsyncCallback*, global::System.Guid*, void**, global::Windows.Win32.Foundation.HRESULT> QueryInterface_1;
        internal unsafe delegate* unmanaged[Stdcall]<IMFAsyncCallback*, uint> AddRef_2;
        internal unsafe delegate* unmanaged[Stdcall]<IMFAsyncCallback*, uint> Release_3;
        internal unsafe delegate* unmanaged[Stdcall]<IMFAsyncCallback*, uint*, uint*, global::Windows.Win32.Foundation.HRESULT> GetParameters_4;
        internal unsafe delegate* unmanaged[Stdcall]<IMFAsyncCallback*, IMFAsyncResult*, global::Windows.Win32.Foundation.HRESULT> Invoke_5;
    }
}
