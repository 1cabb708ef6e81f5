namespace Windows.Win32.Media;

#region Additional Methods

[global::System.Runtime.InteropServices.Guid("56A86897-0AD4-11CE-B03A-0020AF0BA770")]
[global::System.Runtime.Versioning.SupportedOSPlatform("windows5.0")]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal partial struct IReferenceClock : IVTable<IReferenceClock, IReferenceClock.Vtbl>, IVTable, IComIID
{
    /// <summary>
    /// The only field, so the struct matches a native interface pointer.
    /// </summary>
    private unsafe void** lpVtbl;

    /// <summary>The IID of this interface.</summary>
    internal static readonly global::System.Guid IID_Guid = typeof(Windows.Win32.Media.IReferenceClock).GUID;

    /// <summary>
    /// Preferred overload that pins its arguments and calls the pointer form.
    /// </summary>
    [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
    internal unsafe global::Windows.Win32.Foundation.HRESULT QueryInterface(in global::System.Guid riid, out void* ppvObject)
    {
        fixed (void** ppvObject2 = &ppvObject)
        fixed (global::System.Guid* riid2 = &riid)
        {
            return QueryInterface(riid2, ppvObject2);
        }
    }

    /// <summary>
    /// Reference time is a 64-bit count of 100-nanosecond units, so 10,000,000 equals one second.
    /// </summary>
    [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
    internal unsafe global::Windows.Win32.Foundation.HRESULT GetTime(out long pTime)
    {
        // The out variable is pinned while the clock writes into it.
        fixed (long* pTime2 = &pTime)
        {
            return this.GetTime(pTime2);
        }
    }

    /// <summary>A callback method from COM.</summary>
    /// <param name="pThis">The interface instance that was marshaled to native code.</param>
    /// <param name="pTime">A variable that receives the current reference time. The reference time is the present time as measured by the clock.</param>
    /// <returns>The result of the managed implementation, or the HRESULT of the exception it threw.</returns>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static unsafe global::Windows.Win32.Foundation.HRESULT GetTime(global::Windows.Win32.Media.IReferenceClock* pThis, long* pTime)
    {
        // Keeps managed exceptions from reaching the native caller.
        try
        {
            // A failed unwrap returns its HRESULT without calling the implementation.
            var __result = ComHelpers.UnwrapCCW<global::Windows.Win32.Media.IReferenceClock, global::Windows.Win32.Media.IReferenceClock.Interface>(pThis, out var ____pThisRef);
            if (__result.Failed)
            {
                return __result;
            }

            // The native caller's pointer is passed straight through for the implementation to
            // fill in.
            return ____pThisRef.GetTime(pTime);
        }
        catch (global::System.Exception __ex)
        {
            // A thrown exception becomes its HResult.
            return (global::Windows.Win32.Foundation.HRESULT)((global::System.Exception)__ex).HResult;
        }
    }

    /// <summary>
    /// Example: baseTime 0 with streamTime 10,000,000 asks for a signal one second of reference
    /// time after zero.
    /// </summary>
    [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
    internal unsafe global::Windows.Win32.Foundation.HRESULT AdviseTime(long baseTime, long streamTime, global::System.Runtime.InteropServices.SafeHandle hEvent, out nuint pdwAdviseCookie)
    {
        // Records whether the handle's reference count was raised, so the finally block undoes
        // only an AddRef that really happened.
        var __hEventAddRef = false;
        try
        {
            fixed (nuint* pdwAdviseCookie2 = &pdwAdviseCookie)
            {
                nint __phEvent;
                // A null handle is rejected before any native call; the flag is still false, so
                // finally releases nothing.
                if (hEvent is not null)
                {
                    // AddRef keeps the handle from being closed by another thread while its raw
                    // value is in use in the native call.
                    hEvent.DangerousAddRef(ref __hEventAddRef);
                    __phEvent = hEvent.DangerousGetHandle();
                }
                else
                {
                    throw new global::System.ArgumentNullException(nameof(hEvent));
                }

                // The handle is released once the call returns, but the clock may signal it later,
                // so the caller must keep it open until the notification is cancelled.
                return this.AdviseTime(baseTime, streamTime, (global::Windows.Win32.Foundation.HANDLE)__phEvent, pdwAdviseCookie2);
            }
        }
        finally
        {
            if (__hEventAddRef)
            {
                // Balances DangerousAddRef on every path, including when the native call throws.
                hEvent.DangerousRelease();
            }
        }
    }

    /// <summary>A callback method from COM.</summary>
    /// <param name="pThis">The interface instance that was marshaled to native code.</param>
    /// <param name="baseTime">A reference time for the event. The reference time is specified in 100-nanosecond units (0.0000001 seconds).</param>
    /// <param name="streamTime">An offset from the reference time. This time is specified in 100-nanosecond units.</param>
    /// <param name="hEvent">A handle to an event object.</param>
    /// <param name="pdwAdviseCookie">A variable that receives an identifier used to cancel the notification. For more information, see remarks.</param>
    /// <returns>The result of the managed implementation, or the HRESULT of the exception it threw.</returns>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static unsafe global::Windows.Win32.Foundation.HRESULT AdviseTime(global::Windows.Win32.Media.IReferenceClock* pThis, long baseTime, long streamTime, global::Windows.Win32.Foundation.HANDLE hEvent, nuint* pdwAdviseCookie)
    {
        // Exceptions are turned into HRESULTs so none crosses into native code.
        try
        {
            // A failed unwrap returns its HRESULT without calling the implementation.
            var __result = ComHelpers.UnwrapCCW<global::Windows.Win32.Media.IReferenceClock, global::Windows.Win32.Media.IReferenceClock.Interface>(pThis, out var ____pThisRef);
            if (__result.Failed)
            {
                return __result;
            }

            // The handle is passed as a raw value; the managed implementation does not own it.
            return ____pThisRef.AdviseTime(baseTime, streamTime, hEvent, pdwAdviseCookie);
        }
        catch (global::System.Exception __ex)
        {
            // A thrown exception becomes its HResult.
            return (global::Windows.Win32.Foundation.HRESULT)((global::System.Exception)__ex).HResult;
        }
    }

    /// <summary>
    /// periodTime sets the spacing between signals: 10,000,000 releases the semaphore about once
    /// per second from startTime on.
    /// </summary>
    [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
    internal unsafe global::Windows.Win32.Foundation.HRESULT AdvisePeriodic(long startTime, long periodTime, global::System.Runtime.InteropServices.SafeHandle hSemaphore, out nuint pdwAdviseCookie)
    {
        // Set only once AddRef succeeds, so finally never releases a handle that was not
        // referenced.
        var __hSemaphoreAddRef = false;
        try
        {
            fixed (nuint* pdwAdviseCookie2 = &pdwAdviseCookie)
            {
                nint __phSemaphore;
                // Null is rejected before the native call; a null semaphore is never passed
                // through.
                if (hSemaphore is not null)
                {
                    // Keeps the SafeHandle open while its raw value is in use, even if another
                    // thread disposes it.
                    hSemaphore.DangerousAddRef(ref __hSemaphoreAddRef);
                    __phSemaphore = hSemaphore.DangerousGetHandle();
                }
                else
                {
                    throw new global::System.ArgumentNullException(nameof(hSemaphore));
                }

                // The reference is dropped when this returns, but the semaphore is signalled until
                // Unadvise, so its owner must keep it open that long.
                return this.AdvisePeriodic(startTime, periodTime, (global::Windows.Win32.Foundation.HANDLE)__phSemaphore, pdwAdviseCookie2);
            }
        }
        finally
        {
            if (__hSemaphoreAddRef)
            {
                // Released on every exit path, including exceptions, to match the AddRef.
                hSemaphore.DangerousRelease();
            }
        }
    }

    /// <summary>A callback method from COM.</summary>
    /// <param name="pThis">The interface instance that was marshaled to native code.</param>
    /// <param name="startTime">The first valid time for a periodic event.</param>
    /// <param name="periodTime">The time between periodic events. The time is specified in 100-nanosecond units.</param>
    /// <param name="hSemaphore">A handle to a semaphore object.</param>
    /// <param name="pdwAdviseCookie">A variable receives an identifier that can be used to cancel the notification. For more information, see the Remarks section.</param>
    /// <returns>The result of the managed implementation, or the HRESULT of the exception it threw.</returns>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static unsafe global::Windows.Win32.Foundation.HRESULT AdvisePeriodic(global::Windows.Win32.Media.IReferenceClock* pThis, long startTime, long periodTime, global::Windows.Win32.Foundation.HANDLE hSemaphore, nuint* pdwAdviseCookie)
    {
        // Keeps exceptions from crossing into native code.
        try
        {
            // A failed unwrap returns its HRESULT without calling the implementation.
            var __result = ComHelpers.UnwrapCCW<global::Windows.Win32.Media.IReferenceClock, global::Windows.Win32.Media.IReferenceClock.Interface>(pThis, out var ____pThisRef);
            if (__result.Failed)
            {
                return __result;
            }

            // The implementation's HRESULT is returned as-is.
            return ____pThisRef.AdvisePeriodic(startTime, periodTime, hSemaphore, pdwAdviseCookie);
        }
        catch (global::System.Exception __ex)
        {
            // A thrown exception becomes its HResult.
            return (global::Windows.Win32.Foundation.HRESULT)((global::System.Exception)__ex).HResult;
        }
    }

    /// <summary>A callback method from COM.</summary>
    /// <param name="pThis">The interface instance that was marshaled to native code.</param>
    /// <param name="dwAdviseCookie">The notification identifier was returned by the <c>IReferenceClock::AdvisePeriodic</c> or <c>IReferenceClock::AdviseTime</c> method.</param>
    /// <returns>The result of the managed implementation, or the HRESULT of the exception it threw.</returns>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static unsafe global::Windows.Win32.Foundation.HRESULT Unadvise(global::Windows.Win32.Media.IReferenceClock* pThis, nuint dwAdviseCookie)
    {
        // This callback has no caller-facing wrapper here; it only forwards native calls to the
        // managed object.
        try
        {
            // A failed unwrap returns its HRESULT without calling the implementation.
            var __result = ComHelpers.UnwrapCCW<global::Windows.Win32.Media.IReferenceClock, global::Windows.Win32.Media.IReferenceClock.Interface>(pThis, out var ____pThisRef);
            if (__result.Failed)
            {
                return __result;
            }

            // The cookie is the value returned by AdviseTime or AdvisePeriodic.
            return ____pThisRef.Unadvise(dwAdviseCookie);
        }
        catch (global::System.Exception __ex)
        {
            // A thrown exception becomes its HResult.
            return (global::Windows.Win32.Foundation.HRESULT)((global::System.Exception)__ex).HResult;
        }
    }

    /// <summary>Equivalent to QueryInterface.</summary>
    /// <param name="ppv">A variable that receives the desired interface pointer if the call succeeds; this value is <see langword="null"/> if the call fails.</param>
    /// <returns>One of the following values is returned: <see href="https://learn.microsoft.com/windows/win32/com/standard-return-values">standard return values</see>.</returns>
    internal unsafe global::Windows.Win32.Foundation.HRESULT QueryInterface<T>(out T* ppv) where T : unmanaged
    {
        // The IID is read from T's Guid attribute.
        global::System.Guid iid = typeof(T).GUID;

        void* pv;
        // ppv gets pv only on success; otherwise it is set to null.
        var retVal = QueryInterface(&iid, &pv);

        if (retVal.Succeeded)
        {
            ppv = (T*)pv;
        }
        else
        {
            ppv = null;
        }

        return retVal;
    }

    /// <summary>
    /// The managed contract that the native callbacks above forward to.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.Guid("56A86897-0AD4-11CE-B03A-0020AF0BA770")]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows5.0")]
    internal interface Interface
    {
        /// <summary>
        /// PreserveSig means the HRESULT is returned, never thrown.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        unsafe global::Windows.Win32.Foundation.HRESULT GetTime(long* pTime);

        /// <summary>
        /// The cookie is native-pointer-sized (nuint), so it is 32 bits in a 32-bit process and 64
        /// bits in a 64-bit one.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        unsafe global::Windows.Win32.Foundation.HRESULT AdviseTime(long baseTime, long streamTime, global::Windows.Win32.Foundation.HANDLE hEvent, nuint* pdwAdviseCookie);

        /// <summary>
        /// Same cookie type as AdviseTime, since either kind of notification can be cancelled with
        /// Unadvise.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        unsafe global::Windows.Win32.Foundation.HRESULT AdvisePeriodic(long startTime, long periodTime, global::Windows.Win32.Foundation.HANDLE hSemaphore, nuint* pdwAdviseCookie);

        /// <summary>
        /// Takes the cookie by value; no pointers are involved, so this member is not unsafe.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        global::Windows.Win32.Foundation.HRESULT Unadvise(nuint dwAdviseCookie);
    }

    /// <summary>Encapsulates a COM interface virtual method table.</summary>
    /// <remarks>
    /// <para>Each COM interface has a virtual method table and a group of related methods. Each method is identified by an index. To call a method, the client first obtains a pointer to the virtual method table and then uses that pointer with the index.</para>
    /// <para>> [!IMPORTANT] > The **IReferenceClock** interface is deprecated and should not be used. Use the **IMFPresentationTimeSource** and **IMFClockStateSink** interfaces instead. There are WinRT types that can be used as well, such as Windows.Media.MediaTimelineController and Windows.Media.Playback.MediaPlaybackSession.</para>
    /// <para>To learn more about this API, see <see href="https://learn.microsoft.com/windows/win32/api/Strmif/nl-strmif-ireferenceclock">IReferenceClock</see>.</para>
    /// </remarks>
    internal struct Vtbl
    {
        /// <summary>Returns pointers to supported interfaces. Inherited from IUnknown.</summary>
        /// <param name="This">Pointer to an instance of this interface.</param>
        /// <param name="riid">Reference to the identifier of the interface.</param>
        /// <param name="ppvObject">When this method returns successfully, contains a pointer to the requested interface.</param>
        /// <returns>
        /// <para>If the interface is supported, this function returns S_OK; otherwise, it returns E_NOINTERFACE.</para>
        /// <para><see href="https://learn.microsoft.com/windows/desktop/api/unknwn/nf-unknwn-iunknown-queryinterface(refiid_void)">Learn more about this API from learn.microsoft.com</see>.</para>
        /// </returns>
        internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.IReferenceClock*, global::System.Guid*, void**, global::Windows.Win32.Foundation.HRESULT> QueryInterface_1;

        /// <summary>Increments the reference count for an interface pointer to a COM object. You should call this method whenever you make a copy of an interface pointer. Inherited from IUnknown.</summary>
        /// <param name="This">Pointer to the <c>IReferenceClock</c> interface.</param>
        /// <returns><para>Returns the new reference count, which is useful only for diagnostic or test purposes, not for production use.</para> <para>#### Examples</para> <para>For examples that use <c>IUnknown</c>, see About <see href="https://docs.microsoft.com/windows/desktop/api/unknwn/nn-unknwn-iunknown">IUnknown</see>.</para> <para><see href="https://learn.microsoft.com/windows/desktop/api/unknwn/nf-unknwn-iunknown-addref">Learn more about this API from learn.microsoft.com</see>.</para></returns>
        internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.IReferenceClock*, uint> AddRef_2;

        /// <summary>Decrements the reference count for an interface on a COM object. You should call this method whenever you finish using an interface pointer. When the reference count on the COM object reaches zero, the object is freed from memory. Inherited from IUnknown.</summary>
        /// <param name="This">Pointer to the <c>IReferenceClock</c> interface.</param>
        /// <returns><para>Returns the new reference count, which is useful only for diagnostic or test purposes, not for production use.</para> <para>#### Examples</para> <para>For examples that use <c>IUnknown</c>, see About <see href="https://docs.microsoft.com/windows/desktop/api/unknwn/nn-unknwn-iunknown">IUnknown</see>.</para> <para><see href="https://learn.microsoft.com/windows/desktop/api/unknwn/nf-unknwn-iunknown-release">Learn more about this API from learn.microsoft.com</see>.</para></returns>
        internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.IReferenceClock*, uint> Release_3;

        /// <summary>Retrieves the current reference time.</summary>
        /// <param name="This">Pointer to an instance of this interface.</param>
        /// <param name="pTime">A variable that receives the current reference time. The reference time is the present time as measured by the clock.</param>
        /// <returns>
        /// <para>If successful, returns S_OK. If the function failed, returns an <c>HRESULT</c>.</para>
        /// <para><see href="https://learn.microsoft.com/windows/desktop/api/strmif/nf-strmif-ireferenceclock-gettime">Learn more about this API from learn.microsoft.com</see>.</para>
        /// </returns>
        internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.IReferenceClock*, long*, global::Windows.Win32.Foundation.HRESULT> GetTime_4;

        /// <summary>Sets a one-shot notification to occur once at a specified reference time.</summary>
        /// <param name="This">Pointer to an instance of this interface.</param>
        /// <param name="baseTime">A reference time for the event. The reference time is specified in 100-nanosecond units (0.0000001 seconds).</param>
        /// <param name="streamTime">An offset from the reference time. This time is specified in 100-nanosecond units.</param>
        /// <param name="hEvent">A handle to an event object.</param>
        /// <param name="pdwAdviseCookie">A variable that receives an identifier used to cancel the notification. For more information, see remarks.</param>
        /// <returns>
        /// <para>If successful, returns S_OK. If the function failed, returns an <c>HRESULT</c>.</para>
        /// <para><see href="https://learn.microsoft.com/windows/desktop/api/strmif/nf-strmif-ireferenceclock-advisetime">Learn more about this API from learn.microsoft.com</see>.</para>
        /// </returns>
        internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.IReferenceClock*, long, long, global::Windows.Win32.Foundation.HANDLE, nuint*, global::Windows.Win32.Foundation.HRESULT> AdviseTime_5;

        /// <summary>Sets a periodic notification, beginning at a specified reference time.</summary>
        /// <param name="This">Pointer to an instance of this interface.</param>
        /// <param name="startTime">The first valid time for a periodic event.</param>
        /// <param name="periodTime">The time between periodic events. The time is specified in 100-nanosecond units.</param>
        /// <param name="hSemaphore">A handle to a semaphore object.</param>
        /// <param name="pdwAdviseCookie">A variable receives an identifier that can be used to cancel the notification. For more information, see the Remarks section.</param>
        /// <returns>
        /// <para>If successful, returns S_OK. If the function failed, returns an <c>HRESULT</c>.</para>
        /// <para><see href="https://learn.microsoft.com/windows/desktop/api/strmif/nf-strmif-ireferenceclock-adviseperiodic">Learn more about this API from learn.microsoft.com</see>.</para>
        /// </returns>
        internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.IReferenceClock*, long, long, global::Windows.Win32.Foundation.HANDLE, nuint*, global::Windows.Win32.Foundation.HRESULT> AdvisePeriodic_6;

        /// <summary>Cancels a previously scheduled event or periodic timer.</summary>
        /// <param name="This">Pointer to an instance of this interface.</param>
        /// <param name="dwAdviseCookie">The notification identifier was returned by the <c>IReferenceClock::AdvisePeriodic</c> or <c>IReferenceClock::AdviseTime</c> method.</param>
        /// <returns>
        /// <para>If successful, returns S_OK. If the function failed, returns an <c>HRESULT</c>.</para>
        /// <para><see href="https://learn.microsoft.com/windows/desktop/api/strmif/nf-strmif-ireferenceclock-unadvise">Learn more about this API from learn.microsoft.com</see>.</para>
        /// </returns>
        internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.IReferenceClock*, nuint, global::Windows.Win32.Foundation.HRESULT> Unadvise_7;
    }
}
#endregion
