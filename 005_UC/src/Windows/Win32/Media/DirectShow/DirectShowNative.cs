/*
 * Declares the DirectShow IPin and IEnumPins COM interfaces so managed code can call native pins
 * and native code can call managed implementations. Each struct holds only a vtable pointer, and
 * its Vtbl lists unmanaged function pointers in COM slot order, starting with the three IUnknown
 * entries. Managed callers use overloads that pin in, out and ref arguments with fixed and forward
 * raw pointers. Native callers land in the private UnmanagedCallersOnly statics, which use
 * ComHelpers.UnwrapCCW to find the managed Interface implementation, forward the arguments
 * unchanged and turn exceptions into HRESULTs. The Guid attributes and IID_Guid fields must name
 * the same identifiers.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using Windows.Win32.Foundation;
using Windows.Win32.Media.MediaFoundation;
using Windows.Win32.System.Com;

namespace Windows.Win32.Media.DirectShow
{
    // Definition for IPin COM interface
    [global::System.Runtime.InteropServices.Guid("56A86891-0AD4-11CE-B03A-0020AF0BA770")]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows5.0")]
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal unsafe partial struct IPin : IVTable<global::Windows.Win32.Media.DirectShow.IPin, global::Windows.Win32.Media.DirectShow.IPin.Vtbl>, IVTable, IComIID
    {
        /// <summary>
        /// This is the only field and sits at offset zero, so a pointer to this struct is a COM
        /// interface pointer whose first word is the vtable address. Adding a field before it or
        /// changing its type would break every native caller that reads the table from the start of
        /// the object.
        /// </summary>
        private void** lpVtbl;

        /// <summary>
        /// Each field of this struct is one slot of the native IPin vtable. The numeric suffix is
        /// the one-based slot, so Connect_4 is the fourth pointer, at byte offset 3 × 8 = 24 in a
        /// 64-bit process. Reordering, inserting or removing a field shifts every later slot, and
        /// native calls would then land on the wrong method.
        /// </summary>
        internal struct Vtbl
        {
            /// <summary>
            /// Slots one to three are the IUnknown members that every COM vtable starts with. Each
            /// slot, here and below, takes the interface pointer itself as its first argument.
            /// </summary>
            internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.DirectShow.IPin*, global::System.Guid*, void**, global::Windows.Win32.Foundation.HRESULT> QueryInterface_1;

            /// <summary>
            /// Returns the new reference count as a plain uint, not an HRESULT.
            /// </summary>
            internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.DirectShow.IPin*, uint> AddRef_2;

            /// <summary>
            /// Like AddRef, returns the remaining count. By COM reference counting, the object may
            /// be freed once that count reaches zero, so the pointer must not be used after the
            /// last Release.
            /// </summary>
            internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.DirectShow.IPin*, uint> Release_3;

            // IPin specific methods
            internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.DirectShow.IPin*, global::Windows.Win32.Media.DirectShow.IPin*, global::Windows.Win32.Media.MediaFoundation.AM_MEDIA_TYPE*, global::Windows.Win32.Foundation.HRESULT> Connect_4;

            /// <summary>
            /// Takes the connecting pin and a media type pointer, the same argument shape as
            /// Connect_4 in the slot before it.
            /// </summary>
            internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.DirectShow.IPin*, global::Windows.Win32.Media.DirectShow.IPin*, global::Windows.Win32.Media.MediaFoundation.AM_MEDIA_TYPE*, global::Windows.Win32.Foundation.HRESULT> ReceiveConnection_5;

            /// <summary>
            /// Takes only the interface pointer. EndOfStream_15, BeginFlush_16 and EndFlush_17 have
            /// this same parameterless shape.
            /// </summary>
            internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.DirectShow.IPin*, global::Windows.Win32.Foundation.HRESULT> Disconnect_6;

            /// <summary>
            /// The second parameter is an IPin** out-slot into which the callee writes a pin
            /// pointer.
            /// </summary>
            internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.DirectShow.IPin*, global::Windows.Win32.Media.DirectShow.IPin**, global::Windows.Win32.Foundation.HRESULT> ConnectedTo_7;

            /// <summary>
            /// The callee fills the AM_MEDIA_TYPE behind this pointer, which is what lets the out
            /// overload of ConnectionMediaType further down work.
            /// </summary>
            internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.DirectShow.IPin*, global::Windows.Win32.Media.MediaFoundation.AM_MEDIA_TYPE*, global::Windows.Win32.Foundation.HRESULT> ConnectionMediaType_8;

            /// <summary>
            /// The callee writes into PIN_INFO*. QueryPinInfo(out PIN_INFO) below supplies that
            /// address from the caller's pinned variable.
            /// </summary>
            internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.DirectShow.IPin*, global::Windows.Win32.Media.DirectShow.PIN_INFO*, global::Windows.Win32.Foundation.HRESULT> QueryPinInfo_9;

            /// <summary>
            /// The callee writes the pin's direction through the PIN_DIRECTION pointer.
            /// </summary>
            internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.DirectShow.IPin*, global::Windows.Win32.Media.DirectShow.PIN_DIRECTION*, global::Windows.Win32.Foundation.HRESULT> QueryDirection_10;

            /// <summary>
            /// The callee writes a string pointer through PWSTR*, so only a pointer travels back,
            /// not the characters.
            /// </summary>
            internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.DirectShow.IPin*, global::Windows.Win32.Foundation.PWSTR*, global::Windows.Win32.Foundation.HRESULT> QueryId_11;

            /// <summary>
            /// Takes a single media type pointer, the same type ReceiveConnection_5 uses.
            /// </summary>
            internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.DirectShow.IPin*, global::Windows.Win32.Media.MediaFoundation.AM_MEDIA_TYPE*, global::Windows.Win32.Foundation.HRESULT> QueryAccept_12;

            /// <summary>
            /// The callee writes an IEnumMediaTypes interface pointer through the double pointer.
            /// </summary>
            internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.DirectShow.IPin*, global::Windows.Win32.Media.DirectShow.IEnumMediaTypes**, global::Windows.Win32.Foundation.HRESULT> EnumMediaTypes_13;

            /// <summary>
            /// Takes an optional IPin array pointer and a uint* count. The count can be both read
            /// and written, which is why the managed overload passes it by ref.
            /// </summary>
            internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.DirectShow.IPin*, global::Windows.Win32.Media.DirectShow.IPin**, uint*, global::Windows.Win32.Foundation.HRESULT> QueryInternalConnections_14;

            internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.DirectShow.IPin*, global::Windows.Win32.Foundation.HRESULT> EndOfStream_15;

            internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.DirectShow.IPin*, global::Windows.Win32.Foundation.HRESULT> BeginFlush_16;

            internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.DirectShow.IPin*, global::Windows.Win32.Foundation.HRESULT> EndFlush_17;

            /// <summary>
            /// This is the last slot, 18. It passes two 64-bit integers and a double by value, so
            /// neither side needs any pinning.
            /// </summary>
            internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.DirectShow.IPin*, long, long, double, global::Windows.Win32.Foundation.HRESULT> NewSegment_18;
        }

        /// <summary>
        /// Builds the same identifier as the Guid attribute from its numeric parts, so 0x56A86891
        /// matches the attribute's first group. Any change to one must be made to the other, or
        /// code that reads the identifier one way will not match code that reads it the other way.
        /// </summary>
        internal static readonly global::System.Guid IID_Guid = new(0x56A86891, 0x0AD4, 0x11CE, 0xB0, 0x3A, 0x00, 0x20, 0xAF, 0x0B, 0xA7, 0x70);

        /// <summary>
        /// Managed view of IPin that a managed pin implements. InterfaceIsIUnknown places its
        /// methods after the three IUnknown slots. PreserveSig on every method makes results come
        /// back as HRESULT values, not as thrown exceptions. The private statics below route native
        /// calls to an object implementing this interface.
        /// </summary>
        [global::System.Runtime.InteropServices.ComImport]
        [global::System.Runtime.InteropServices.Guid("56A86891-0AD4-11CE-B03A-0020AF0BA770")]
        [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
        [global::System.Runtime.Versioning.SupportedOSPlatform("windows5.0")]
        internal interface Interface
        {
            /// <inheritdoc cref="Windows.Win32.Media.DirectShow.IPin.Connect(Windows.Win32.Media.DirectShow.IPin*, Windows.Win32.Media.MediaFoundation.AM_MEDIA_TYPE*)"/>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe global::Windows.Win32.Foundation.HRESULT Connect(global::Windows.Win32.Media.DirectShow.IPin* pReceivePin, [global::System.Runtime.InteropServices.Optional] global::Windows.Win32.Media.MediaFoundation.AM_MEDIA_TYPE* pmt);

            /// <inheritdoc cref="Windows.Win32.Media.DirectShow.IPin.ReceiveConnection(Windows.Win32.Media.DirectShow.IPin*, Windows.Win32.Media.MediaFoundation.AM_MEDIA_TYPE*)"/>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe global::Windows.Win32.Foundation.HRESULT ReceiveConnection(global::Windows.Win32.Media.DirectShow.IPin* pConnector, global::Windows.Win32.Media.MediaFoundation.AM_MEDIA_TYPE* pmt);

            /// <inheritdoc cref="Windows.Win32.Media.DirectShow.IPin.Disconnect"/>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            global::Windows.Win32.Foundation.HRESULT Disconnect();

            /// <inheritdoc cref="Windows.Win32.Media.DirectShow.IPin.ConnectedTo(Windows.Win32.Media.DirectShow.IPin**)"/>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe global::Windows.Win32.Foundation.HRESULT ConnectedTo(global::Windows.Win32.Media.DirectShow.IPin** pPin);

            /// <inheritdoc cref="Windows.Win32.Media.DirectShow.IPin.ConnectionMediaType(Windows.Win32.Media.MediaFoundation.AM_MEDIA_TYPE*)"/>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe global::Windows.Win32.Foundation.HRESULT ConnectionMediaType(global::Windows.Win32.Media.MediaFoundation.AM_MEDIA_TYPE* pmt);

            /// <inheritdoc cref="Windows.Win32.Media.DirectShow.IPin.QueryPinInfo(Windows.Win32.Media.DirectShow.PIN_INFO*)"/>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe global::Windows.Win32.Foundation.HRESULT QueryPinInfo(global::Windows.Win32.Media.DirectShow.PIN_INFO* pInfo);

            /// <inheritdoc cref="Windows.Win32.Media.DirectShow.IPin.QueryDirection(Windows.Win32.Media.DirectShow.PIN_DIRECTION*)"/>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe global::Windows.Win32.Foundation.HRESULT QueryDirection(global::Windows.Win32.Media.DirectShow.PIN_DIRECTION* pPinDir);

            /// <inheritdoc cref="Windows.Win32.Media.DirectShow.IPin.QueryId(Windows.Win32.Foundation.PWSTR*)"/>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe global::Windows.Win32.Foundation.HRESULT QueryId(global::Windows.Win32.Foundation.PWSTR* Id);

            /// <inheritdoc cref="Windows.Win32.Media.DirectShow.IPin.QueryAccept(Windows.Win32.Media.MediaFoundation.AM_MEDIA_TYPE*)"/>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe global::Windows.Win32.Foundation.HRESULT QueryAccept(global::Windows.Win32.Media.MediaFoundation.AM_MEDIA_TYPE* pmt);

            /// <inheritdoc cref="Windows.Win32.Media.DirectShow.IPin.EnumMediaTypes(Windows.Win32.Media.DirectShow.IEnumMediaTypes**)"/>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe global::Windows.Win32.Foundation.HRESULT EnumMediaTypes(global::Windows.Win32.Media.DirectShow.IEnumMediaTypes** ppEnum);

            /// <inheritdoc cref="Windows.Win32.Media.DirectShow.IPin.QueryInternalConnections(Windows.Win32.Media.DirectShow.IPin**, uint*)"/>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe global::Windows.Win32.Foundation.HRESULT QueryInternalConnections([global::System.Runtime.InteropServices.Optional] global::Windows.Win32.Media.DirectShow.IPin** apPin, uint* nPin);

            /// <inheritdoc cref="Windows.Win32.Media.DirectShow.IPin.EndOfStream"/>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            global::Windows.Win32.Foundation.HRESULT EndOfStream();

            /// <inheritdoc cref="Windows.Win32.Media.DirectShow.IPin.BeginFlush"/>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            global::Windows.Win32.Foundation.HRESULT BeginFlush();

            /// <inheritdoc cref="Windows.Win32.Media.DirectShow.IPin.EndFlush"/>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            global::Windows.Win32.Foundation.HRESULT EndFlush();

            /// <inheritdoc cref="Windows.Win32.Media.DirectShow.IPin.NewSegment(long, long, double)"/>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            global::Windows.Win32.Foundation.HRESULT NewSegment(long tStart, long tStop, double dRate);
        }

        /// <summary>
        /// QueryInterface overload that takes the IID by in-reference and returns the result by
        /// out. Priority 1 makes the compiler pick it over the raw-pointer overload when a call
        /// could bind to either.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal unsafe global::Windows.Win32.Foundation.HRESULT QueryInterface(in global::System.Guid riid, out void* ppvObject)
        {
            // Pins the caller's out variable so its address stays fixed while the callee writes
            // the interface pointer into it.
            fixed (void** __ppvObject_local = &ppvObject)
            {
                // Also pins the IID. Both pins end with these blocks, so the callee must not keep
                // either address after it returns.
                fixed (global::System.Guid* __riid_local = &riid)
                {
                    // Forwards both pinned addresses to the raw-pointer QueryInterface and returns
                    // its HRESULT unchanged.
                    return this.QueryInterface(__riid_local, __ppvObject_local);
                }
            }
        }

        /// <inheritdoc cref="global::Windows.Win32.Media.DirectShow.IPin.Connect(global::Windows.Win32.Media.DirectShow.IPin*, AM_MEDIA_TYPE*)"/>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe global::Windows.Win32.Foundation.HRESULT Connect(global::Windows.Win32.Media.DirectShow.IPin* pThis, global::Windows.Win32.Media.DirectShow.IPin* pReceivePin, [global::System.Runtime.InteropServices.Optional] global::Windows.Win32.Media.MediaFoundation.AM_MEDIA_TYPE* pmt)
        {
            // Native code reaches this entry point through a vtable built for a managed IPin. The
            // whole body sits in try because an exception cannot propagate out of an
            // UnmanagedCallersOnly method into native code; it would end the process instead.
            try
            {
                // ComHelpers.UnwrapCCW maps the raw pThis back to the managed IPin.Interface
                // object and reports through its HRESULT whether that succeeded.
                HRESULT hrUnwrap = ComHelpers.UnwrapCCW<IPin, IPin.Interface>(pThis, out var ___this);
                // When the unwrap fails, ___this is never touched and the unwrap's own failure
                // code is returned to the native caller.
                if (hrUnwrap.Failed)
                    return hrUnwrap;

                // Passes pReceivePin and the optional pmt through untouched, so a null pmt reaches
                // the implementation as null.
                return ___this.Connect(pReceivePin, pmt);
            }
            catch (Exception ___ex)
            {
                // Turns any exception into its HResult, so an exception carrying E_FAIL reaches
                // the native caller as E_FAIL and no managed exception crosses the boundary.
                return (global::Windows.Win32.Foundation.HRESULT)___ex.HResult;
            }
        }

        /// <summary>
        /// ReceiveConnection overload that takes the media type by in-reference. It still hands the
        /// callee a raw AM_MEDIA_TYPE pointer, pinned for the duration of the call.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal unsafe global::Windows.Win32.Foundation.HRESULT ReceiveConnection(global::Windows.Win32.Media.DirectShow.IPin* pConnector, in global::Windows.Win32.Media.MediaFoundation.AM_MEDIA_TYPE pmt)
        {
            // Pins pmt so its address cannot move while the callee reads through it.
            fixed (global::Windows.Win32.Media.MediaFoundation.AM_MEDIA_TYPE* __pmt_local = &pmt)
            {
                // Calls the raw-pointer ReceiveConnection and passes its HRESULT back unchanged.
                return this.ReceiveConnection(pConnector, __pmt_local);
            }
        }

        /// <inheritdoc cref="global::Windows.Win32.Media.DirectShow.IPin.ReceiveConnection(global::Windows.Win32.Media.DirectShow.IPin*, AM_MEDIA_TYPE*)"/>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe global::Windows.Win32.Foundation.HRESULT ReceiveConnection(global::Windows.Win32.Media.DirectShow.IPin* pThis, global::Windows.Win32.Media.DirectShow.IPin* pConnector, global::Windows.Win32.Media.MediaFoundation.AM_MEDIA_TYPE* pmt)
        {
            // Same dispatch steps as Connect: unwrap pThis, forward the call, and turn any
            // exception into an HRESULT.
            try
            {
                HRESULT hrUnwrap = ComHelpers.UnwrapCCW<IPin, IPin.Interface>(pThis, out var ___this);
                if (hrUnwrap.Failed)
                    return hrUnwrap;

                // Forwards pConnector and pmt exactly as received. Unlike Connect, pmt carries no
                // Optional attribute here.
                return ___this.ReceiveConnection(pConnector, pmt);
            }
            catch (Exception ___ex)
            {
                // As in every static entry point in this file, the exception's HResult becomes the
                // return value.
                return (global::Windows.Win32.Foundation.HRESULT)___ex.HResult;
            }
        }

        /// <inheritdoc cref="global::Windows.Win32.Media.DirectShow.IPin.Disconnect"/>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe global::Windows.Win32.Foundation.HRESULT Disconnect(global::Windows.Win32.Media.DirectShow.IPin* pThis)
        {
            // Apart from the exception path, the only results are the unwrap status and the
            // HRESULT the managed Disconnect returns, since there are no arguments to pass.
            try
            {
                HRESULT hrUnwrap = ComHelpers.UnwrapCCW<IPin, IPin.Interface>(pThis, out var ___this);
                if (hrUnwrap.Failed)
                    return hrUnwrap;

                // Returns whatever HRESULT the managed Disconnect gives, success codes other than
                // S_OK included.
                return ___this.Disconnect();
            }
            catch (Exception ___ex)
            {
                return (global::Windows.Win32.Foundation.HRESULT)___ex.HResult;
            }
        }

        /// <inheritdoc cref="global::Windows.Win32.Media.DirectShow.IPin.ConnectedTo(global::Windows.Win32.Media.DirectShow.IPin**)"/>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe global::Windows.Win32.Foundation.HRESULT ConnectedTo(global::Windows.Win32.Media.DirectShow.IPin* pThis, global::Windows.Win32.Media.DirectShow.IPin** pPin)
        {
            // The pin pointer written through pPin comes from the managed implementation; this
            // wrapper adds nothing to it.
            try
            {
                HRESULT hrUnwrap = ComHelpers.UnwrapCCW<IPin, IPin.Interface>(pThis, out var ___this);
                if (hrUnwrap.Failed)
                    return hrUnwrap;

                // Hands pPin over as a raw IPin**, so the implementation writes the result slot
                // itself.
                return ___this.ConnectedTo(pPin);
            }
            catch (Exception ___ex)
            {
                return (global::Windows.Win32.Foundation.HRESULT)___ex.HResult;
            }
        }

        /// <summary>
        /// ConnectionMediaType overload for managed callers. The caller supplies an AM_MEDIA_TYPE
        /// variable, and this method pins it so the callee fills it in place.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal unsafe global::Windows.Win32.Foundation.HRESULT ConnectionMediaType(out global::Windows.Win32.Media.MediaFoundation.AM_MEDIA_TYPE pmt)
        {
            // Takes the address of the out parameter and keeps it fixed for as long as the inner
            // call runs.
            fixed (global::Windows.Win32.Media.MediaFoundation.AM_MEDIA_TYPE* __pmt_local = &pmt)
            {
                // Check the returned HRESULT before reading pmt. Pinning the out parameter
                // satisfies C#'s definite-assignment rule whether or not the callee wrote
                // anything.
                return this.ConnectionMediaType(__pmt_local);
            }
        }

        /// <inheritdoc cref="global::Windows.Win32.Media.DirectShow.IPin.ConnectionMediaType(AM_MEDIA_TYPE*)"/>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe global::Windows.Win32.Foundation.HRESULT ConnectionMediaType(global::Windows.Win32.Media.DirectShow.IPin* pThis, global::Windows.Win32.Media.MediaFoundation.AM_MEDIA_TYPE* pmt)
        {
            // Native-side entry for ConnectionMediaType, using the same unwrap, forward and catch
            // steps as the other statics.
            try
            {
                HRESULT hrUnwrap = ComHelpers.UnwrapCCW<IPin, IPin.Interface>(pThis, out var ___this);
                if (hrUnwrap.Failed)
                    return hrUnwrap;

                // pmt is caller-supplied storage and is passed straight to the implementation.
                return ___this.ConnectionMediaType(pmt);
            }
            catch (Exception ___ex)
            {
                return (global::Windows.Win32.Foundation.HRESULT)___ex.HResult;
            }
        }

        /// <summary>
        /// QueryPinInfo overload for managed callers, with the same pin-and-forward shape as the
        /// ConnectionMediaType overload.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal unsafe global::Windows.Win32.Foundation.HRESULT QueryPinInfo(out global::Windows.Win32.Media.DirectShow.PIN_INFO pInfo)
        {
            // Pins the caller's PIN_INFO so the callee writes directly into that variable.
            fixed (global::Windows.Win32.Media.DirectShow.PIN_INFO* __pInfo_local = &pInfo)
            {
                // Returns the callee's HRESULT. On failure, pInfo holds whatever the callee left
                // there.
                return this.QueryPinInfo(__pInfo_local);
            }
        }

        /// <inheritdoc cref="global::Windows.Win32.Media.DirectShow.IPin.QueryPinInfo(PIN_INFO*)"/>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe global::Windows.Win32.Foundation.HRESULT QueryPinInfo(global::Windows.Win32.Media.DirectShow.IPin* pThis, global::Windows.Win32.Media.DirectShow.PIN_INFO* pInfo)
        {
            // Native-side entry for QueryPinInfo.
            try
            {
                HRESULT hrUnwrap = ComHelpers.UnwrapCCW<IPin, IPin.Interface>(pThis, out var ___this);
                if (hrUnwrap.Failed)
                    return hrUnwrap;

                // Forwards the PIN_INFO pointer unchanged to the managed QueryPinInfo.
                return ___this.QueryPinInfo(pInfo);
            }
            catch (Exception ___ex)
            {
                return (global::Windows.Win32.Foundation.HRESULT)___ex.HResult;
            }
        }

        /// <summary>
        /// QueryDirection overload that returns the pin direction through a pinned out variable.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal unsafe global::Windows.Win32.Foundation.HRESULT QueryDirection(out global::Windows.Win32.Media.DirectShow.PIN_DIRECTION pPinDir)
        {
            // Pins pPinDir so its address stays valid until the inner call returns.
            fixed (global::Windows.Win32.Media.DirectShow.PIN_DIRECTION* __pPinDir_local = &pPinDir)
            {
                // Read pPinDir only after checking the result, for the same definite-assignment
                // reason as ConnectionMediaType.
                return this.QueryDirection(__pPinDir_local);
            }
        }

        /// <inheritdoc cref="global::Windows.Win32.Media.DirectShow.IPin.QueryDirection(PIN_DIRECTION*)"/>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe global::Windows.Win32.Foundation.HRESULT QueryDirection(global::Windows.Win32.Media.DirectShow.IPin* pThis, global::Windows.Win32.Media.DirectShow.PIN_DIRECTION* pPinDir)
        {
            // Native-side entry for QueryDirection.
            try
            {
                HRESULT hrUnwrap = ComHelpers.UnwrapCCW<IPin, IPin.Interface>(pThis, out var ___this);
                if (hrUnwrap.Failed)
                    return hrUnwrap;

                // Passes the direction pointer on so the managed implementation writes the value
                // itself.
                return ___this.QueryDirection(pPinDir);
            }
            catch (Exception ___ex)
            {
                return (global::Windows.Win32.Foundation.HRESULT)___ex.HResult;
            }
        }

        /// <summary>
        /// QueryId overload for managed callers. Only the PWSTR value lands in Id, and that value
        /// is a pointer to characters, not the characters themselves.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal unsafe global::Windows.Win32.Foundation.HRESULT QueryId(out global::Windows.Win32.Foundation.PWSTR Id)
        {
            // Pins the caller's PWSTR variable so the callee can store a string pointer into it.
            fixed (global::Windows.Win32.Foundation.PWSTR* __Id_local = &Id)
            {
                // Returns the raw-pointer QueryId's HRESULT unchanged.
                return this.QueryId(__Id_local);
            }
        }

        /// <inheritdoc cref="global::Windows.Win32.Media.DirectShow.IPin.QueryId(PWSTR*)"/>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe global::Windows.Win32.Foundation.HRESULT QueryId(global::Windows.Win32.Media.DirectShow.IPin* pThis, global::Windows.Win32.Foundation.PWSTR* Id)
        {
            // Native-side entry for QueryId.
            try
            {
                HRESULT hrUnwrap = ComHelpers.UnwrapCCW<IPin, IPin.Interface>(pThis, out var ___this);
                if (hrUnwrap.Failed)
                    return hrUnwrap;

                // Forwards the PWSTR* so the implementation writes the string pointer directly to
                // the native caller's slot.
                return ___this.QueryId(Id);
            }
            catch (Exception ___ex)
            {
                return (global::Windows.Win32.Foundation.HRESULT)___ex.HResult;
            }
        }

        /// <summary>
        /// QueryAccept overload that takes the media type by in-reference and pins it, as the
        /// ReceiveConnection overload does.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal unsafe global::Windows.Win32.Foundation.HRESULT QueryAccept(in global::Windows.Win32.Media.MediaFoundation.AM_MEDIA_TYPE pmt)
        {
            // Pins pmt so the callee gets a stable address.
            fixed (global::Windows.Win32.Media.MediaFoundation.AM_MEDIA_TYPE* __pmt_local = &pmt)
            {
                // Returns the raw-pointer QueryAccept's HRESULT unchanged.
                return this.QueryAccept(__pmt_local);
            }
        }

        /// <inheritdoc cref="global::Windows.Win32.Media.DirectShow.IPin.QueryAccept(AM_MEDIA_TYPE*)"/>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe global::Windows.Win32.Foundation.HRESULT QueryAccept(global::Windows.Win32.Media.DirectShow.IPin* pThis, global::Windows.Win32.Media.MediaFoundation.AM_MEDIA_TYPE* pmt)
        {
            // Native-side entry for QueryAccept.
            try
            {
                HRESULT hrUnwrap = ComHelpers.UnwrapCCW<IPin, IPin.Interface>(pThis, out var ___this);
                if (hrUnwrap.Failed)
                    return hrUnwrap;

                // Passes pmt as received to the managed QueryAccept and returns its HRESULT as is.
                return ___this.QueryAccept(pmt);
            }
            catch (Exception ___ex)
            {
                return (global::Windows.Win32.Foundation.HRESULT)___ex.HResult;
            }
        }

        /// <inheritdoc cref="global::Windows.Win32.Media.DirectShow.IPin.EnumMediaTypes(global::Windows.Win32.Media.DirectShow.IEnumMediaTypes**)"/>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe global::Windows.Win32.Foundation.HRESULT EnumMediaTypes(global::Windows.Win32.Media.DirectShow.IPin* pThis, global::Windows.Win32.Media.DirectShow.IEnumMediaTypes** ppEnum)
        {
            // Native-side entry for EnumMediaTypes. The enumerator pointer comes back through
            // ppEnum, which the implementation writes.
            try
            {
                HRESULT hrUnwrap = ComHelpers.UnwrapCCW<IPin, IPin.Interface>(pThis, out var ___this);
                if (hrUnwrap.Failed)
                    return hrUnwrap;

                // Forwards ppEnum unchanged, so the native caller's own slot is the one that gets
                // filled.
                return ___this.EnumMediaTypes(ppEnum);
            }
            catch (Exception ___ex)
            {
                return (global::Windows.Win32.Foundation.HRESULT)___ex.HResult;
            }
        }

        /// <summary>
        /// In this overload apPin stays a raw pointer while nPin becomes ref, because the count may
        /// be both read and written. Passing null for apPin is allowed, as marked by the Optional
        /// attribute.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal unsafe global::Windows.Win32.Foundation.HRESULT QueryInternalConnections([global::System.Runtime.InteropServices.Optional] global::Windows.Win32.Media.DirectShow.IPin** apPin, ref uint nPin)
        {
            // Pins the caller's count so the callee can read it and write a new value back into
            // the same variable.
            fixed (uint* __nPin_local = &nPin)
            {
                // Returns the raw-pointer QueryInternalConnections' HRESULT unchanged.
                return this.QueryInternalConnections(apPin, __nPin_local);
            }
        }

        /// <inheritdoc cref="global::Windows.Win32.Media.DirectShow.IPin.QueryInternalConnections(IPin**, uint*)"/>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe global::Windows.Win32.Foundation.HRESULT QueryInternalConnections(global::Windows.Win32.Media.DirectShow.IPin* pThis, [global::System.Runtime.InteropServices.Optional] global::Windows.Win32.Media.DirectShow.IPin** apPin, uint* nPin)
        {
            // Native-side entry for QueryInternalConnections.
            try
            {
                HRESULT hrUnwrap = ComHelpers.UnwrapCCW<IPin, IPin.Interface>(pThis, out var ___this);
                if (hrUnwrap.Failed)
                    return hrUnwrap;

                // Forwards apPin, possibly null, and the native caller's own nPin pointer
                // unchanged.
                return ___this.QueryInternalConnections(apPin, nPin);
            }
            catch (Exception ___ex)
            {
                return (global::Windows.Win32.Foundation.HRESULT)___ex.HResult;
            }
        }

        /// <inheritdoc cref="global::Windows.Win32.Media.DirectShow.IPin.EndOfStream"/>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe global::Windows.Win32.Foundation.HRESULT EndOfStream(global::Windows.Win32.Media.DirectShow.IPin* pThis)
        {
            // Native-side entry for EndOfStream. It has no arguments besides pThis.
            try
            {
                HRESULT hrUnwrap = ComHelpers.UnwrapCCW<IPin, IPin.Interface>(pThis, out var ___this);
                if (hrUnwrap.Failed)
                    return hrUnwrap;

                // Returns the managed EndOfStream's HRESULT as is.
                return ___this.EndOfStream();
            }
            catch (Exception ___ex)
            {
                return (global::Windows.Win32.Foundation.HRESULT)___ex.HResult;
            }
        }

        /// <inheritdoc cref="global::Windows.Win32.Media.DirectShow.IPin.BeginFlush"/>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe global::Windows.Win32.Foundation.HRESULT BeginFlush(global::Windows.Win32.Media.DirectShow.IPin* pThis)
        {
            // Native-side entry for BeginFlush, with the same steps as EndOfStream.
            try
            {
                HRESULT hrUnwrap = ComHelpers.UnwrapCCW<IPin, IPin.Interface>(pThis, out var ___this);
                if (hrUnwrap.Failed)
                    return hrUnwrap;

                // Returns the managed BeginFlush's HRESULT unchanged.
                return ___this.BeginFlush();
            }
            catch (Exception ___ex)
            {
                return (global::Windows.Win32.Foundation.HRESULT)___ex.HResult;
            }
        }

        /// <inheritdoc cref="global::Windows.Win32.Media.DirectShow.IPin.EndFlush"/>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe global::Windows.Win32.Foundation.HRESULT EndFlush(global::Windows.Win32.Media.DirectShow.IPin* pThis)
        {
            // Native-side entry for EndFlush, the partner slot of BeginFlush.
            try
            {
                HRESULT hrUnwrap = ComHelpers.UnwrapCCW<IPin, IPin.Interface>(pThis, out var ___this);
                if (hrUnwrap.Failed)
                    return hrUnwrap;

                // Returns the managed EndFlush's HRESULT unchanged.
                return ___this.EndFlush();
            }
            catch (Exception ___ex)
            {
                return (global::Windows.Win32.Foundation.HRESULT)___ex.HResult;
            }
        }

        /// <inheritdoc cref="global::Windows.Win32.Media.DirectShow.IPin.NewSegment(long, long, double)"/>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe global::Windows.Win32.Foundation.HRESULT NewSegment(global::Windows.Win32.Media.DirectShow.IPin* pThis, long tStart, long tStop, double dRate)
        {
            // Native-side entry for NewSegment. tStart, tStop and dRate arrive by value, so no
            // pinning is involved.
            try
            {
                HRESULT hrUnwrap = ComHelpers.UnwrapCCW<IPin, IPin.Interface>(pThis, out var ___this);
                if (hrUnwrap.Failed)
                    return hrUnwrap;

                // Forwards the three values unchanged to the managed NewSegment.
                return ___this.NewSegment(tStart, tStop, dRate);
            }
            catch (Exception ___ex)
            {
                // Converts an exception into an HRESULT here as well, which covers the last slot
                // in the IPin table.
                return (global::Windows.Win32.Foundation.HRESULT)___ex.HResult;
            }
        }

        /// <summary>
        /// Generic QueryInterface that reads the IID from typeof(T).GUID, so T should carry a Guid
        /// attribute naming the wanted interface, as IPin and IEnumPins do.
        /// </summary>
        internal unsafe global::Windows.Win32.Foundation.HRESULT QueryInterface<T>(out T* ppv)
            where T : unmanaged
        {
            // For T = IPin, this gives the identifier in IPin's Guid attribute.
            var __uuid = typeof(T).GUID;
            // Local slot for the result. It is only read after the call succeeds.
            void* __ppv_local;
            // Calls the raw-pointer overload with the addresses of two stack locals, which do not
            // move and so need no fixed.
            var __retVal = QueryInterface(&__uuid, &__ppv_local);
            // On failure, ppv becomes null instead of whatever the callee left in the slot. On
            // success it holds an interface reference that, by COM rules, the caller must Release.
            ppv = __retVal.Succeeded ? (T*)__ppv_local : null;
            // Returns the QueryInterface HRESULT so the caller can tell a null ppv caused by
            // failure apart from a successful call.
            return __retVal;
        }
    }

    // Definition for IEnumPins COM interface
    [global::System.Runtime.InteropServices.Guid("56A86892-0AD4-11CE-B03A-0020AF0BA770")]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows5.0")]
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal unsafe partial struct IEnumPins : IVTable<global::Windows.Win32.Media.DirectShow.IEnumPins, global::Windows.Win32.Media.DirectShow.IEnumPins.Vtbl>, IVTable, IComIID
    {
        /// <summary>
        /// Same single-field layout as IPin, so the struct's address is the IEnumPins interface
        /// pointer.
        /// </summary>
        private void** lpVtbl;

        /// <summary>
        /// Seven slots: the three IUnknown ones, then Next, Skip, Reset and Clone in that order.
        /// Next_4 therefore sits at offset 24 in a 64-bit process, the same position Connect_4
        /// holds in IPin.
        /// </summary>
        internal struct Vtbl
        {
            /// <summary>
            /// IUnknown slots come first here too, with the same signatures as in IPin apart from
            /// the pointer type.
            /// </summary>
            internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.DirectShow.IEnumPins*, global::System.Guid*, void**, global::Windows.Win32.Foundation.HRESULT> QueryInterface_1;

            internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.DirectShow.IEnumPins*, uint> AddRef_2;

            internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.DirectShow.IEnumPins*, uint> Release_3;

            /// <summary>
            /// Next takes a requested count, an IPin* array to fill and an optional uint* for the
            /// number actually fetched.
            /// </summary>
            internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.DirectShow.IEnumPins*, uint, global::Windows.Win32.Media.DirectShow.IPin**, uint*, global::Windows.Win32.Foundation.HRESULT> Next_4;

            /// <summary>
            /// Skip takes only a count.
            /// </summary>
            internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.DirectShow.IEnumPins*, uint, global::Windows.Win32.Foundation.HRESULT> Skip_5;

            /// <summary>
            /// Reset takes no arguments beyond the interface pointer.
            /// </summary>
            internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.DirectShow.IEnumPins*, global::Windows.Win32.Foundation.HRESULT> Reset_6;

            /// <summary>
            /// Clone writes a new IEnumPins pointer through a double pointer.
            /// </summary>
            internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.Media.DirectShow.IEnumPins*, global::Windows.Win32.Media.DirectShow.IEnumPins**, global::Windows.Win32.Foundation.HRESULT> Clone_7;
        }

        /// <summary>
        /// Matches the Guid attribute. It differs from IPin's identifier only in the first group,
        /// 0x56a86892 against 0x56A86891, so a wrong digit there would name the other interface
        /// without any error.
        /// </summary>
        internal static readonly global::System.Guid IID_Guid = new(0x56a86892, 0x0ad4, 0x11ce, 0xb0, 0x3a, 0x00, 0x20, 0xaf, 0x0b, 0xa7, 0x70);

        /// <summary>
        /// Managed view of IEnumPins that a managed enumerator implements. PreserveSig keeps every
        /// HRESULT as the return value, so success codes other than S_OK reach the caller instead
        /// of being dropped.
        /// </summary>
        [global::System.Runtime.InteropServices.ComImport]
        [global::System.Runtime.InteropServices.Guid("56A86892-0AD4-11CE-B03A-0020AF0BA770")]
        [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
        [global::System.Runtime.Versioning.SupportedOSPlatform("windows5.0")]
        internal interface Interface
        {
            /// <inheritdoc cref="Windows.Win32.Media.DirectShow.IEnumPins.Next(uint, Windows.Win32.Media.DirectShow.IPin**, uint*)"/>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe global::Windows.Win32.Foundation.HRESULT Next(uint cPins, global::Windows.Win32.Media.DirectShow.IPin** ppPins, [global::System.Runtime.InteropServices.Optional] uint* pcFetched);

            /// <inheritdoc cref="Windows.Win32.Media.DirectShow.IEnumPins.Skip(uint)"/>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            global::Windows.Win32.Foundation.HRESULT Skip(uint cPins);

            /// <inheritdoc cref="Windows.Win32.Media.DirectShow.IEnumPins.Reset"/>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            global::Windows.Win32.Foundation.HRESULT Reset();

            /// <inheritdoc cref="Windows.Win32.Media.DirectShow.IEnumPins.Clone(Windows.Win32.Media.DirectShow.IEnumPins**)"/>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe global::Windows.Win32.Foundation.HRESULT Clone(global::Windows.Win32.Media.DirectShow.IEnumPins** ppEnum);
        }

        /// <summary>
        /// QueryInterface overload with in and out parameters, preferred over the raw-pointer
        /// overload through priority 1, as in IPin.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal unsafe global::Windows.Win32.Foundation.HRESULT QueryInterface(in global::System.Guid riid, out void* ppvObject)
        {
            // Pins the out slot for the interface pointer.
            fixed (void** __ppvObject_local = &ppvObject)
            {
                // Pins the IID for the same call.
                fixed (global::System.Guid* __riid_local = &riid)
                {
                    // Forwards to the raw-pointer QueryInterface and returns its HRESULT.
                    return this.QueryInterface(__riid_local, __ppvObject_local);
                }
            }
        }

        /// <summary>
        /// Next overload that reports the fetched count through an out uint. ppPins stays a raw
        /// IPin** array supplied by the caller.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal unsafe global::Windows.Win32.Foundation.HRESULT Next(uint cPins, global::Windows.Win32.Media.DirectShow.IPin** ppPins, out uint pcFetched)
        {
            // Pins pcFetched so the callee can store the count into the caller's variable.
            fixed (uint* __pcFetched_local = &pcFetched)
            {
                // Returns the raw-pointer Next's HRESULT unchanged.
                return this.Next(cPins, ppPins, __pcFetched_local);
            }
        }

        /// <summary>
        /// Overload for callers that do not need the count. It passes null for pcFetched, which the
        /// Optional marker permits. For example, Next(1, pins) asks for one pin and reports only
        /// the HRESULT.
        /// </summary>
        internal unsafe global::Windows.Win32.Foundation.HRESULT Next(uint cPins, global::Windows.Win32.Media.DirectShow.IPin** ppPins)
            => this.Next(cPins, ppPins, null);

        /// <inheritdoc cref="global::Windows.Win32.Media.DirectShow.IEnumPins.Next(uint, IPin**, uint*)"/>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe global::Windows.Win32.Foundation.HRESULT Next(global::Windows.Win32.Media.DirectShow.IEnumPins* pThis, uint cPins, global::Windows.Win32.Media.DirectShow.IPin** ppPins, [global::System.Runtime.InteropServices.Optional] uint* pcFetched)
        {
            // Native-side entry for Next, with the same unwrap, forward and catch steps as IPin's
            // statics.
            try
            {
                // Unwraps pThis to the managed IEnumPins.Interface object, not to IPin's.
                HRESULT hrUnwrap = ComHelpers.UnwrapCCW<IEnumPins, IEnumPins.Interface>(pThis, out var ___this);
                if (hrUnwrap.Failed)
                    return hrUnwrap;

                // Forwards pcFetched as received, null included, so the implementation must handle
                // a missing count.
                return ___this.Next(cPins, ppPins, pcFetched);
            }
            catch (Exception ___ex)
            {
                return (global::Windows.Win32.Foundation.HRESULT)___ex.HResult;
            }
        }

        /// <inheritdoc cref="global::Windows.Win32.Media.DirectShow.IEnumPins.Skip(uint)"/>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe global::Windows.Win32.Foundation.HRESULT Skip(global::Windows.Win32.Media.DirectShow.IEnumPins* pThis, uint cPins)
        {
            // Native-side entry for Skip.
            try
            {
                HRESULT hrUnwrap = ComHelpers.UnwrapCCW<IEnumPins, IEnumPins.Interface>(pThis, out var ___this);
                if (hrUnwrap.Failed)
                    return hrUnwrap;

                // Passes cPins by value to the managed Skip.
                return ___this.Skip(cPins);
            }
            catch (Exception ___ex)
            {
                return (global::Windows.Win32.Foundation.HRESULT)___ex.HResult;
            }
        }

        /// <inheritdoc cref="global::Windows.Win32.Media.DirectShow.IEnumPins.Reset"/>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe global::Windows.Win32.Foundation.HRESULT Reset(global::Windows.Win32.Media.DirectShow.IEnumPins* pThis)
        {
            // Native-side entry for Reset.
            try
            {
                HRESULT hrUnwrap = ComHelpers.UnwrapCCW<IEnumPins, IEnumPins.Interface>(pThis, out var ___this);
                if (hrUnwrap.Failed)
                    return hrUnwrap;

                // Returns the managed Reset's HRESULT unchanged.
                return ___this.Reset();
            }
            catch (Exception ___ex)
            {
                return (global::Windows.Win32.Foundation.HRESULT)___ex.HResult;
            }
        }

        /// <inheritdoc cref="global::Windows.Win32.Media.DirectShow.IEnumPins.Clone(IEnumPins**)"/>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe global::Windows.Win32.Foundation.HRESULT Clone(global::Windows.Win32.Media.DirectShow.IEnumPins* pThis, global::Windows.Win32.Media.DirectShow.IEnumPins** ppEnum)
        {
            // Native-side entry for Clone.
            try
            {
                HRESULT hrUnwrap = ComHelpers.UnwrapCCW<IEnumPins, IEnumPins.Interface>(pThis, out var ___this);
                if (hrUnwrap.Failed)
                    return hrUnwrap;

                // Forwards ppEnum so the implementation writes the new enumerator pointer directly
                // into the native caller's slot.
                return ___this.Clone(ppEnum);
            }
            catch (Exception ___ex)
            {
                return (global::Windows.Win32.Foundation.HRESULT)___ex.HResult;
            }
        }

        /// <summary>
        /// Same generic QueryInterface as IPin's: the IID comes from typeof(T).GUID, and a failed
        /// call yields a null T*.
        /// </summary>
        internal unsafe global::Windows.Win32.Foundation.HRESULT QueryInterface<T>(out T* ppv)
            where T : unmanaged
        {
            // For T = IPin, this gives IPin's identifier, so an enumerator is asked whether it
            // also exposes IPin.
            var __uuid = typeof(T).GUID;
            void* __ppv_local;
            // Calls the raw-pointer overload with the addresses of two stack locals.
            var __retVal = QueryInterface(&__uuid, &__ppv_local);
            // Keeps the returned pointer only on success. Otherwise ppv is set to null.
            ppv = __retVal.Succeeded ? (T*)__ppv_local : null;
            // Returns the HRESULT so the caller can check it before using ppv.
            return __retVal;
        }
    }
}
