/*
 * Lets managed code call a native COM type-information object, and lets native code call a managed
 * one, through one pointer-sized struct. For outgoing calls, an ITypeInfo* points at a native
 * object whose first word is the vtable pointer. The instance overloads here pin managed in, out,
 * ref and span arguments and pass them to pointer-taking overloads of the same name. For incoming
 * calls, the private static UnmanagedCallersOnly methods are stdcall entry points. Each finds the
 * managed object behind pThis with ComHelpers.UnwrapCCW, calls the nested Interface, and reports
 * failure as an HRESULT, except the three void release methods, which end the process.
 */
#pragma warning disable 0108 // new keyword hiding
#pragma warning disable 0114 // member hides inherited member
namespace Windows.Win32.System.Com
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
    [global::System.Runtime.InteropServices.Guid("00020401-0000-0000-C000-000000000046")]
    internal partial struct ITypeInfo :
        IVTable<Windows.Win32.System.Com.ITypeInfo, Windows.Win32.System.Com.ITypeInfo.Vtbl>, IVTable, IComIID
    {
        /// <summary>
        /// This pointer is the struct's only field, so an ITypeInfo* has the layout COM expects of
        /// an interface pointer: a pointer to a pointer to a table of function pointers. Adding a
        /// field ahead of it would break every native call made through this struct.
        /// </summary>
        private unsafe void** lpVtbl;
        /// <summary>
        /// The IID built from its parts, matching the Guid attribute on the struct. The two must
        /// stay identical, or QueryInterface requests and CCW lookups keyed on this value will not
        /// match the attribute.
        /// </summary>
        internal static readonly global::System.Guid IID_Guid = new global::System.Guid(0x00020401, 0x0000, 0x0000, 0xC0, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x46);

        /// <summary>
        /// Describes the native function table entry by entry, in slot order. Native callers index
        /// slots by position, so fields must never be reordered, inserted or removed. The numeric
        /// suffix is the one-based slot number: QueryInterface_1 is slot 0, GetTypeAttr_4 is slot
        /// 3, ReleaseVarDesc_22 is slot 21.
        /// </summary>
        internal struct Vtbl
        {
            /// <summary>
            /// The first three slots are the IUnknown methods every COM vtable starts with. The
            /// type-information methods begin at GetTypeAttr_4.
            /// </summary>
            internal unsafe delegate* unmanaged[Stdcall]<Windows.Win32.System.Com.ITypeInfo*, global::System.Guid*, void**, Windows.Win32.Foundation.HRESULT> QueryInterface_1;
            /// <summary>
            /// AddRef and Release return the new reference count as a plain uint rather than an
            /// HRESULT.
            /// </summary>
            internal unsafe delegate* unmanaged[Stdcall]<Windows.Win32.System.Com.ITypeInfo*, uint> AddRef_2;
            internal unsafe delegate* unmanaged[Stdcall]<Windows.Win32.System.Com.ITypeInfo*, uint> Release_3;
            /// <summary>
            /// A TYPEATTR obtained here is owned by the callee and goes back through
            /// ReleaseTypeAttr_20, not through a general allocator. FUNCDESC and VARDESC pair with
            /// slots 21 and 22 in the same way.
            /// </summary>
            internal unsafe delegate* unmanaged[Stdcall]<Windows.Win32.System.Com.ITypeInfo*, Windows.Win32.System.Com.TYPEATTR**, Windows.Win32.Foundation.HRESULT> GetTypeAttr_4;
            internal unsafe delegate* unmanaged[Stdcall]<Windows.Win32.System.Com.ITypeInfo*, Windows.Win32.System.Com.ITypeComp**, Windows.Win32.Foundation.HRESULT> GetTypeComp_5;
            internal unsafe delegate* unmanaged[Stdcall]<Windows.Win32.System.Com.ITypeInfo*, uint, Windows.Win32.System.Com.FUNCDESC**, Windows.Win32.Foundation.HRESULT> GetFuncDesc_6;
            internal unsafe delegate* unmanaged[Stdcall]<Windows.Win32.System.Com.ITypeInfo*, uint, Windows.Win32.System.Com.VARDESC**, Windows.Win32.Foundation.HRESULT> GetVarDesc_7;
            /// <summary>
            /// memid is signed here while the index-based slots take uint. Member ids and
            /// positional indexes are different kinds of value and must not be swapped.
            /// </summary>
            internal unsafe delegate* unmanaged[Stdcall]<Windows.Win32.System.Com.ITypeInfo*, int, Windows.Win32.Foundation.BSTR*, uint, uint*, Windows.Win32.Foundation.HRESULT> GetNames_8;
            internal unsafe delegate* unmanaged[Stdcall]<Windows.Win32.System.Com.ITypeInfo*, uint, uint*, Windows.Win32.Foundation.HRESULT> GetRefTypeOfImplType_9;
            internal unsafe delegate* unmanaged[Stdcall]<Windows.Win32.System.Com.ITypeInfo*, uint, Windows.Win32.System.Com.IMPLTYPEFLAGS*, Windows.Win32.Foundation.HRESULT> GetImplTypeFlags_10;
            internal unsafe delegate* unmanaged[Stdcall]<Windows.Win32.System.Com.ITypeInfo*, Windows.Win32.Foundation.PWSTR*, uint, int*, Windows.Win32.Foundation.HRESULT> GetIDsOfNames_11;
            /// <summary>
            /// The void* is the instance whose member is dispatched. The three trailing out
            /// pointers carry the result, exception details and the index of a bad argument.
            /// </summary>
            internal unsafe delegate* unmanaged[Stdcall]<Windows.Win32.System.Com.ITypeInfo*, void*, int, Windows.Win32.System.Com.DISPATCH_FLAGS, Windows.Win32.System.Com.DISPPARAMS*, Windows.Win32.System.Variant.VARIANT*, Windows.Win32.System.Com.EXCEPINFO*, uint*, Windows.Win32.Foundation.HRESULT> Invoke_12;
            internal unsafe delegate* unmanaged[Stdcall]<Windows.Win32.System.Com.ITypeInfo*, int, Windows.Win32.Foundation.BSTR*, Windows.Win32.Foundation.BSTR*, uint*, Windows.Win32.Foundation.BSTR*, Windows.Win32.Foundation.HRESULT> GetDocumentation_13;
            internal unsafe delegate* unmanaged[Stdcall]<Windows.Win32.System.Com.ITypeInfo*, int, Windows.Win32.System.Com.INVOKEKIND, Windows.Win32.Foundation.BSTR*, Windows.Win32.Foundation.BSTR*, ushort*, Windows.Win32.Foundation.HRESULT> GetDllEntry_14;
            internal unsafe delegate* unmanaged[Stdcall]<Windows.Win32.System.Com.ITypeInfo*, uint, Windows.Win32.System.Com.ITypeInfo**, Windows.Win32.Foundation.HRESULT> GetRefTypeInfo_15;
            internal unsafe delegate* unmanaged[Stdcall]<Windows.Win32.System.Com.ITypeInfo*, int, Windows.Win32.System.Com.INVOKEKIND, void**, Windows.Win32.Foundation.HRESULT> AddressOfMember_16;
            internal unsafe delegate* unmanaged[Stdcall]<Windows.Win32.System.Com.ITypeInfo*, Windows.Win32.System.Com.IUnknown*, global::System.Guid*, void**, Windows.Win32.Foundation.HRESULT> CreateInstance_17;
            internal unsafe delegate* unmanaged[Stdcall]<Windows.Win32.System.Com.ITypeInfo*, int, Windows.Win32.Foundation.BSTR*, Windows.Win32.Foundation.HRESULT> GetMops_18;
            internal unsafe delegate* unmanaged[Stdcall]<Windows.Win32.System.Com.ITypeInfo*, Windows.Win32.System.Com.ITypeLib**, uint*, Windows.Win32.Foundation.HRESULT> GetContainingTypeLib_19;
            /// <summary>
            /// The three release slots return void, so a native caller has no status to check. This
            /// is why their managed entry points below fail fast instead of returning an error.
            /// </summary>
            internal unsafe delegate* unmanaged[Stdcall]<Windows.Win32.System.Com.ITypeInfo*, Windows.Win32.System.Com.TYPEATTR*, void> ReleaseTypeAttr_20;
            internal unsafe delegate* unmanaged[Stdcall]<Windows.Win32.System.Com.ITypeInfo*, Windows.Win32.System.Com.FUNCDESC*, void> ReleaseFuncDesc_21;
            internal unsafe delegate* unmanaged[Stdcall]<Windows.Win32.System.Com.ITypeInfo*, Windows.Win32.System.Com.VARDESC*, void> ReleaseVarDesc_22;
        }

        /// <summary>
        /// Priority 1 makes the compiler pick this in/out overload over an equally applicable
        /// overload of lower priority. Callers can then pass a Guid and an out variable without
        /// writing &amp; themselves.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriorityAttribute(1)]
        internal unsafe Windows.Win32.Foundation.HRESULT QueryInterface(in global::System.Guid riid, out void* ppvObject)
        {
            // Both arguments are pinned for the length of the call so the GC cannot move them
            // while native code holds their addresses. riid is an in reference, so a caller's
            // readonly Guid is pinned in place rather than copied.
            fixed (void** local_ppvObject = &ppvObject)
            fixed (global::System.Guid* local_riid = &riid)
            {
                return QueryInterface(local_riid, local_ppvObject);
            }
        }

        /// <summary>
        /// On success the out pointer refers to a TYPEATTR owned by the type-information object. It
        /// must later be passed to ReleaseTypeAttr on this same object.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriorityAttribute(1)]
        internal unsafe Windows.Win32.Foundation.HRESULT GetTypeAttr(out Windows.Win32.System.Com.TYPEATTR* ppTypeAttr)
        {
            fixed (Windows.Win32.System.Com.TYPEATTR** local_ppTypeAttr = &ppTypeAttr)
            {
                return this.GetTypeAttr(local_ppTypeAttr);
            }
        }

        /// <summary>
        /// Native code reaches this method only through its function pointer, with the stdcall
        /// convention; managed code cannot call an UnmanagedCallersOnly method directly. An
        /// exception must not escape into the native caller, which is why the whole body sits
        /// inside a try.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe Windows.Win32.Foundation.HRESULT GetTypeAttr(Windows.Win32.System.Com.ITypeInfo* pThis, Windows.Win32.System.Com.TYPEATTR** ppTypeAttr)
        {
            try
            {
                // Recovers the managed Interface implementation that a COM-callable wrapper at
                // pThis stands for. A failure is passed straight back to the native caller
                // unchanged.
                Windows.Win32.Foundation.HRESULT __result = ComHelpers.UnwrapCCW<Windows.Win32.System.Com.ITypeInfo, Windows.Win32.System.Com.ITypeInfo.Interface>(pThis, out Windows.Win32.System.Com.ITypeInfo.Interface ____COM_object);
                if (__result.Failed)
                {
                    return __result;
                }

                return ____COM_object.GetTypeAttr(ppTypeAttr);
            }
            catch (global::System.Exception exception)
            {
                // Every managed exception becomes the HRESULT stored on it. For example, an
                // exception whose HResult is negative reaches the native caller as that failure
                // code rather than crossing the boundary as an exception.
                return (Windows.Win32.Foundation.HRESULT)exception.HResult;
            }
        }

        /// <summary>
        /// Forwards the out pointer untouched, so the managed implementation writes the ITypeComp*
        /// itself and owns its reference count.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe Windows.Win32.Foundation.HRESULT GetTypeComp(Windows.Win32.System.Com.ITypeInfo* pThis, Windows.Win32.System.Com.ITypeComp** ppTComp)
        {
            try
            {
                Windows.Win32.Foundation.HRESULT __result = ComHelpers.UnwrapCCW<Windows.Win32.System.Com.ITypeInfo, Windows.Win32.System.Com.ITypeInfo.Interface>(pThis, out Windows.Win32.System.Com.ITypeInfo.Interface ____COM_object);
                if (__result.Failed)
                {
                    return __result;
                }

                return ____COM_object.GetTypeComp(ppTComp);
            }
            catch (global::System.Exception exception)
            {
                return (Windows.Win32.Foundation.HRESULT)exception.HResult;
            }
        }

        /// <summary>
        /// index is a zero-based position among the type's functions. The FUNCDESC returned must
        /// later go back through ReleaseFuncDesc.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriorityAttribute(1)]
        internal unsafe Windows.Win32.Foundation.HRESULT GetFuncDesc(uint index, out Windows.Win32.System.Com.FUNCDESC* ppFuncDesc)
        {
            fixed (Windows.Win32.System.Com.FUNCDESC** local_ppFuncDesc = &ppFuncDesc)
            {
                return this.GetFuncDesc(index, local_ppFuncDesc);
            }
        }

        /// <summary>
        /// Same unwrap-forward-catch pattern as GetTypeAttr. The FUNCDESC** is written by the
        /// managed implementation, not by this shim.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe Windows.Win32.Foundation.HRESULT GetFuncDesc(Windows.Win32.System.Com.ITypeInfo* pThis, uint index, Windows.Win32.System.Com.FUNCDESC** ppFuncDesc)
        {
            try
            {
                Windows.Win32.Foundation.HRESULT __result = ComHelpers.UnwrapCCW<Windows.Win32.System.Com.ITypeInfo, Windows.Win32.System.Com.ITypeInfo.Interface>(pThis, out Windows.Win32.System.Com.ITypeInfo.Interface ____COM_object);
                if (__result.Failed)
                {
                    return __result;
                }

                return ____COM_object.GetFuncDesc(index, ppFuncDesc);
            }
            catch (global::System.Exception exception)
            {
                return (Windows.Win32.Foundation.HRESULT)exception.HResult;
            }
        }

        /// <summary>
        /// Like GetFuncDesc but for variables. The VARDESC returned must be freed with
        /// ReleaseVarDesc.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriorityAttribute(1)]
        internal unsafe Windows.Win32.Foundation.HRESULT GetVarDesc(uint index, out Windows.Win32.System.Com.VARDESC* ppVarDesc)
        {
            fixed (Windows.Win32.System.Com.VARDESC** local_ppVarDesc = &ppVarDesc)
            {
                return this.GetVarDesc(index, local_ppVarDesc);
            }
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe Windows.Win32.Foundation.HRESULT GetVarDesc(Windows.Win32.System.Com.ITypeInfo* pThis, uint index, Windows.Win32.System.Com.VARDESC** ppVarDesc)
        {
            try
            {
                Windows.Win32.Foundation.HRESULT __result = ComHelpers.UnwrapCCW<Windows.Win32.System.Com.ITypeInfo, Windows.Win32.System.Com.ITypeInfo.Interface>(pThis, out Windows.Win32.System.Com.ITypeInfo.Interface ____COM_object);
                if (__result.Failed)
                {
                    return __result;
                }

                return ____COM_object.GetVarDesc(index, ppVarDesc);
            }
            catch (global::System.Exception exception)
            {
                return (Windows.Win32.Foundation.HRESULT)exception.HResult;
            }
        }

        /// <summary>
        /// The span supplies both the buffer and its capacity, so callers cannot pass a count that
        /// disagrees with the buffer. pcNames reports how many slots were filled; entries past that
        /// count are not written. Each filled BSTR becomes the caller's to free.
        /// </summary>
        internal unsafe Windows.Win32.Foundation.HRESULT GetNames(int memid, global::System.Span<Windows.Win32.Foundation.BSTR> rgBstrNames, out uint pcNames)
        {
            fixed (uint* local_pcNames = &pcNames)
            fixed (Windows.Win32.Foundation.BSTR* local_rgBstrNames = rgBstrNames)
            {
                // The span length becomes cMaxNames. For example, a 4-element span passes 4, and a
                // member with 2 names comes back with pcNames = 2 and only the first two entries
                // set.
                return this.GetNames(memid, local_rgBstrNames, (uint)rgBstrNames.Length, local_pcNames);
            }
        }

        /// <summary>
        /// cMaxNames arrives from native code and bounds rgBstrNames. The managed implementation
        /// must not write past it.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe Windows.Win32.Foundation.HRESULT GetNames(Windows.Win32.System.Com.ITypeInfo* pThis, int memid, Windows.Win32.Foundation.BSTR* rgBstrNames, uint cMaxNames, uint* pcNames)
        {
            try
            {
                Windows.Win32.Foundation.HRESULT __result = ComHelpers.UnwrapCCW<Windows.Win32.System.Com.ITypeInfo, Windows.Win32.System.Com.ITypeInfo.Interface>(pThis, out Windows.Win32.System.Com.ITypeInfo.Interface ____COM_object);
                if (__result.Failed)
                {
                    return __result;
                }

                return ____COM_object.GetNames(memid, rgBstrNames, cMaxNames, pcNames);
            }
            catch (global::System.Exception exception)
            {
                return (Windows.Win32.Foundation.HRESULT)exception.HResult;
            }
        }

        /// <summary>
        /// Converts an implemented-type index into a handle, which GetRefTypeInfo can then turn
        /// into another ITypeInfo.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriorityAttribute(1)]
        internal unsafe Windows.Win32.Foundation.HRESULT GetRefTypeOfImplType(uint index, out uint pRefType)
        {
            fixed (uint* local_pRefType = &pRefType)
            {
                return this.GetRefTypeOfImplType(index, local_pRefType);
            }
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe Windows.Win32.Foundation.HRESULT GetRefTypeOfImplType(Windows.Win32.System.Com.ITypeInfo* pThis, uint index, uint* pRefType)
        {
            try
            {
                Windows.Win32.Foundation.HRESULT __result = ComHelpers.UnwrapCCW<Windows.Win32.System.Com.ITypeInfo, Windows.Win32.System.Com.ITypeInfo.Interface>(pThis, out Windows.Win32.System.Com.ITypeInfo.Interface ____COM_object);
                if (__result.Failed)
                {
                    return __result;
                }

                return ____COM_object.GetRefTypeOfImplType(index, pRefType);
            }
            catch (global::System.Exception exception)
            {
                return (Windows.Win32.Foundation.HRESULT)exception.HResult;
            }
        }

        /// <summary>
        /// Reads the flags for the implemented type at index. The enum is pinned directly because
        /// its layout matches the native value.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriorityAttribute(1)]
        internal unsafe Windows.Win32.Foundation.HRESULT GetImplTypeFlags(uint index, out Windows.Win32.System.Com.IMPLTYPEFLAGS pImplTypeFlags)
        {
            fixed (Windows.Win32.System.Com.IMPLTYPEFLAGS* local_pImplTypeFlags = &pImplTypeFlags)
            {
                return this.GetImplTypeFlags(index, local_pImplTypeFlags);
            }
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe Windows.Win32.Foundation.HRESULT GetImplTypeFlags(Windows.Win32.System.Com.ITypeInfo* pThis, uint index, Windows.Win32.System.Com.IMPLTYPEFLAGS* pImplTypeFlags)
        {
            try
            {
                Windows.Win32.Foundation.HRESULT __result = ComHelpers.UnwrapCCW<Windows.Win32.System.Com.ITypeInfo, Windows.Win32.System.Com.ITypeInfo.Interface>(pThis, out Windows.Win32.System.Com.ITypeInfo.Interface ____COM_object);
                if (__result.Failed)
                {
                    return __result;
                }

                return ____COM_object.GetImplTypeFlags(index, pImplTypeFlags);
            }
            catch (global::System.Exception exception)
            {
                return (Windows.Win32.Foundation.HRESULT)exception.HResult;
            }
        }

        /// <summary>
        /// Maps names to member ids, filling pMemId in the same order as rgszNames.
        /// </summary>
        internal unsafe Windows.Win32.Foundation.HRESULT GetIDsOfNames(global::System.ReadOnlySpan<Windows.Win32.Foundation.PWSTR> rgszNames, global::System.Span<int> pMemId)
        {
            // Fixing a span pins its first element; an empty span yields a null pointer rather
            // than throwing.
            fixed (int* local_pMemId = pMemId)
            fixed (Windows.Win32.Foundation.PWSTR* local_rgszNames = rgszNames)
            {
                // The names and ids arrays are paired one to one, so their lengths must match.
                // Example: 3 names with 2 id slots throws before any native
                // call is made.
                if (rgszNames.Length != pMemId.Length)
                {
                    throw new global::System.ArgumentException();
                }

                // The count comes from the ids span unless it is empty, in which case the names
                // length is used. Example: two empty spans pass cNames = 0 and null
                // pointers.
                return this.GetIDsOfNames(local_rgszNames, (uint)(pMemId.IsEmpty ? rgszNames.Length : pMemId.Length), local_pMemId);
            }
        }

        /// <summary>
        /// cNames is the count the managed overload worked out, and it bounds both arrays for the
        /// implementation.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe Windows.Win32.Foundation.HRESULT GetIDsOfNames(Windows.Win32.System.Com.ITypeInfo* pThis, Windows.Win32.Foundation.PWSTR* rgszNames, uint cNames, int* pMemId)
        {
            try
            {
                Windows.Win32.Foundation.HRESULT __result = ComHelpers.UnwrapCCW<Windows.Win32.System.Com.ITypeInfo, Windows.Win32.System.Com.ITypeInfo.Interface>(pThis, out Windows.Win32.System.Com.ITypeInfo.Interface ____COM_object);
                if (__result.Failed)
                {
                    return __result;
                }

                return ____COM_object.GetIDsOfNames(rgszNames, cNames, pMemId);
            }
            catch (global::System.Exception exception)
            {
                return (Windows.Win32.Foundation.HRESULT)exception.HResult;
            }
        }

        /// <summary>
        /// pDispParams is passed by ref because the callee reads the arguments it describes.
        /// pVarResult, pExcepInfo and puArgErr are outputs the callee fills.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriorityAttribute(1)]
        internal unsafe Windows.Win32.Foundation.HRESULT Invoke(void* pvInstance, int memid, Windows.Win32.System.Com.DISPATCH_FLAGS wFlags, ref Windows.Win32.System.Com.DISPPARAMS pDispParams, out Windows.Win32.System.Variant.VARIANT pVarResult, out Windows.Win32.System.Com.EXCEPINFO pExcepInfo, out uint puArgErr)
        {
            // All four arguments stay pinned until Invoke returns, since the callee may write the
            // result, exception data and argument index at any point during the call.
            fixed (uint* local_puArgErr = &puArgErr)
            fixed (Windows.Win32.System.Com.EXCEPINFO* local_pExcepInfo = &pExcepInfo)
            fixed (Windows.Win32.System.Variant.VARIANT* local_pVarResult = &pVarResult)
            fixed (Windows.Win32.System.Com.DISPPARAMS* local_pDispParams = &pDispParams)
            {
                return this.Invoke(pvInstance, memid, wFlags, local_pDispParams, local_pVarResult, local_pExcepInfo, local_puArgErr);
            }
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe Windows.Win32.Foundation.HRESULT Invoke(Windows.Win32.System.Com.ITypeInfo* pThis, void* pvInstance, int memid, Windows.Win32.System.Com.DISPATCH_FLAGS wFlags, Windows.Win32.System.Com.DISPPARAMS* pDispParams, Windows.Win32.System.Variant.VARIANT* pVarResult, Windows.Win32.System.Com.EXCEPINFO* pExcepInfo, uint* puArgErr)
        {
            try
            {
                Windows.Win32.Foundation.HRESULT __result = ComHelpers.UnwrapCCW<Windows.Win32.System.Com.ITypeInfo, Windows.Win32.System.Com.ITypeInfo.Interface>(pThis, out Windows.Win32.System.Com.ITypeInfo.Interface ____COM_object);
                if (__result.Failed)
                {
                    return __result;
                }

                return ____COM_object.Invoke(pvInstance, memid, wFlags, pDispParams, pVarResult, pExcepInfo, puArgErr);
            }
            catch (global::System.Exception exception)
            {
                return (Windows.Win32.Foundation.HRESULT)exception.HResult;
            }
        }

        /// <summary>
        /// Native strings are returned as owning safe handles, so disposing a handle, or letting it
        /// be finalized, releases its string.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriorityAttribute(1)]
        internal unsafe Windows.Win32.Foundation.HRESULT GetDocumentation(int memid, out SysFreeStringSafeHandle pBstrName, out SysFreeStringSafeHandle pBstrDocString, out uint pdwHelpContext, out SysFreeStringSafeHandle pBstrHelpFile)
        {
            fixed (uint* local_pdwHelpContext = &pdwHelpContext)
            {
                Windows.Win32.Foundation.BSTR local_pBstrName;
                Windows.Win32.Foundation.BSTR local_pBstrDocString;
                Windows.Win32.Foundation.BSTR local_pBstrHelpFile;
                // The three strings land in stack locals first. Stack locals need no pinning,
                // which is why only the help context is fixed.
                Windows.Win32.Foundation.HRESULT __result = this.GetDocumentation(memid, &local_pBstrName, &local_pBstrDocString, local_pdwHelpContext, &local_pBstrHelpFile);
                // The handles are built whatever __result is. Callers should check the HRESULT
                // before reading them.
                pBstrName = new SysFreeStringSafeHandle((nint)local_pBstrName, ownsHandle: true);
                pBstrDocString = new SysFreeStringSafeHandle((nint)local_pBstrDocString, ownsHandle: true);
                pBstrHelpFile = new SysFreeStringSafeHandle((nint)local_pBstrHelpFile, ownsHandle: true);
                return __result;
            }
        }

        /// <summary>
        /// Passing null for all three optional BSTR pointers asks only for the help context, so no
        /// strings are allocated and none need freeing.
        /// </summary>
        internal unsafe Windows.Win32.Foundation.HRESULT GetDocumentation(int memid, out uint pdwHelpContext)
        {
            fixed (uint* local_pdwHelpContext = &pdwHelpContext)
            {
                return this.GetDocumentation(memid, null, null, local_pdwHelpContext, null);
            }
        }

        /// <summary>
        /// The Optional attributes mark the three BSTR pointers that native callers may pass as
        /// null. The managed implementation must skip any that are null.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe Windows.Win32.Foundation.HRESULT GetDocumentation(Windows.Win32.System.Com.ITypeInfo* pThis, int memid, [global::System.Runtime.InteropServices.OptionalAttribute] Windows.Win32.Foundation.BSTR* pBstrName, [global::System.Runtime.InteropServices.OptionalAttribute] Windows.Win32.Foundation.BSTR* pBstrDocString, uint* pdwHelpContext, [global::System.Runtime.InteropServices.OptionalAttribute] Windows.Win32.Foundation.BSTR* pBstrHelpFile)
        {
            try
            {
                Windows.Win32.Foundation.HRESULT __result = ComHelpers.UnwrapCCW<Windows.Win32.System.Com.ITypeInfo, Windows.Win32.System.Com.ITypeInfo.Interface>(pThis, out Windows.Win32.System.Com.ITypeInfo.Interface ____COM_object);
                if (__result.Failed)
                {
                    return __result;
                }

                return ____COM_object.GetDocumentation(memid, pBstrName, pBstrDocString, pdwHelpContext, pBstrHelpFile);
            }
            catch (global::System.Exception exception)
            {
                return (Windows.Win32.Foundation.HRESULT)exception.HResult;
            }
        }

        /// <summary>
        /// pwOrdinal is pinned while the two strings go through stack locals and come out as owning
        /// safe handles. The handles are created even when the call fails.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriorityAttribute(1)]
        internal unsafe Windows.Win32.Foundation.HRESULT GetDllEntry(int memid, Windows.Win32.System.Com.INVOKEKIND invKind, out SysFreeStringSafeHandle pBstrDllName, out SysFreeStringSafeHandle pBstrName, out ushort pwOrdinal)
        {
            fixed (ushort* local_pwOrdinal = &pwOrdinal)
            {
                Windows.Win32.Foundation.BSTR local_pBstrDllName;
                Windows.Win32.Foundation.BSTR local_pBstrName;
                Windows.Win32.Foundation.HRESULT __result = this.GetDllEntry(memid, invKind, &local_pBstrDllName, &local_pBstrName, local_pwOrdinal);
                pBstrDllName = new SysFreeStringSafeHandle((nint)local_pBstrDllName, ownsHandle: true);
                pBstrName = new SysFreeStringSafeHandle((nint)local_pBstrName, ownsHandle: true);
                return __result;
            }
        }

        /// <summary>
        /// Requests only the ordinal. Both string pointers are null, so nothing is allocated for
        /// the caller to release.
        /// </summary>
        internal unsafe Windows.Win32.Foundation.HRESULT GetDllEntry(int memid, Windows.Win32.System.Com.INVOKEKIND invKind, out ushort pwOrdinal)
        {
            fixed (ushort* local_pwOrdinal = &pwOrdinal)
            {
                return this.GetDllEntry(memid, invKind, null, null, local_pwOrdinal);
            }
        }

        /// <summary>
        /// pBstrDllName and pBstrName may arrive as null from native callers, so the managed
        /// implementation must not write through them unchecked.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe Windows.Win32.Foundation.HRESULT GetDllEntry(Windows.Win32.System.Com.ITypeInfo* pThis, int memid, Windows.Win32.System.Com.INVOKEKIND invKind, [global::System.Runtime.InteropServices.OptionalAttribute] Windows.Win32.Foundation.BSTR* pBstrDllName, [global::System.Runtime.InteropServices.OptionalAttribute] Windows.Win32.Foundation.BSTR* pBstrName, ushort* pwOrdinal)
        {
            try
            {
                Windows.Win32.Foundation.HRESULT __result = ComHelpers.UnwrapCCW<Windows.Win32.System.Com.ITypeInfo, Windows.Win32.System.Com.ITypeInfo.Interface>(pThis, out Windows.Win32.System.Com.ITypeInfo.Interface ____COM_object);
                if (__result.Failed)
                {
                    return __result;
                }

                return ____COM_object.GetDllEntry(memid, invKind, pBstrDllName, pBstrName, pwOrdinal);
            }
            catch (global::System.Exception exception)
            {
                return (Windows.Win32.Foundation.HRESULT)exception.HResult;
            }
        }

        /// <summary>
        /// hRefType is a handle such as one produced by GetRefTypeOfImplType, not an index. The
        /// ITypeInfo** is filled by the managed implementation.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe Windows.Win32.Foundation.HRESULT GetRefTypeInfo(Windows.Win32.System.Com.ITypeInfo* pThis, uint hRefType, Windows.Win32.System.Com.ITypeInfo** ppTInfo)
        {
            try
            {
                Windows.Win32.Foundation.HRESULT __result = ComHelpers.UnwrapCCW<Windows.Win32.System.Com.ITypeInfo, Windows.Win32.System.Com.ITypeInfo.Interface>(pThis, out Windows.Win32.System.Com.ITypeInfo.Interface ____COM_object);
                if (__result.Failed)
                {
                    return __result;
                }

                return ____COM_object.GetRefTypeInfo(hRefType, ppTInfo);
            }
            catch (global::System.Exception exception)
            {
                return (Windows.Win32.Foundation.HRESULT)exception.HResult;
            }
        }

        /// <summary>
        /// Returns a raw address for the member selected by memid and invKind. invKind tells a
        /// property getter, setter or plain method apart when they share a memid.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriorityAttribute(1)]
        internal unsafe Windows.Win32.Foundation.HRESULT AddressOfMember(int memid, Windows.Win32.System.Com.INVOKEKIND invKind, out void* ppv)
        {
            fixed (void** local_ppv = &ppv)
            {
                return this.AddressOfMember(memid, invKind, local_ppv);
            }
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe Windows.Win32.Foundation.HRESULT AddressOfMember(Windows.Win32.System.Com.ITypeInfo* pThis, int memid, Windows.Win32.System.Com.INVOKEKIND invKind, void** ppv)
        {
            try
            {
                Windows.Win32.Foundation.HRESULT __result = ComHelpers.UnwrapCCW<Windows.Win32.System.Com.ITypeInfo, Windows.Win32.System.Com.ITypeInfo.Interface>(pThis, out Windows.Win32.System.Com.ITypeInfo.Interface ____COM_object);
                if (__result.Failed)
                {
                    return __result;
                }

                return ____COM_object.AddressOfMember(memid, invKind, ppv);
            }
            catch (global::System.Exception exception)
            {
                return (Windows.Win32.Foundation.HRESULT)exception.HResult;
            }
        }

        /// <summary>
        /// riid is pinned in place like QueryInterface's. pUnkOuter is already a pointer and goes
        /// through unchanged, so null means no aggregating outer object.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriorityAttribute(1)]
        internal unsafe Windows.Win32.Foundation.HRESULT CreateInstance(Windows.Win32.System.Com.IUnknown* pUnkOuter, in global::System.Guid riid, out void* ppvObj)
        {
            fixed (void** local_ppvObj = &ppvObj)
            fixed (global::System.Guid* local_riid = &riid)
            {
                return this.CreateInstance(pUnkOuter, local_riid, local_ppvObj);
            }
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe Windows.Win32.Foundation.HRESULT CreateInstance(Windows.Win32.System.Com.ITypeInfo* pThis, Windows.Win32.System.Com.IUnknown* pUnkOuter, global::System.Guid* riid, void** ppvObj)
        {
            try
            {
                Windows.Win32.Foundation.HRESULT __result = ComHelpers.UnwrapCCW<Windows.Win32.System.Com.ITypeInfo, Windows.Win32.System.Com.ITypeInfo.Interface>(pThis, out Windows.Win32.System.Com.ITypeInfo.Interface ____COM_object);
                if (__result.Failed)
                {
                    return __result;
                }

                return ____COM_object.CreateInstance(pUnkOuter, riid, ppvObj);
            }
            catch (global::System.Exception exception)
            {
                return (Windows.Win32.Foundation.HRESULT)exception.HResult;
            }
        }

        /// <summary>
        /// Returns the string through an owning safe handle, built whether or not the call
        /// succeeded.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriorityAttribute(1)]
        internal unsafe Windows.Win32.Foundation.HRESULT GetMops(int memid, out SysFreeStringSafeHandle pBstrMops)
        {
            // A stack local needs no fixed statement, so its address can be taken directly.
            Windows.Win32.Foundation.BSTR local_pBstrMops;
            Windows.Win32.Foundation.HRESULT __result = this.GetMops(memid, &local_pBstrMops);
            pBstrMops = new SysFreeStringSafeHandle((nint)local_pBstrMops, ownsHandle: true);
            return __result;
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe Windows.Win32.Foundation.HRESULT GetMops(Windows.Win32.System.Com.ITypeInfo* pThis, int memid, Windows.Win32.Foundation.BSTR* pBstrMops)
        {
            try
            {
                Windows.Win32.Foundation.HRESULT __result = ComHelpers.UnwrapCCW<Windows.Win32.System.Com.ITypeInfo, Windows.Win32.System.Com.ITypeInfo.Interface>(pThis, out Windows.Win32.System.Com.ITypeInfo.Interface ____COM_object);
                if (__result.Failed)
                {
                    return __result;
                }

                return ____COM_object.GetMops(memid, pBstrMops);
            }
            catch (global::System.Exception exception)
            {
                return (Windows.Win32.Foundation.HRESULT)exception.HResult;
            }
        }

        /// <summary>
        /// ppTLib is already a raw pointer and is forwarded as is. Only pIndex needs pinning to
        /// receive the type's position within the library.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriorityAttribute(1)]
        internal unsafe Windows.Win32.Foundation.HRESULT GetContainingTypeLib(Windows.Win32.System.Com.ITypeLib** ppTLib, out uint pIndex)
        {
            fixed (uint* local_pIndex = &pIndex)
            {
                return this.GetContainingTypeLib(ppTLib, local_pIndex);
            }
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe Windows.Win32.Foundation.HRESULT GetContainingTypeLib(Windows.Win32.System.Com.ITypeInfo* pThis, Windows.Win32.System.Com.ITypeLib** ppTLib, uint* pIndex)
        {
            try
            {
                Windows.Win32.Foundation.HRESULT __result = ComHelpers.UnwrapCCW<Windows.Win32.System.Com.ITypeInfo, Windows.Win32.System.Com.ITypeInfo.Interface>(pThis, out Windows.Win32.System.Com.ITypeInfo.Interface ____COM_object);
                if (__result.Failed)
                {
                    return __result;
                }

                return ____COM_object.GetContainingTypeLib(ppTLib, pIndex);
            }
            catch (global::System.Exception exception)
            {
                return (Windows.Win32.Foundation.HRESULT)exception.HResult;
            }
        }

        /// <summary>
        /// The pinned address is the address of the referenced variable. Passing *p, where p is the
        /// pointer GetTypeAttr returned, therefore hands back the original block, while passing a
        /// copied local would hand over the copy's address instead.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriorityAttribute(1)]
        internal unsafe void ReleaseTypeAttr(in Windows.Win32.System.Com.TYPEATTR pTypeAttr)
        {
            fixed (Windows.Win32.System.Com.TYPEATTR* local_pTypeAttr = &pTypeAttr)
            {
                this.ReleaseTypeAttr(local_pTypeAttr);
            }
        }

        /// <summary>
        /// This slot returns void, so a failure has no status code to travel back to native code.
        /// </summary>
        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe void ReleaseTypeAttr(Windows.Win32.System.Com.ITypeInfo* pThis, Windows.Win32.System.Com.TYPEATTR* pTypeAttr)
        {
            try
            {
                Windows.Win32.Foundation.HRESULT __result = ComHelpers.UnwrapCCW<Windows.Win32.System.Com.ITypeInfo, Windows.Win32.System.Com.ITypeInfo.Interface>(pThis, out Windows.Win32.System.Com.ITypeInfo.Interface ____COM_object);
                // With no return value to carry a failed unwrap, the failure is raised through
                // ThrowOnFailure, and any exception it produces reaches the catch below.
                __result.ThrowOnFailure();

                ____COM_object.ReleaseTypeAttr(pTypeAttr);
            }
            catch (global::System.Exception exception)
            {
                // Exceptions cannot cross back into native code and there is no HRESULT to report
                // them in, so the process is terminated with the exception attached for
                // diagnostics.
                global::System.Environment.FailFast("COM object threw an exception from a non-HRESULT returning method.", exception);
                throw;
            }
        }

        /// <summary>
        /// Same in-reference rule as ReleaseTypeAttr: pass the FUNCDESC that GetFuncDesc's pointer
        /// refers to, not a copy of it.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriorityAttribute(1)]
        internal unsafe void ReleaseFuncDesc(in Windows.Win32.System.Com.FUNCDESC pFuncDesc)
        {
            fixed (Windows.Win32.System.Com.FUNCDESC* local_pFuncDesc = &pFuncDesc)
            {
                this.ReleaseFuncDesc(local_pFuncDesc);
            }
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe void ReleaseFuncDesc(Windows.Win32.System.Com.ITypeInfo* pThis, Windows.Win32.System.Com.FUNCDESC* pFuncDesc)
        {
            try
            {
                Windows.Win32.Foundation.HRESULT __result = ComHelpers.UnwrapCCW<Windows.Win32.System.Com.ITypeInfo, Windows.Win32.System.Com.ITypeInfo.Interface>(pThis, out Windows.Win32.System.Com.ITypeInfo.Interface ____COM_object);
                __result.ThrowOnFailure();

                ____COM_object.ReleaseFuncDesc(pFuncDesc);
            }
            catch (global::System.Exception exception)
            {
                global::System.Environment.FailFast("COM object threw an exception from a non-HRESULT returning method.", exception);
                throw;
            }
        }

        /// <summary>
        /// Pass the VARDESC that GetVarDesc's pointer refers to, so its original address is
        /// released.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriorityAttribute(1)]
        internal unsafe void ReleaseVarDesc(in Windows.Win32.System.Com.VARDESC pVarDesc)
        {
            fixed (Windows.Win32.System.Com.VARDESC* local_pVarDesc = &pVarDesc)
            {
                this.ReleaseVarDesc(local_pVarDesc);
            }
        }

        [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
        private static unsafe void ReleaseVarDesc(Windows.Win32.System.Com.ITypeInfo* pThis, Windows.Win32.System.Com.VARDESC* pVarDesc)
        {
            try
            {
                Windows.Win32.Foundation.HRESULT __result = ComHelpers.UnwrapCCW<Windows.Win32.System.Com.ITypeInfo, Windows.Win32.System.Com.ITypeInfo.Interface>(pThis, out Windows.Win32.System.Com.ITypeInfo.Interface ____COM_object);
                __result.ThrowOnFailure();

                ____COM_object.ReleaseVarDesc(pVarDesc);
            }
            catch (global::System.Exception exception)
            {
                global::System.Environment.FailFast("COM object threw an exception from a non-HRESULT returning method.", exception);
                throw;
            }
        }

        /// <summary>
        /// The managed view of the same interface, used both to call native objects and as the
        /// contract managed implementations satisfy. Because the interface type is
        /// InterfaceIsIUnknown, the runtime supplies the three IUnknown slots. Declaration order
        /// then sets the remaining slots, so these methods must stay in Vtbl order from GetTypeAttr
        /// on.
        /// </summary>
        [global::System.Runtime.InteropServices.ComImport]
        [global::System.Runtime.InteropServices.Guid("00020401-0000-0000-C000-000000000046")]
        [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
        internal interface Interface
        {
            /// <summary>
            /// PreserveSig makes each HRESULT come back as a return value instead of being turned
            /// into an exception, so callers must check it themselves.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe Windows.Win32.Foundation.HRESULT GetTypeAttr(Windows.Win32.System.Com.TYPEATTR** ppTypeAttr);

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe Windows.Win32.Foundation.HRESULT GetTypeComp(Windows.Win32.System.Com.ITypeComp** ppTComp);

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe Windows.Win32.Foundation.HRESULT GetFuncDesc(uint index, Windows.Win32.System.Com.FUNCDESC** ppFuncDesc);

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe Windows.Win32.Foundation.HRESULT GetVarDesc(uint index, Windows.Win32.System.Com.VARDESC** ppVarDesc);

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe Windows.Win32.Foundation.HRESULT GetNames(int memid, Windows.Win32.Foundation.BSTR* rgBstrNames, uint cMaxNames, uint* pcNames);

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe Windows.Win32.Foundation.HRESULT GetRefTypeOfImplType(uint index, uint* pRefType);

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe Windows.Win32.Foundation.HRESULT GetImplTypeFlags(uint index, Windows.Win32.System.Com.IMPLTYPEFLAGS* pImplTypeFlags);

            /// <summary>
            /// The names and ids arrays are raw pointers here, so cNames is the only bound for
            /// either one.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe Windows.Win32.Foundation.HRESULT GetIDsOfNames(Windows.Win32.Foundation.PWSTR* rgszNames, uint cNames, int* pMemId);

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe Windows.Win32.Foundation.HRESULT Invoke(void* pvInstance, int memid, Windows.Win32.System.Com.DISPATCH_FLAGS wFlags, Windows.Win32.System.Com.DISPPARAMS* pDispParams, Windows.Win32.System.Variant.VARIANT* pVarResult, Windows.Win32.System.Com.EXCEPINFO* pExcepInfo, uint* puArgErr);

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe Windows.Win32.Foundation.HRESULT GetDocumentation(int memid, [global::System.Runtime.InteropServices.OptionalAttribute] Windows.Win32.Foundation.BSTR* pBstrName, [global::System.Runtime.InteropServices.OptionalAttribute] Windows.Win32.Foundation.BSTR* pBstrDocString, uint* pdwHelpContext, [global::System.Runtime.InteropServices.OptionalAttribute] Windows.Win32.Foundation.BSTR* pBstrHelpFile);

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe Windows.Win32.Foundation.HRESULT GetDllEntry(int memid, Windows.Win32.System.Com.INVOKEKIND invKind, [global::System.Runtime.InteropServices.OptionalAttribute] Windows.Win32.Foundation.BSTR* pBstrDllName, [global::System.Runtime.InteropServices.OptionalAttribute] Windows.Win32.Foundation.BSTR* pBstrName, ushort* pwOrdinal);

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe Windows.Win32.Foundation.HRESULT GetRefTypeInfo(uint hRefType, Windows.Win32.System.Com.ITypeInfo** ppTInfo);

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe Windows.Win32.Foundation.HRESULT AddressOfMember(int memid, Windows.Win32.System.Com.INVOKEKIND invKind, void** ppv);

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe Windows.Win32.Foundation.HRESULT CreateInstance(Windows.Win32.System.Com.IUnknown* pUnkOuter, global::System.Guid* riid, void** ppvObj);

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe Windows.Win32.Foundation.HRESULT GetMops(int memid, Windows.Win32.Foundation.BSTR* pBstrMops);

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe Windows.Win32.Foundation.HRESULT GetContainingTypeLib(Windows.Win32.System.Com.ITypeLib** ppTLib, uint* pIndex);

            /// <summary>
            /// The release methods return nothing. Their entry points fail fast because they cannot
            /// report an error.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe void ReleaseTypeAttr(Windows.Win32.System.Com.TYPEATTR* pTypeAttr);

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe void ReleaseFuncDesc(Windows.Win32.System.Com.FUNCDESC* pFuncDesc);

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            unsafe void ReleaseVarDesc(Windows.Win32.System.Com.VARDESC* pVarDesc);
        }

        /// <summary>
        /// The requested IID is taken from T's GUID via reflection, so T must carry the GUID of the
        /// interface it represents. On success ppv holds a new reference that the caller is
        /// responsible for releasing.
        /// </summary>
        internal unsafe Windows.Win32.Foundation.HRESULT QueryInterface<T>(out T* ppv)
            where T : unmanaged
        {
            // The Guid is copied to a stack local so its address can be passed without a fixed
            // statement.
            global::System.Guid local_riid = typeof(T).GUID;
            void* local_ppv;
            // local_ppv receives the interface pointer on success; on failure it is not used.
            Windows.Win32.Foundation.HRESULT __result = QueryInterface(&local_riid, &local_ppv);
            if (__result.Succeeded)
            {
                ppv = (T*)local_ppv;
            }
            else
            {
                // A failure always gives the caller null rather than whatever the callee left
                // behind, so ppv is only usable when the HRESULT succeeds.
                ppv = null;
            }

            return __result;
        }
    }
}
