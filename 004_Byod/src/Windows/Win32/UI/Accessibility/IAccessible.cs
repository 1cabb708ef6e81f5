using System;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;
using Windows.Win32.System.Variant;
namespace Windows.Win32.UI.Accessibility
{
    /// <summary>The IAccessible Interface</summary>
    [Guid("618736E0-3C3D-11CF-810C-00AA00389B71")]
    [SupportedOSPlatform("windows5.0")]
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal unsafe partial struct IAccessible : IVTable<IAccessible, IAccessible.Vtbl>, IVTable, IComIID
    {
        /// <summary>
        /// Points at the native function table; it must stay the first and only instance field so
        /// that a pointer to this struct has the same layout as a COM interface pointer.
        /// </summary>
        private void** lpVtbl;

        /// <summary>
        /// Must stay equal to the Guid attribute above; it is the ID native callers use in
        /// QueryInterface to ask for this interface.
        /// </summary>
        internal static readonly Guid IID_Guid = new Guid(0x618736E0, 0x3C3D, 0x11CF, 0x81, 0x0C, 0x00, 0xAA, 0x00, 0x38, 0x9B, 0x71);

        /// <summary>
        /// Overload for <see cref="QueryInterface"/> taking the interface identifier by reference and returning the interface pointer as an <c>out</c> parameter.
        /// </summary>
        /// <param name="riid">The identifier of the requested interface.</param>
        /// <param name="ppvObject">When this method returns, contains the requested interface pointer.</param>
        /// <returns>HRESULT</returns>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal HRESULT QueryInterface(in Guid riid, out void* ppvObject)
        {
            // Both refs are pinned for the length of the call so the pointers stay valid while
            // native code writes through them.
            fixed (void** ppvObject_ptr = &ppvObject)
            fixed (Guid* riid_ptr = &riid)
            {
                return QueryInterface(riid_ptr, ppvObject_ptr);
            }
        }

        /// <summary>
        /// Overload for <see cref="QueryInterface"/> for retrieving strongly typed reference from interface.
        /// </summary>
        /// <typeparam name="T">Type to cast to.</typeparam>
        /// <param name="ppv">
        /// When this method returns, contains a strongly typed interface pointer if the call succeeds, otherwise <see langword="default"/>.
        /// This parameter is treated as uninitialized.
        /// </param>
        /// <returns>HRESULT</returns>
        internal HRESULT QueryInterface<T>(out T* ppv) where T : unmanaged
        {
            // The interface ID comes from the GUID attribute on T, so T must carry the matching
            // GuidAttribute or the query asks for the wrong interface.
            Guid guid = typeof(T).GUID;
            void* punk;
            HRESULT result = QueryInterface(&guid, &punk);
            // On failure ppv is set to null and any value written to punk is ignored, so callers
            // can test the pointer as well as the HRESULT.
            if (result.Succeeded)
                ppv = (T*)punk;
            else
                ppv = null;
            return result;
        }

        /// <summary>
        /// Entry point for native callers into a managed implementation. It must never let an
        /// exception cross the native boundary, so every failure is turned into an HRESULT.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        static HRESULT get_accParent(IAccessible* pThis, IDispatch** ppdispParent)
        {
            try
            {
                // Resolves the managed object behind the native pointer; if that fails, its
                // HRESULT is returned as is and the implementation is never called.
                HRESULT result = ComHelpers.UnwrapCCW<IAccessible, Interface>(pThis, out Interface inst);
                if (result.Failed)
                    return result;
                return inst.get_accParent(ppdispParent);
            }
            catch (Exception e)
            {
                // The exception's HResult becomes the return code, so an implementation can pick
                // the code a caller sees by throwing an exception that carries it.
                return (HRESULT)e.HResult;
            }
        }
        /// <summary>Overload for <see cref="get_accChildCount"/> returning the count as an <c>out</c> parameter.</summary>
        /// <param name="pcountChildren">
        /// Receives the number of children that belong to the object.
        /// </param>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal HRESULT get_accChildCount(out int pcountChildren)
        {
            // The out int is pinned for the call so native code can write the count straight into
            // the caller's variable.
            fixed (int* pcountChildren_ptr = &pcountChildren)
            {
                return get_accChildCount(pcountChildren_ptr);
            }
        }
        /// <summary>
        /// Same unwrap, delegate and catch pattern as get_accParent; every static thunk below
        /// follows it, and a new thunk should keep the try block around the unwrap call as well.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        static HRESULT get_accChildCount(IAccessible* pThis, int* pcountChildren)
        {
            try
            {
                HRESULT result = ComHelpers.UnwrapCCW<IAccessible, Interface>(pThis, out Interface inst);
                if (result.Failed)
                    return result;
                return inst.get_accChildCount(pcountChildren);
            }
            catch (Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        /// <summary>
        /// varChild is passed by value down to the implementation; the thunk neither reads nor
        /// validates it.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        static HRESULT get_accChild(IAccessible* pThis, VARIANT varChild, IDispatch** ppdispChild)
        {
            try
            {
                HRESULT result = ComHelpers.UnwrapCCW<IAccessible, Interface>(pThis, out Interface inst);
                if (result.Failed)
                    return result;
                return inst.get_accChild(varChild, ppdispChild);
            }
            catch (Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        static HRESULT get_accName(IAccessible* pThis, VARIANT varChild, BSTR* pszName)
        {
            try
            {
                HRESULT result = ComHelpers.UnwrapCCW<IAccessible, Interface>(pThis, out Interface inst);
                if (result.Failed)
                    return result;
                return inst.get_accName(varChild, pszName);
            }
            catch (Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        static HRESULT get_accValue(IAccessible* pThis, VARIANT varChild, BSTR* pszValue)
        {
            try
            {
                HRESULT result = ComHelpers.UnwrapCCW<IAccessible, Interface>(pThis, out Interface inst);
                if (result.Failed)
                    return result;
                return inst.get_accValue(varChild, pszValue);
            }
            catch (Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        static HRESULT get_accDescription(IAccessible* pThis, VARIANT varChild, BSTR* pszDescription)
        {
            try
            {
                HRESULT result = ComHelpers.UnwrapCCW<IAccessible, Interface>(pThis, out Interface inst);
                if (result.Failed)
                    return result;
                return inst.get_accDescription(varChild, pszDescription);
            }
            catch (Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        static HRESULT get_accRole(IAccessible* pThis, VARIANT varChild, VARIANT* pvarRole)
        {
            try
            {
                HRESULT result = ComHelpers.UnwrapCCW<IAccessible, Interface>(pThis, out Interface inst);
                if (result.Failed)
                    return result;
                return inst.get_accRole(varChild, pvarRole);
            }
            catch (Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        static HRESULT get_accState(IAccessible* pThis, VARIANT varChild, VARIANT* pvarState)
        {
            try
            {
                HRESULT result = ComHelpers.UnwrapCCW<IAccessible, Interface>(pThis, out Interface inst);
                if (result.Failed)
                    return result;
                return inst.get_accState(varChild, pvarState);
            }
            catch (Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        static HRESULT get_accHelp(IAccessible* pThis, VARIANT varChild, BSTR* pszHelp)
        {
            try
            {
                HRESULT result = ComHelpers.UnwrapCCW<IAccessible, Interface>(pThis, out Interface inst);
                if (result.Failed)
                    return result;
                return inst.get_accHelp(varChild, pszHelp);
            }
            catch (Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        /// <summary>
        /// Parameter order follows the native signature, with the help file output first and
        /// varChild second.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        static HRESULT get_accHelpTopic(IAccessible* pThis, BSTR* pszHelpFile, VARIANT varChild, int* pidTopic)
        {
            try
            {
                HRESULT result = ComHelpers.UnwrapCCW<IAccessible, Interface>(pThis, out Interface inst);
                if (result.Failed)
                    return result;
                return inst.get_accHelpTopic(pszHelpFile, varChild, pidTopic);
            }
            catch (Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        static HRESULT get_accKeyboardShortcut(IAccessible* pThis, VARIANT varChild, BSTR* pszKeyboardShortcut)
        {
            try
            {
                HRESULT result = ComHelpers.UnwrapCCW<IAccessible, Interface>(pThis, out Interface inst);
                if (result.Failed)
                    return result;
                return inst.get_accKeyboardShortcut(varChild, pszKeyboardShortcut);
            }
            catch (Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        static HRESULT get_accFocus(IAccessible* pThis, VARIANT* pvarChild)
        {
            try
            {
                HRESULT result = ComHelpers.UnwrapCCW<IAccessible, Interface>(pThis, out Interface inst);
                if (result.Failed)
                    return result;
                return inst.get_accFocus(pvarChild);
            }
            catch (Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        static HRESULT get_accSelection(IAccessible* pThis, VARIANT* pvarChildren)
        {
            try
            {
                HRESULT result = ComHelpers.UnwrapCCW<IAccessible, Interface>(pThis, out Interface inst);
                if (result.Failed)
                    return result;
                return inst.get_accSelection(pvarChildren);
            }
            catch (Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        static HRESULT get_accDefaultAction(IAccessible* pThis, VARIANT varChild, BSTR* pszDefaultAction)
        {
            try
            {
                HRESULT result = ComHelpers.UnwrapCCW<IAccessible, Interface>(pThis, out Interface inst);
                if (result.Failed)
                    return result;
                return inst.get_accDefaultAction(varChild, pszDefaultAction);
            }
            catch (Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        static HRESULT accSelect(IAccessible* pThis, int flagsSelect, VARIANT varChild)
        {
            try
            {
                HRESULT result = ComHelpers.UnwrapCCW<IAccessible, Interface>(pThis, out Interface inst);
                if (result.Failed)
                    return result;
                return inst.accSelect(flagsSelect, varChild);
            }
            catch (Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }

        /// <summary>
        /// The four output pointers are passed through unchecked; the implementation decides how a
        /// null pointer is handled.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        static HRESULT accLocation(IAccessible* pThis, int* pxLeft, int* pyTop, int* pcxWidth, int* pcyHeight, VARIANT varChild)
        {
            try
            {
                HRESULT result = ComHelpers.UnwrapCCW<IAccessible, Interface>(pThis, out Interface inst);
                if (result.Failed)
                    return result;
                return inst.accLocation(pxLeft, pyTop, pcxWidth, pcyHeight, varChild);
            }
            catch (Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        static HRESULT accNavigate(IAccessible* pThis, int navDir, VARIANT varStart, VARIANT* pvarEndUpAt)
        {
            try
            {
                HRESULT result = ComHelpers.UnwrapCCW<IAccessible, Interface>(pThis, out Interface inst);
                if (result.Failed)
                    return result;
                return inst.accNavigate(navDir, varStart, pvarEndUpAt);
            }
            catch (Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        static HRESULT accHitTest(IAccessible* pThis, int xLeft, int yTop, VARIANT* pvarChild)
        {
            try
            {
                HRESULT result = ComHelpers.UnwrapCCW<IAccessible, Interface>(pThis, out Interface inst);
                if (result.Failed)
                    return result;
                return inst.accHitTest(xLeft, yTop, pvarChild);
            }
            catch (Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        /// <summary>
        /// Like the other thunks, this returns whatever the implementation reports; no result is
        /// altered beyond mapping a thrown exception.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        static HRESULT accDoDefaultAction(IAccessible* pThis, VARIANT varChild)
        {
            try
            {
                HRESULT result = ComHelpers.UnwrapCCW<IAccessible, Interface>(pThis, out Interface inst);
                if (result.Failed)
                    return result;
                return inst.accDoDefaultAction(varChild);
            }
            catch (Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        /// <summary>Overload for <see cref="put_accName"/> taking the new name as a <see cref="SafeHandle"/> that wraps a BSTR.</summary>
        /// <inheritdoc cref="put_accName" path="/summary"/>
        /// <inheritdoc cref="put_accName" path="/param[@name='varChild']"/>
        /// <param name="szName">
        /// A handle to the BSTR that contains the new name of the object.
        /// </param>
        /// <returns>
        /// <inheritdoc cref="put_accName" path="/returns"/>
        /// </returns>
        /// <remarks>
        /// <inheritdoc cref="put_accName" path="/remarks"/>
        /// </remarks>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal HRESULT put_accName(VARIANT varChild, SafeHandle szName)
        {
            // Records whether DangerousAddRef took a reference, so the finally block releases only
            // a reference that was actually taken.
            var _szName_gen = false;
            try
            {
                BSTR __szName_native;
                // A null handle is rejected before any native call; the raw BSTR is passed on only
                // while the add-ref keeps the handle from being released.
                if (szName != null)
                {
                    // The add-ref stops another thread from disposing the handle and freeing the
                    // string while native code is still reading it.
                    szName.DangerousAddRef(ref _szName_gen);
                    __szName_native = (BSTR)szName.DangerousGetHandle();
                }
                else
                {
                    throw new ArgumentNullException(nameof(szName));
                }

                return put_accName(varChild, __szName_native);
            }
            finally
            {
                // This runs whether the call returns or throws, so the reference is never leaked;
                // if the add-ref itself threw, the flag stays false and nothing is released.
                if (_szName_gen)
                {
                    szName.DangerousRelease();
                }
            }
        }
        /// <summary>
        /// szName is passed on without copying or freeing, so the implementation must not free it
        /// or keep it beyond the call.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        static HRESULT put_accName(IAccessible* pThis, VARIANT varChild, BSTR szName)
        {
            try
            {
                HRESULT result = ComHelpers.UnwrapCCW<IAccessible, Interface>(pThis, out Interface inst);
                if (result.Failed)
                    return result;
                return inst.put_accName(varChild, szName);
            }
            catch (Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        /// <summary>Overload for <see cref="put_accValue"/> taking the new value as a <see cref="SafeHandle"/> that wraps a BSTR.</summary>
        /// <inheritdoc cref="put_accValue" path="/summary"/>
        /// <inheritdoc cref="put_accValue" path="/param[@name='varChild']"/>
        /// <param name="szValue">
        /// A handle to the BSTR that contains the new value of the object.
        /// </param>
        /// <returns>
        /// <inheritdoc cref="put_accValue" path="/returns"/>
        /// </returns>
        /// <remarks>
        /// <inheritdoc cref="put_accValue" path="/remarks"/>
        /// </remarks>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal HRESULT put_accValue(VARIANT varChild, SafeHandle szValue)
        {
            // Same pattern as put_accName: the add-ref keeps szValue alive for the call, and the
            // finally block balances it only when it was taken.
            var _szValue_gen = false;
            try
            {
                BSTR __szValue_native;
                if (szValue != null)
                {
                    szValue.DangerousAddRef(ref _szValue_gen);
                    __szValue_native = (BSTR)szValue.DangerousGetHandle();
                }
                else
                {
                    throw new ArgumentNullException(nameof(szValue));
                }

                return put_accValue(varChild, __szValue_native);
            }
            finally
            {
                if (_szValue_gen)
                {
                    szValue.DangerousRelease();
                }
            }
        }
        /// <summary>
        /// Same ownership rule as put_accName: the BSTR still belongs to the caller after the call
        /// returns.
        /// </summary>
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        static HRESULT put_accValue(IAccessible* pThis, VARIANT varChild, BSTR szValue)
        {
            try
            {
                HRESULT result = ComHelpers.UnwrapCCW<IAccessible, Interface>(pThis, out Interface inst);
                if (result.Failed)
                    return result;
                return inst.put_accValue(varChild, szValue);
            }
            catch (Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }

        /// <summary>Overload for <see cref="GetIDsOfNames"/> taking the names and the receiving identifiers as spans.</summary>
        /// <inheritdoc cref="GetIDsOfNames" path="/summary"/>
        /// <param name="riid">
        /// <para>Reserved for future use. Must be <c>IID_NULL</c>.</para>
        /// </param>
        /// <param name="rgszNames">
        /// <para>Type: <c>LPOLESTR*</c>  The names to be mapped.</para>
        /// </param>
        /// <param name="lcid">
        /// <para>Type: <c>LCID</c>  The locale context in which to interpret the names.</para>
        /// </param>
        /// <param name="rgDispId">
        /// <para>Type: <c>DISPID*</c>  Receives the identifiers corresponding to the passed names. Both spans must have the same length.</para>
        /// </param>
        /// <returns>
        /// <para>Type: <c>HRESULT</c>  This method returns S_OK for success, otherwise the error code.</para>
        /// </returns>
        internal HRESULT GetIDsOfNames(in Guid riid, global::System.ReadOnlySpan<PWSTR> rgszNames, uint lcid, Span<int> rgDispId)
        {
            // An empty span pins to a null pointer, which is how an absent array reaches native
            // code.
            fixed (
                int* rgDispId_ptr = &rgDispId.GetPinnableReference()
                )
            fixed (
                PWSTR* rgszNames_ptr = &rgszNames.GetPinnableReference()
                )
            fixed (Guid* riid_ptr = &riid)
            {
                // Any length mismatch is rejected, so names with an empty id span, or ids with an
                // empty name span, never reach native code.
                if (rgszNames.Length != rgDispId.Length)
                    throw new ArgumentException();
                // The count comes from rgDispId when that span is non-empty, otherwise from
                // rgszNames. Both spans have already been checked to be equal.
                return GetIDsOfNames(riid_ptr, rgszNames_ptr, (uint)(rgDispId.IsEmpty ? rgszNames.Length : rgDispId.Length), lcid, rgDispId_ptr);
            }
        }
        /// <summary>Overload for <see cref="GetTypeInfoCount"/> returning the count as an <c>out</c> parameter.</summary>
        /// <inheritdoc cref="GetTypeInfoCount" path="/summary"/>
        /// <param name="pctinfo">
        /// <para>Type: <c>UINT*</c></para>
        /// </param>
        /// <returns>
        /// <para>Type: <c>HRESULT</c>  This method returns S_OK for success, otherwise the error code.</para>
        /// </returns>
        /// <remarks>
        /// <para>If the object provides type information, the number returned is 1; otherwise, the number is 0.</para>
        /// </remarks>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal HRESULT GetTypeInfoCount(out uint pctinfo)
        {
            fixed (uint* pctinfo_ptr = &pctinfo)
            {
                return GetTypeInfoCount(pctinfo_ptr);
            }
        }
        /// <summary>Overload for <see cref="Invoke"/> taking the arguments by reference and returning the result, exception information and argument error index as <c>out</c> parameters.</summary>
        /// <inheritdoc cref="Invoke" path="/summary"/>
        /// <param name="dispIdMember">
        /// <para>Type: <c>DISPID</c>  The dispatch identifier of the member.</para>
        /// </param>
        /// <param name="riid">
        /// <para>Reserved for future use. Must be <c>IID_NULL</c>.</para>
        /// </param>
        /// <param name="lcid">
        /// <para>Type: <c>LCID</c>  The locale context in which to interpret the arguments.</para>
        /// </param>
        /// <param name="wFlags">
        /// <para>Type: <c>WORD</c>   <c>Flags</c> describing the context of the <c>Invoke</c> call. When more than one flag is specified, flags must be combined by using the bitwise OR operator.</para>
        /// </param>
        /// <param name="pDispParams">
        /// <para>Type: <c>DISPPARAMS*</c>  The arguments of the call.</para>
        /// </param>
        /// <param name="pVarResult">
        /// <para>Type: <c>VARIANT*</c>  The location in which to store the returned value. This argument is ignored if DISPATCH_PROPERTYPUT or DISPATCH_PROPERTYPUTREF is specified.</para>
        /// </param>
        /// <param name="pExcepInfo">
        /// <para>Type: <c>EXCEPINFO*</c>  A pointer to an exception information structure.</para>
        /// </param>
        /// <param name="puArgErr">
        /// <para>Type: <c>UINT*</c> The index of the first argument that has an error.</para>
        /// </param>
        /// <returns>
        /// <para>Type: <c>HRESULT</c></para>
        /// <para><c>IDispatch::Invoke</c> returns S_OK if the member was invoked. Otherwise, the method returns a standard error.</para>
        /// </returns>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal HRESULT Invoke(int dispIdMember, in Guid riid, uint lcid, DISPATCH_FLAGS wFlags, in DISPPARAMS pDispParams, out VARIANT pVarResult, out EXCEPINFO pExcepInfo, out uint puArgErr)
        {
            // Every out struct is pinned so native code writes straight into the caller's storage;
            // nothing is copied back afterwards.
            fixed (uint* puArgErr_ptr = &puArgErr)
            fixed (EXCEPINFO* pExcepInfo_ptr = &pExcepInfo)
            fixed (VARIANT* pVarResult_ptr = &pVarResult)
            fixed (DISPPARAMS* pDispParams_ptr = &pDispParams)
            fixed (Guid* riid_ptr = &riid)
            {
                return Invoke(dispIdMember, riid_ptr, lcid, wFlags, pDispParams_ptr, pVarResult_ptr, pExcepInfo_ptr, puArgErr_ptr);
            }
        }
        /// <summary>Overload for <see cref="Invoke"/> that discards the result, exception information and argument error index.</summary>
        /// <inheritdoc cref="Invoke" path="/summary"/>
        /// <param name="dispIdMember">
        /// <para>Type: <c>DISPID</c>  The dispatch identifier of the member.</para>
        /// </param>
        /// <param name="riid">
        /// <para>Reserved for future use. Must be <c>IID_NULL</c>.</para>
        /// </param>
        /// <param name="lcid">
        /// <para>Type: <c>LCID</c>  The locale context in which to interpret the arguments.</para>
        /// </param>
        /// <param name="wFlags">
        /// <para>Type: <c>WORD</c>   <c>Flags</c> describing the context of the <c>Invoke</c> call. When more than one flag is specified, flags must be combined by using the bitwise OR operator.</para>
        /// </param>
        /// <param name="pDispParams">
        /// <para>Type: <c>DISPPARAMS*</c>  A pointer to a structure containing an array of arguments, an array of argument DISPIDs for named arguments, and counts for the number of elements in the arrays.</para>
        /// </param>
        /// <returns>
        /// <para>Type: <c>HRESULT</c></para>
        /// <para><c>IDispatch::Invoke</c> returns S_OK if the member was invoked. Otherwise, the method returns a standard error.</para>
        /// </returns>
        internal HRESULT Invoke(int dispIdMember, in Guid riid, uint lcid, DISPATCH_FLAGS wFlags, in DISPPARAMS pDispParams)
        {
            fixed (DISPPARAMS* pDispParams_ptr = &pDispParams)
            fixed (global::System.Guid* riid_ptr = &riid)
            {
                // Passing null for the result, exception information and argument error slots
                // tells the callee that the caller does not want them.
                return Invoke(dispIdMember, riid_ptr, lcid, wFlags, pDispParams_ptr, null, null, null);
            }
        }
        /// <summary>Overload for <see cref="get_accName"/> returning the name as a <see cref="SysFreeStringSafeHandle"/>.</summary>
        /// <inheritdoc cref="get_accName" path="/summary"/>
        /// <param name="varChild">
        /// A <see cref="VARIANT"/> that identifies what accessible object the name should be returned from.
        /// </param>
        /// <param name="pszName">
        /// A <see cref="SysFreeStringSafeHandle"/> that receives the name of the specified object.
        /// </param>
        /// <returns>
        /// <inheritdoc cref="get_accName" path="/returns"/>
        /// </returns>
        /// <remarks>
        /// <inheritdoc cref="get_accName" path="/remarks"/>
        /// </remarks>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal HRESULT get_accName(VARIANT varChild, out SysFreeStringSafeHandle pszName)
        {
            // The native BSTR is wrapped even when the call fails. The handle takes ownership with
            // ownsHandle true, so it frees the string when disposed and the caller must not free
            // it again.
            BSTR __pszName_native;
            HRESULT __retVal = get_accName(varChild, &__pszName_native);
            // Wrapping happens on every path, so the caller must dispose the handle whatever the
            // HRESULT; on failure it may hold a null or unset value.
            pszName = new SysFreeStringSafeHandle((nint)__pszName_native, true);
            return __retVal;
        }
        /// <summary>Overload for <see cref="get_accValue"/> returning the value as a <see cref="SysFreeStringSafeHandle"/>.</summary>
        /// <inheritdoc cref="get_accValue" path="/summary"/>
        /// <param name="varChild">
        /// A <see cref="VARIANT"/> that identifies what accessible object is the value is to be returned.
        /// </param>
        /// <param name="pszValue">
        /// A <see cref="SysFreeStringSafeHandle"/> that receives the value.
        /// </param>
        /// <returns>
        /// <inheritdoc cref="get_accValue" path="/returns"/>
        /// </returns>
        /// <remarks>
        /// <inheritdoc cref="get_accValue" path="/remarks"/>
        /// </remarks>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal HRESULT get_accValue(VARIANT varChild, out SysFreeStringSafeHandle pszValue)
        {
            // Same ownership transfer as get_accName: the returned handle owns the BSTR and frees
            // it.
            BSTR __pszValue_native;
            HRESULT __retVal = get_accValue(varChild, &__pszValue_native);
            pszValue = new SysFreeStringSafeHandle((nint)__pszValue_native, true);
            return __retVal;
        }
        /// <summary>Overload for <see cref="get_accDescription"/> returning the description as a <see cref="SysFreeStringSafeHandle"/>.</summary>
        /// <inheritdoc cref="get_accDescription" path="/summary"/>
        /// <param name="varChild">
        /// A <see cref="VARIANT"/> that identifies what accessible object the description is to be returned from.
        /// </param>
        /// <param name="pszDescription">
        /// A <see cref="SysFreeStringSafeHandle"/> that receives a description of the object.
        /// </param>
        /// <returns>
        /// <inheritdoc cref="get_accDescription" path="/returns"/>
        /// </returns>
        /// <remarks>
        /// <inheritdoc cref="get_accDescription" path="/remarks"/>
        /// </remarks>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal HRESULT get_accDescription(VARIANT varChild, out SysFreeStringSafeHandle pszDescription)
        {
            // Ownership of the description string passes to the handle; dispose it to free the
            // string.
            BSTR __pszDescription_native;
            HRESULT __retVal = get_accDescription(varChild, &__pszDescription_native);
            pszDescription = new SysFreeStringSafeHandle((nint)__pszDescription_native, true);
            return __retVal;
        }
        /// <summary>Overload for <see cref="get_accRole"/> returning the role as an <c>out</c> parameter.</summary>
        /// <inheritdoc cref="get_accRole" path="/summary"/>
        /// <param name="varChild">
        /// A <see cref="VARIANT"/> that identifies what accessible object to request object information about.
        /// </param>
        /// <param name="pvarRole">
        /// A <see cref="VARIANT"/> that receives the role.
        /// </param>
        /// <returns>
        /// <inheritdoc cref="get_accRole" path="/returns"/>
        /// </returns>
        /// <remarks>
        /// <inheritdoc cref="get_accRole" path="/remarks"/>
        /// </remarks>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal HRESULT get_accRole(VARIANT varChild, out VARIANT pvarRole)
        {
            // The returned VARIANT may own native resources such as a BSTR or an interface
            // pointer; the caller is responsible for clearing it.
            fixed (VARIANT* pvarRole_ptr = &pvarRole)
            {
                return get_accRole(varChild, pvarRole_ptr);
            }
        }
        /// <summary>Overload for <see cref="get_accState"/> returning the state as an <c>out</c> parameter.</summary>
        /// <inheritdoc cref="get_accState" path="/summary"/>
        /// <param name="varChild">
        /// A <see cref="VARIANT"/> that identifies what accessible object to request information from.
        /// </param>
        /// <param name="pvarState">
        /// A <see cref="VARIANT"/> that receives the state.
        /// </param>
        /// <returns>
        /// <inheritdoc cref="get_accState" path="/returns"/>
        /// </returns>
        /// <remarks>
        /// <inheritdoc cref="get_accState" path="/remarks"/>
        /// </remarks>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal HRESULT get_accState(VARIANT varChild, out VARIANT pvarState)
        {
            // As with get_accRole, the caller must clear the VARIANT it receives.
            fixed (VARIANT* pvarState_ptr = &pvarState)
            {
                return get_accState(varChild, pvarState_ptr);
            }
        }
        /// <summary>Overload for <see cref="get_accHelp"/> returning the help text as a <see cref="SysFreeStringSafeHandle"/>.</summary>
        /// <inheritdoc cref="get_accHelp" path="/summary"/>
        /// <param name="varChild">
        /// A <see cref="VARIANT"/> that identifies what accessible object the Help is to be returned from.
        /// </param>
        /// <param name="pszHelp">
        /// A <see cref="SysFreeStringSafeHandle"/> that receives the Help text of the specified object.
        /// </param>
        /// <returns>
        /// <inheritdoc cref="get_accHelp" path="/returns"/>
        /// </returns>
        /// <remarks>
        /// <inheritdoc cref="get_accHelp" path="/remarks"/>
        /// </remarks>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal HRESULT get_accHelp(VARIANT varChild, out SysFreeStringSafeHandle pszHelp)
        {
            // The handle owns the help string; disposing it frees the native allocation.
            BSTR __pszHelp_native;
            HRESULT __retVal = get_accHelp(varChild, &__pszHelp_native);
            pszHelp = new SysFreeStringSafeHandle((nint)__pszHelp_native, true);
            return __retVal;
        }
        /// <summary>Overload for <see cref="get_accHelpTopic"/> returning the Help file path as a <see cref="SysFreeStringSafeHandle"/> and the topic as an <c>out</c> parameter.</summary>
        /// <inheritdoc cref="get_accHelpTopic" path="/summary"/>
        /// <param name="pszHelpFile">
        /// A <see cref="SysFreeStringSafeHandle"/> that receives the path of the Help file.
        /// </param>
        /// <param name="varChild">
        /// A <see cref="VARIANT"/> that identifies what accessible object the Help topic is to be returned from.
        /// </param>
        /// <param name="pidTopic">
        /// Receives the identifier of the Help topic within the Help file.
        /// </param>
        /// <returns>
        /// <inheritdoc cref="get_accHelpTopic" path="/returns"/>
        /// </returns>
        /// <remarks>
        /// <inheritdoc cref="get_accHelpTopic" path="/remarks"/>
        /// </remarks>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal HRESULT get_accHelpTopic(out SysFreeStringSafeHandle pszHelpFile, VARIANT varChild, out int pidTopic)
        {
            // pidTopic is written in place through the pinned pointer, while the help file string
            // is wrapped in an owning handle after the call.
            fixed (int* pidTopic_ptr = &pidTopic)
            {
                BSTR __pszHelpFile_native;
                HRESULT __retVal = get_accHelpTopic(&__pszHelpFile_native, varChild, pidTopic_ptr);
                // The handle is created whatever __retVal is, so callers must dispose pszHelpFile
                // even when the call fails.
                pszHelpFile = new SysFreeStringSafeHandle((nint)__pszHelpFile_native, true);
                return __retVal;
            }
        }
        /// <summary>Overload for <see cref="get_accKeyboardShortcut"/> returning the shortcut as a <see cref="SysFreeStringSafeHandle"/>.</summary>
        /// <inheritdoc cref="get_accKeyboardShortcut" path="/summary"/>
        /// <param name="varChild">
        /// A <see cref="VARIANT"/> that identifies what accessible object the keyboard shortcut is to be returned from.
        /// </param>
        /// <param name="pszKeyboardShortcut">
        /// A <see cref="SysFreeStringSafeHandle"/> that receives the keyboard shortcut for the specified object.
        /// </param>
        /// <returns>
        /// <inheritdoc cref="get_accKeyboardShortcut" path="/returns"/>
        /// </returns>
        /// <remarks>
        /// <inheritdoc cref="get_accKeyboardShortcut" path="/remarks"/>
        /// </remarks>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal HRESULT get_accKeyboardShortcut(VARIANT varChild, out SysFreeStringSafeHandle pszKeyboardShortcut)
        {
            // The shortcut string is handed to an owning handle, so the caller frees it only by
            // disposing that handle.
            BSTR __pszKeyboardShortcut_native;
            HRESULT __retVal = get_accKeyboardShortcut(varChild, &__pszKeyboardShortcut_native);
            pszKeyboardShortcut = new SysFreeStringSafeHandle((nint)__pszKeyboardShortcut_native, true);
            return __retVal;
        }
        /// <summary>Overload for <see cref="get_accFocus"/> returning the focused child as an <c>out</c> parameter.</summary>
        /// <inheritdoc cref="get_accFocus" path="/summary"/>
        /// <param name="pvarChild">
        /// A <see cref="VARIANT"/> that receives the object or child that has the keyboard focus.
        /// </param>
        /// <returns>
        /// <inheritdoc cref="get_accFocus" path="/returns"/>
        /// </returns>
        /// <remarks>
        /// <inheritdoc cref="get_accFocus" path="/remarks"/>
        /// </remarks>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal HRESULT get_accFocus(out VARIANT pvarChild)
        {
            // The VARIANT may carry an IDispatch reference, which the caller must release by
            // clearing it.
            fixed (VARIANT* pvarChild_ptr = &pvarChild)
            {
                return get_accFocus(pvarChild_ptr);
            }
        }
        /// <summary>Overload for <see cref="get_accSelection"/> returning the selection as an <c>out</c> parameter.</summary>
        /// <inheritdoc cref="get_accSelection" path="/summary"/>
        /// <param name="pvarChildren">
        /// A <see cref="VARIANT"/> that receives the selected children of the object.
        /// </param>
        /// <returns>
        /// <inheritdoc cref="get_accSelection" path="/returns"/>
        /// </returns>
        /// <remarks>
        /// <inheritdoc cref="get_accSelection" path="/remarks"/>
        /// </remarks>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal HRESULT get_accSelection(out VARIANT pvarChildren)
        {
            // The selection VARIANT can hold an interface that enumerates several children; the
            // caller must clear it when done.
            fixed (VARIANT* pvarChildren_ptr = &pvarChildren)
            {
                return get_accSelection(pvarChildren_ptr);
            }
        }
        /// <summary>Overload for <see cref="get_accDefaultAction"/> returning the action description as a <see cref="SysFreeStringSafeHandle"/>.</summary>
        /// <inheritdoc cref="get_accDefaultAction" path="/summary"/>
        /// <param name="varChild">
        /// A <see cref="VARIANT"/> that identifies what accessible object the default action description is to be returned from.
        /// </param>
        /// <param name="pszDefaultAction">
        /// A <see cref="SysFreeStringSafeHandle"/> that receives a string that describes the default action of the object.
        /// </param>
        /// <returns>
        /// <inheritdoc cref="get_accDefaultAction" path="/returns"/>
        /// </returns>
        /// <remarks>
        /// <inheritdoc cref="get_accDefaultAction" path="/remarks"/>
        /// </remarks>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal HRESULT get_accDefaultAction(VARIANT varChild, out SysFreeStringSafeHandle pszDefaultAction)
        {
            // Same ownership rule: dispose pszDefaultAction to free the native string.
            BSTR __pszDefaultAction_native;
            HRESULT __retVal = get_accDefaultAction(varChild, &__pszDefaultAction_native);
            pszDefaultAction = new SysFreeStringSafeHandle((nint)__pszDefaultAction_native, true);
            return __retVal;
        }
        /// <summary>Overload for <see cref="accLocation"/> returning <c>pxLeft</c>, <c>pyTop</c>, <c>pcxWidth</c> and <c>pcyHeight</c> as <c>out</c> parameters.</summary>
        /// <inheritdoc cref="accLocation" path="/summary"/>
        /// <param name="pxLeft">
        /// Receives the screen x-coordinate of the upper-left corner of the object.
        /// </param>
        /// <param name="pyTop">
        /// Receives the screen y-coordinate of the upper-left corner of the object.
        /// </param>
        /// <param name="pcxWidth">
        /// Receives the width of the object, in pixels.
        /// </param>
        /// <param name="pcyHeight">
        /// Receives the height of the object, in pixels.
        /// </param>
        /// <param name="varChild">
        /// A <see cref="VARIANT"/> that identifies what accessible object the screen location is to be returned from.
        /// </param>
        /// <returns>
        /// <inheritdoc cref="accLocation" path="/returns"/>
        /// </returns>
        /// <remarks>
        /// <inheritdoc cref="accLocation" path="/remarks"/>
        /// </remarks>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal HRESULT accLocation(out int pxLeft, out int pyTop, out int pcxWidth, out int pcyHeight, VARIANT varChild)
        {
            // All four outputs are pinned together and passed in the native order left, top,
            // width, height.
            fixed (int* pcyHeight_ptr = &pcyHeight)
            fixed (int* pcxWidth_ptr = &pcxWidth)
            fixed (int* pyTop_ptr = &pyTop)
            fixed (int* pxLeft_ptr = &pxLeft)
            {
                return accLocation(pxLeft_ptr, pyTop_ptr, pcxWidth_ptr, pcyHeight_ptr, varChild);
            }
        }
        /// <summary>Overload for <see cref="accNavigate"/> returning the end point as an <c>out</c> parameter.</summary>
        /// <inheritdoc cref="accNavigate" path="/summary"/>
        /// <param name="navDir">
        /// An integer that identifies in which direction to navigate.
        /// </param>
        /// <param name="varStart">
        /// A <see cref="VARIANT"/> that identifies the parent, sibling, or child from which to begin the navigation.
        /// </param>
        /// <param name="pvarEndUpAt">
        /// A <see cref="VARIANT"/> that receives the ending location that was reached by the navigation.
        /// </param>
        /// <returns>
        /// <inheritdoc cref="accNavigate" path="/returns"/>
        /// </returns>
        /// <remarks>
        /// <inheritdoc cref="accNavigate" path="/remarks"/>
        /// </remarks>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal HRESULT accNavigate(int navDir, VARIANT varStart, out VARIANT pvarEndUpAt)
        {
            // varStart is passed by value; only the end point is written back through the pinned
            // pointer.
            fixed (VARIANT* pvarEndUpAt_ptr = &pvarEndUpAt)
            {
                return accNavigate(navDir, varStart, pvarEndUpAt_ptr);
            }
        }
        /// <summary>Overload for <see cref="accHitTest"/> returning the hit element as an <c>out</c> parameter.</summary>
        /// <inheritdoc cref="accHitTest" path="/summary"/>
        /// <param name="xLeft">
        /// The screen x-coordinate of the point to test.
        /// </param>
        /// <param name="yTop">
        /// The screen y-coordinate of the point to test.
        /// </param>
        /// <param name="pvarChild">
        /// A <see cref="VARIANT"/> that receives the object or child located at the point.
        /// </param>
        /// <returns>
        /// <inheritdoc cref="accHitTest" path="/returns"/>
        /// </returns>
        /// <remarks>
        /// <inheritdoc cref="accHitTest" path="/remarks"/>
        /// </remarks>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal HRESULT accHitTest(int xLeft, int yTop, out VARIANT pvarChild)
        {
            // The point is given in screen coordinates; the hit result, whether an object or a
            // child ID, comes back in the pinned VARIANT.
            fixed (VARIANT* pvarChild_ptr = &pvarChild)
            {
                return accHitTest(xLeft, yTop, pvarChild_ptr);
            }
        }

        /// <summary>
        /// Dual interface: the declaration order of these members must match the Vtbl slots from
        /// get_accParent_8 onward, or managed implementations get wired to the wrong entries.
        /// </summary>
        [ComImport]
        [Guid("618736E0-3C3D-11CF-810C-00AA00389B71")]
        [InterfaceType(ComInterfaceType.InterfaceIsDual)]
        [SupportedOSPlatform("windows5.0")]
        internal interface Interface
        {
            /// <summary>
            /// PreserveSig on every member makes the HRESULT the real return value, so failures
            /// come back as codes and are not turned into exceptions; the static thunks rely on
            /// this to pass results straight through.
            /// </summary>
            [PreserveSig]
            HRESULT get_accParent(IDispatch** ppdispParent);
            [PreserveSig]
            HRESULT get_accChildCount(int* pcountChildren);
            [PreserveSig]
            HRESULT get_accChild(VARIANT varChild, IDispatch** ppdispChild);
            [PreserveSig]
            HRESULT get_accName(VARIANT varChild, BSTR* pszName);
            [PreserveSig]
            HRESULT get_accValue(VARIANT varChild, BSTR* pszValue);
            [PreserveSig]
            HRESULT get_accDescription(VARIANT varChild, BSTR* pszDescription);
            [PreserveSig]
            HRESULT get_accRole(VARIANT varChild, VARIANT* pvarRole);
            [PreserveSig]
            HRESULT get_accState(VARIANT varChild, VARIANT* pvarState);
            [PreserveSig]
            HRESULT get_accHelp(VARIANT varChild, BSTR* pszHelp);
            [PreserveSig]
            HRESULT get_accHelpTopic(BSTR* pszHelpFile, VARIANT varChild, int* pidTopic);
            [PreserveSig]
            HRESULT get_accKeyboardShortcut(VARIANT varChild, BSTR* pszKeyboardShortcut);
            [PreserveSig]
            HRESULT get_accFocus(VARIANT* pvarChild);
            [PreserveSig]
            HRESULT get_accSelection(VARIANT* pvarChildren);
            [PreserveSig]
            HRESULT get_accDefaultAction(VARIANT varChild, BSTR* pszDefaultAction);
            [PreserveSig]
            HRESULT accSelect(int flagsSelect, VARIANT varChild);
            [PreserveSig]
            HRESULT accLocation(int* pxLeft, int* pyTop, int* pcxWidth, int* pcyHeight, VARIANT varChild);
            [PreserveSig]
            HRESULT accNavigate(int navDir, VARIANT varStart, VARIANT* pvarEndUpAt);
            [PreserveSig]
            HRESULT accHitTest(int xLeft, int yTop, VARIANT* pvarChild);
            [PreserveSig]
            HRESULT accDoDefaultAction(VARIANT varChild);
            [PreserveSig]
            HRESULT put_accName(VARIANT varChild, BSTR szName);
            [PreserveSig]
            HRESULT put_accValue(VARIANT varChild, BSTR szValue);
        }

        /// <summary>
        /// Slot order is the ABI: native callers index this table by position, so fields must stay
        /// in the exact order IUnknown, then IDispatch, then IAccessible methods; inserting,
        /// removing or reordering a field shifts every later slot and makes callers invoke the
        /// wrong method.
        /// </summary>
        internal struct Vtbl
        {
            /// <summary>
            /// The first three slots are IUnknown, so any IAccessible pointer can also be used as
            /// an IUnknown pointer without adjustment.
            /// </summary>
            internal delegate* unmanaged[Stdcall]<IAccessible*, Guid*, void**, HRESULT> QueryInterface_1;
            internal delegate* unmanaged[Stdcall]<IAccessible*, uint> AddRef_2;
            internal delegate* unmanaged[Stdcall]<IAccessible*, uint> Release_3;
            /// <summary>
            /// Slots 4 to 7 are IDispatch; IAccessible is a dual interface, so these must precede
            /// the accessibility members even though this struct only wraps some of them.
            /// </summary>
            internal delegate* unmanaged[Stdcall]<IAccessible*, uint*, HRESULT> GetTypeInfoCount_4;
            internal delegate* unmanaged[Stdcall]<IAccessible*, uint, uint, ITypeInfo**, HRESULT> GetTypeInfo_5;
            internal delegate* unmanaged[Stdcall]<IAccessible*, Guid*, PWSTR*, uint, uint, int*, HRESULT> GetIDsOfNames_6;
            internal delegate* unmanaged[Stdcall]<IAccessible*, int, Guid*, uint, DISPATCH_FLAGS, DISPPARAMS*, VARIANT*, EXCEPINFO*, uint*, HRESULT> Invoke_7;
            /// <summary>
            /// From here the IAccessible members begin at slot 8, in the same order as the methods
            /// declared on Interface.
            /// </summary>
            internal delegate* unmanaged[Stdcall]<IAccessible*, IDispatch**, HRESULT> get_accParent_8;
            internal delegate* unmanaged[Stdcall]<IAccessible*, int*, HRESULT> get_accChildCount_9;
            internal delegate* unmanaged[Stdcall]<IAccessible*, VARIANT, IDispatch**, HRESULT> get_accChild_10;
            internal delegate* unmanaged[Stdcall]<IAccessible*, VARIANT, BSTR*, HRESULT> get_accName_11;
            internal delegate* unmanaged[Stdcall]<IAccessible*, VARIANT, BSTR*, HRESULT> get_accValue_12;
            internal delegate* unmanaged[Stdcall]<IAccessible*, VARIANT, BSTR*, HRESULT> get_accDescription_13;
            internal delegate* unmanaged[Stdcall]<IAccessible*, VARIANT, VARIANT*, HRESULT> get_accRole_14;
            internal delegate* unmanaged[Stdcall]<IAccessible*, VARIANT, VARIANT*, HRESULT> get_accState_15;
            internal delegate* unmanaged[Stdcall]<IAccessible*, VARIANT, BSTR*, HRESULT> get_accHelp_16;
            /// <summary>
            /// Unlike its neighbours, the out BSTR comes before varChild here; the order matches
            /// get_accHelpTopic on Interface and the wrappers must keep it.
            /// </summary>
            internal delegate* unmanaged[Stdcall]<IAccessible*, BSTR*, VARIANT, int*, HRESULT> get_accHelpTopic_17;
            internal delegate* unmanaged[Stdcall]<IAccessible*, VARIANT, BSTR*, HRESULT> get_accKeyboardShortcut_18;
            internal delegate* unmanaged[Stdcall]<IAccessible*, VARIANT*, HRESULT> get_accFocus_19;
            internal delegate* unmanaged[Stdcall]<IAccessible*, VARIANT*, HRESULT> get_accSelection_20;
            internal delegate* unmanaged[Stdcall]<IAccessible*, VARIANT, BSTR*, HRESULT> get_accDefaultAction_21;
            internal delegate* unmanaged[Stdcall]<IAccessible*, int, VARIANT, HRESULT> accSelect_22;
            /// <summary>
            /// The four out coordinates come before varChild, matching the parameter order of
            /// accLocation on Interface.
            /// </summary>
            internal delegate* unmanaged[Stdcall]<IAccessible*, int*, int*, int*, int*, VARIANT, HRESULT> accLocation_23;
            internal delegate* unmanaged[Stdcall]<IAccessible*, int, VARIANT, VARIANT*, HRESULT> accNavigate_24;
            internal delegate* unmanaged[Stdcall]<IAccessible*, int, int, VARIANT*, HRESULT> accHitTest_25;
            internal delegate* unmanaged[Stdcall]<IAccessible*, VARIANT, HRESULT> accDoDefaultAction_26;
            /// <summary>
            /// The put members take the BSTR by value, not by pointer, because the caller keeps
            /// ownership of the string it passes in.
            /// </summary>
            internal delegate* unmanaged[Stdcall]<IAccessible*, VARIANT, BSTR, HRESULT> put_accName_27;
            internal delegate* unmanaged[Stdcall]<IAccessible*, VARIANT, BSTR, HRESULT> put_accValue_28;
        }
    }
}
