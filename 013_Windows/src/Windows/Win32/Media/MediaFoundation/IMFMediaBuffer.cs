using Windows.Win32.Foundation;

namespace Windows.Win32.Media.MediaFoundation;

    [global::System.Runtime.InteropServices.Guid("045FA593-8799-42B8-BC8D-8968C6453507")]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows6.0.6000")]
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
    internal unsafe partial struct IMFMediaBuffer :
        IVTable<IMFMediaBuffer, IMFMediaBuffer.Vtbl>, IVTable, IComIID
    {
        /// <summary>
        /// Only field, so the struct's address is the COM interface pointer and its first
        /// pointer-sized word is the vtable pointer; adding fields ahead of it would break that
        /// layout.
        /// </summary>
        private void** lpVtbl;

        /// <inheritdoc cref="IUnknown.QueryInterface" />
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal HRESULT QueryInterface(in global::System.Guid riid, out void* ppvObject)
        {
            // Pinning both out and in arguments gives stable addresses for the duration of the
            // native call; the pointers must not be kept after the fixed block ends.
            fixed (void** ppvObjectLocal = &ppvObject)
            fixed (global::System.Guid* riidLocal = &riid)
            {
                return QueryInterface(riidLocal, ppvObjectLocal);
            }
        }

        /// <summary>Gives the caller access to the memory in the buffer.</summary>
        /// <param name="ppbBuffer">Receives a pointer to the start of the buffer.</param>
        /// <param name="pcbMaxLength">[out, optional] Receives the maximum amount of data that can be written to the buffer. This parameter can be <see langword="null" />.</param>
        /// <param name="pcbCurrentLength">[out, optional] Receives the length of the valid data in the buffer, in bytes. This parameter can be <see langword="null" />.</param>
        /// <remarks>https://learn.microsoft.com/windows/win32/api/mfobjects/nf-mfobjects-imfmediabuffer-lock</remarks>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal HRESULT Lock(out byte* ppbBuffer, out uint pcbMaxLength, out uint pcbCurrentLength)
        {
            // All three out arguments are pinned together, so a caller can never pass null for the
            // optional lengths through this overload; use the single-argument overload to skip
            // them.
            fixed (uint* pcbCurrentLengthLocal = &pcbCurrentLength)
            fixed (uint* pcbMaxLengthLocal = &pcbMaxLength)
            fixed (byte** ppbBufferLocal = &ppbBuffer)
            {
                // The returned pointer stays valid only until the matching Unlock; the pinning
                // here covers just the out slots, not the buffer memory.
                return Lock(ppbBufferLocal, pcbMaxLengthLocal, pcbCurrentLengthLocal);
            }
        }

        /// <summary>Gives the caller access to the memory in the buffer.</summary>
        /// <param name="ppbBuffer">Receives a pointer to the start of the buffer.</param>
        /// <remarks>
        /// This overload passes <see langword="null" /> for the <c>pcbMaxLength</c> and <c>pcbCurrentLength</c> parameters.
        /// <para><see href="https://learn.microsoft.com/windows/win32/api/mfobjects/nf-mfobjects-imfmediabuffer-lock">Learn more about this API from learn.microsoft.com</see>.</para>
        /// </remarks>
        internal HRESULT Lock(out byte* ppbBuffer)
        {
            fixed (byte** ppbBufferLocal = &ppbBuffer)
            {
                // Null is passed for both optional length pointers, which the Lock contract
                // allows, so only the buffer start is returned.
                return Lock(ppbBufferLocal, null, null);
            }
        }

        /// <summary>
        /// Exported to native callers when a managed object implements Interface. It must never let
        /// an exception escape, so any exception is turned into its HResult and returned instead.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
        private static HRESULT Lock(IMFMediaBuffer* pThis, byte** ppbBuffer, [global::System.Runtime.InteropServices.Optional] uint* pcbMaxLength, [global::System.Runtime.InteropServices.Optional] uint* pcbCurrentLength)
        {
            // If the native pointer does not unwrap to a managed Interface object, that failure
            // HRESULT is returned and Lock is never reached.
            try { HRESULT hr = ComHelpers.UnwrapCCW<IMFMediaBuffer, Interface>(pThis, out var unwrappedResult); if (hr.Failed) return hr; return unwrappedResult.Lock(ppbBuffer, pcbMaxLength, pcbCurrentLength); } catch (global::System.Exception ex) { return (HRESULT)ex.HResult; }
        }

        /// <summary>Unlocks a buffer that was previously locked.</summary>
        /// <remarks>https://learn.microsoft.com/windows/win32/api/mfobjects/nf-mfobjects-imfmediabuffer-unlock</remarks>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
        private static HRESULT Unlock(IMFMediaBuffer* pThis)
        {
            // Unlock takes no arguments, so the only failures are an unwrap failure or an
            // exception thrown by the managed implementation.
            try { HRESULT hr = ComHelpers.UnwrapCCW<IMFMediaBuffer, Interface>(pThis, out var unwrappedResult); if (hr.Failed) return hr; return unwrappedResult.Unlock(); } catch (global::System.Exception ex) { return (HRESULT)ex.HResult; }
        }

        /// <summary>Retrieves the length of the valid data in the buffer.</summary>
        /// <param name="pcbCurrentLength">Receives the length of the valid data in the buffer, specified in bytes.</param>
        /// <remarks>https://learn.microsoft.com/windows/win32/api/mfobjects/nf-mfobjects-imfmediabuffer-getcurrentlength</remarks>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal HRESULT GetCurrentLength(out uint pcbCurrentLength)
        {
            fixed (uint* pcbCurrentLengthLocal = &pcbCurrentLength)
            {
                return GetCurrentLength(pcbCurrentLengthLocal);
            }
        }

        /// <summary>
        /// Same exception-to-HRESULT pattern as Lock; pcbCurrentLength is handed to the
        /// implementation unchecked, so a null pointer goes through as is.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
        private static HRESULT GetCurrentLength(IMFMediaBuffer* pThis, uint* pcbCurrentLength)
        {
            try { HRESULT hr = ComHelpers.UnwrapCCW<IMFMediaBuffer, Interface>(pThis, out var unwrappedResult); if (hr.Failed) return hr; return unwrappedResult.GetCurrentLength(pcbCurrentLength); } catch (global::System.Exception ex) { return (HRESULT)ex.HResult; }
        }

        /// <summary>Sets the length of the valid data in the buffer.</summary>
        /// <param name="cbCurrentLength">Length of the valid data in the buffer, in bytes.</param>
        /// <remarks>https://learn.microsoft.com/windows/win32/api/mfobjects/nf-mfobjects-imfmediabuffer-setcurrentlength</remarks>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
        private static HRESULT SetCurrentLength(IMFMediaBuffer* pThis, uint cbCurrentLength)
        {
            // cbCurrentLength is passed on without being compared against the maximum length; any
            // range check belongs to the implementation.
            try { HRESULT hr = ComHelpers.UnwrapCCW<IMFMediaBuffer, Interface>(pThis, out var unwrappedResult); if (hr.Failed) return hr; return unwrappedResult.SetCurrentLength(cbCurrentLength); } catch (global::System.Exception ex) { return (HRESULT)ex.HResult; }
        }

        /// <summary>Retrieves the maximum amount of data that can be contained in the buffer.</summary>
        /// <param name="pcbMaxLength">Receives the maximum length of the buffer data, in bytes.</param>
        /// <remarks>https://learn.microsoft.com/windows/win32/api/mfobjects/nf-mfobjects-imfmediabuffer-getmaxlength</remarks>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal HRESULT GetMaxLength(out uint pcbMaxLength)
        {
            fixed (uint* pcbMaxLengthLocal = &pcbMaxLength)
            {
                return GetMaxLength(pcbMaxLengthLocal);
            }
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
        private static HRESULT GetMaxLength(IMFMediaBuffer* pThis, uint* pcbMaxLength)
        {
            // Unwrap failure returns early with its own HRESULT, so the implementation never sees
            // a pointer from a mismatched object.
            try { HRESULT hr = ComHelpers.UnwrapCCW<IMFMediaBuffer, Interface>(pThis, out var unwrappedResult); if (hr.Failed) return hr; return unwrappedResult.GetMaxLength(pcbMaxLength); } catch (global::System.Exception ex) { return (HRESULT)ex.HResult; }

        }

        /// <inheritdoc cref="IUnknown.QueryInterface" />
        internal HRESULT QueryInterface<T>(out T* ppv) where T : unmanaged
        {
            // Depends on T carrying a Guid attribute; without one, typeof(T).GUID yields some
            // other identifier and the query asks for the wrong interface.
            var guid = typeof(T).GUID;
            void* ppvLocal;
            HRESULT hr = QueryInterface(&guid, &ppvLocal);
            if (hr.Succeeded)
            {
                // The cast is unchecked; it is correct only while T's Guid matches the interface
                // layout that T describes.
                ppv = (T*)ppvLocal;
            }
            else
            {
                // On failure the out pointer is set to null so callers never read whatever the
                // native call may have left in ppvLocal.
                ppv = default;
            }

            // The HRESULT is returned unchanged, so callers must test it before using ppv.
            return hr;
        }

        /// <summary>
        /// Same value as the Guid attribute on this struct; the two must stay identical or
        /// QueryInterface lookups and the COM wrapper will disagree about which interface this is.
        /// </summary>
        internal static readonly global::System.Guid IID_Guid = new global::System.Guid(0x045fa593, 0x8799, 0x42b8, 0xbc, 0x8d, 0x89, 0x68, 0xc6, 0x45, 0x35, 0x07);

        /// <summary>
        /// PreserveSig on every member keeps failure HRESULTs as return values instead of
        /// exceptions, which the exported wrappers rely on to pass codes straight back to native
        /// callers.
        /// </summary>
        [global::System.Runtime.InteropServices.ComImport]
        [global::System.Runtime.InteropServices.Guid("045FA593-8799-42B8-BC8D-8968C6453507")]
        [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
        [global::System.Runtime.Versioning.SupportedOSPlatform("windows6.0.6000")]
        internal interface Interface
        {
            /// <summary>Gives the caller access to the memory in the buffer.</summary>
            /// <param name="ppbBuffer">Receives a pointer to the start of the buffer.</param>
            /// <param name="pcbMaxLength">[out, optional] Receives the maximum amount of data that can be written to the buffer. This parameter can be <see langword="null" />.</param>
            /// <param name="pcbCurrentLength">[out, optional] Receives the length of the valid data in the buffer, in bytes. This parameter can be <see langword="null" />.</param>
            /// <remarks>https://learn.microsoft.com/windows/win32/api/mfobjects/nf-mfobjects-imfmediabuffer-lock</remarks>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            HRESULT Lock(byte** ppbBuffer, [global::System.Runtime.InteropServices.Optional] uint* pcbMaxLength, [global::System.Runtime.InteropServices.Optional] uint* pcbCurrentLength);

            /// <summary>Unlocks a buffer that was previously locked.</summary>
            /// <remarks>https://learn.microsoft.com/windows/win32/api/mfobjects/nf-mfobjects-imfmediabuffer-unlock</remarks>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            HRESULT Unlock();

            /// <summary>Retrieves the length of the valid data in the buffer.</summary>
            /// <param name="pcbCurrentLength">Receives the length of the valid data in the buffer, specified in bytes.</param>
            /// <remarks>https://learn.microsoft.com/windows/win32/api/mfobjects/nf-mfobjects-imfmediabuffer-getcurrentlength</remarks>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            HRESULT GetCurrentLength(uint* pcbCurrentLength);

            /// <summary>Sets the length of the valid data in the buffer.</summary>
            /// <param name="cbCurrentLength">Length of the valid data in the buffer, in bytes.</param>
            /// <remarks>https://learn.microsoft.com/windows/win32/api/mfobjects/nf-mfobjects-imfmediabuffer-setcurrentlength</remarks>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            HRESULT SetCurrentLength(uint cbCurrentLength);

            /// <summary>Retrieves the maximum amount of data that can be contained in the buffer.</summary>
            /// <param name="pcbMaxLength">Receives the maximum length of the buffer data, in bytes.</param>
            /// <remarks>https://learn.microsoft.com/windows/win32/api/mfobjects/nf-mfobjects-imfmediabuffer-getmaxlength</remarks>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            HRESULT GetMaxLength(uint* pcbMaxLength);
        }

        /// <summary>
        /// Field order is the COM slot order: the three IUnknown slots come first, then the methods
        /// in their declared order. Inserting, removing or reordering a field shifts every later
        /// slot and calls the wrong native function.
        /// </summary>
        internal struct Vtbl
        {
            /// <summary>
            /// Numeric suffixes record the slot index, starting at 1, which helps keep this list
            /// aligned with the native interface.
            /// </summary>
            internal delegate* unmanaged[Stdcall]<IMFMediaBuffer*, global::System.Guid*, void**, HRESULT> QueryInterface_1;
            internal delegate* unmanaged[Stdcall]<IMFMediaBuffer*, uint> AddRef_2;
            internal delegate* unmanaged[Stdcall]<IMFMediaBuffer*, uint> Release_3;
            internal delegate* unmanaged[Stdcall]<IMFMediaBuffer*, byte**, uint*, uint*, HRESULT> Lock_4;
            internal delegate* unmanaged[Stdcall]<IMFMediaBuffer*, HRESULT> Unlock_5;
            internal delegate* unmanaged[Stdcall]<IMFMediaBuffer*, uint*, HRESULT> GetCurrentLength_6;
            internal delegate* unmanaged[Stdcall]<IMFMediaBuffer*, uint, HRESULT> SetCurrentLength_7;
            internal delegate* unmanaged[Stdcall]<IMFMediaBuffer*, uint*, HRESULT> GetMaxLength_8;
        }
    }
