namespace Windows.Win32.System.Com;

#region Additional Methods

[global::System.Runtime.InteropServices.Guid("00020400-0000-0000-C000-000000000046")]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal partial struct IDispatch : IComIID
{
    /// <summary>
    /// Must stay the only instance field so the struct has the same layout as a native COM
    /// interface pointer, whose first word addresses the method table.
    /// </summary>
    private unsafe void** lpVtbl;

    /// <summary>The IID of this interface.</summary>
    internal static readonly global::System.Guid IID_Guid = typeof(Windows.Win32.System.Com.IDispatch).GUID;

    /// <summary>
    /// Priority 1 makes the compiler pick this ref-based overload over the pointer overload when
    /// both apply, so callers can pass a Guid and an out variable directly.
    /// </summary>
    [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
    internal unsafe global::Windows.Win32.Foundation.HRESULT QueryInterface(in global::System.Guid riid, out void* ppvObject)
    {
        // Pinning both arguments keeps their addresses fixed while native code writes through
        // them; the pointer overload does the actual call.
        fixed (void** ppvObject2 = &ppvObject)
        fixed (global::System.Guid* riid2 = &riid)
        {
            return QueryInterface(riid2, ppvObject2);
        }
    }

    /// <summary>
    /// Preferred over the pointer form; the count is written straight into the caller's variable.
    /// </summary>
    [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
    internal unsafe global::Windows.Win32.Foundation.HRESULT GetTypeInfoCount(out uint pctinfo)
    {
        // The out variable is pinned only for the length of the native call.
        fixed (uint* pctinfo2 = &pctinfo)
        {
            return GetTypeInfoCount(pctinfo2);
        }
    }

    /// <summary>
    /// The two spans are paired by index: each name maps to the DISPID at the same position, so
    /// their lengths must match.
    /// </summary>
    internal unsafe global::Windows.Win32.Foundation.HRESULT GetIDsOfNames(in global::System.Guid riid, global::System.ReadOnlySpan<global::Windows.Win32.Foundation.PWSTR> rgszNames, uint lcid, global::System.Span<int> rgDispId)
    {
        // Pinning an empty span yields a null pointer, which lets a caller pass an empty span to
        // mean "no array".
        fixed (int* rgDispId2 = &rgDispId.GetPinnableReference())
        fixed (global::Windows.Win32.Foundation.PWSTR* rgszNames2 = &rgszNames.GetPinnableReference())
        {
            // riid is pinned inside the span pins so all three addresses stay valid for the one
            // native call.
            fixed (global::System.Guid* riid2 = &riid)
            {
                // Any length mismatch is rejected, so both spans always hold the same count.
                if (rgszNames.Length != rgDispId.Length)
                {
                    throw new global::System.ArgumentException();
                }

                // Example: two names with two DISPID slots gives cNames = 2, and the native side
                // fills both slots.
                int cNames = rgDispId.IsEmpty ? rgszNames.Length : rgDispId.Length;
                // A span length is never negative, so the unchecked cast to uint cannot wrap.
                return GetIDsOfNames(riid2, rgszNames2, unchecked((uint)cNames), lcid, rgDispId2);
            }
        }
    }

    /// <summary>
    /// Full form: the result, exception data and bad-argument index are all written into the
    /// caller's out variables.
    /// </summary>
    [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
    internal unsafe global::Windows.Win32.Foundation.HRESULT Invoke(int dispIdMember, in global::System.Guid riid, uint lcid, global::Windows.Win32.System.Com.DISPATCH_FLAGS wFlags, in global::Windows.Win32.System.Com.DISPPARAMS pDispParams, out global::Windows.Win32.System.Variant.VARIANT pVarResult, out global::Windows.Win32.System.Com.EXCEPINFO pExcepInfo, out uint puArgErr)
    {
        // Every output is pinned, so the callee may always write to them; none of these pointers
        // is null.
        fixed (uint* puArgErr2 = &puArgErr)
        fixed (global::Windows.Win32.System.Com.EXCEPINFO* pExcepInfo2 = &pExcepInfo)
        fixed (global::Windows.Win32.System.Variant.VARIANT* pVarResult2 = &pVarResult)
        fixed (global::Windows.Win32.System.Com.DISPPARAMS* pDispParams2 = &pDispParams)
        fixed (global::System.Guid* riid2 = &riid)
        {
            return Invoke(dispIdMember, riid2, lcid, wFlags, pDispParams2, pVarResult2, pExcepInfo2, puArgErr2);
        }
    }

    /// <summary>
    /// Short form for calls whose result and error details the caller does not need.
    /// </summary>
    internal unsafe global::Windows.Win32.Foundation.HRESULT Invoke(int dispIdMember, in global::System.Guid riid, uint lcid, global::Windows.Win32.System.Com.DISPATCH_FLAGS wFlags, in global::Windows.Win32.System.Com.DISPPARAMS pDispParams)
    {
        fixed (global::Windows.Win32.System.Com.DISPPARAMS* pDispParams2 = &pDispParams)
        fixed (global::System.Guid* riid2 = &riid)
        {
            // Passing null for the result, exception data and argument index tells the callee not
            // to fill them in.
            return Invoke(dispIdMember, riid2, lcid, wFlags, pDispParams2, null, null, null);
        }
    }

    /// <summary>Equivalent to QueryInterface.</summary>
    /// <param name="ppv">A variable that receives the desired interface pointer if the call succeeds; this value is <see langword="null"/> if the call fails.</param>
    /// <returns>One of the following values is returned: <see href="https://learn.microsoft.com/windows/win32/com/standard-return-values">standard return values</see>.</returns>
    internal unsafe global::Windows.Win32.Foundation.HRESULT QueryInterface<T>(out T* ppv) where T : unmanaged
    {
        // The IID comes from the Guid attribute on T, so T must be a COM interface struct that
        // carries one.
        global::System.Guid iid = typeof(T).GUID;

        void* pv;
        // The native call writes through pv; it is copied to ppv only on success.
        var retVal = QueryInterface(&iid, &pv);

        if (retVal.Succeeded)
        {
            ppv = (T*)pv;
        }
        else
        {
            // On failure ppv is forced to null, so a caller never holds a stray pointer from a
            // failed query.
            ppv = null;
        }

        return retVal;
    }

    /// <summary>Encapsulates a COM interface virtual method table.</summary>
    /// <remarks>
    /// <para>Each COM interface has a virtual method table and a group of related methods. Each method is identified by an index. To call a method, the client first obtains a pointer to the virtual method table and then uses that pointer with the index.</para>
    /// <para>To learn more about this API, see <see href="https://learn.microsoft.com/windows/win32/api/oaidl/nn-oaidl-idispatch">IDispatch</see>.</para>
    /// </remarks>
    internal struct Vtbl
    {
        /// <summary>Returns pointers to supported interfaces. Inherited from IUnknown.</summary>
        /// <param name="This">A pointer to the <see cref="global::Windows.Win32.System.Com.IDispatch"/> interface. If the <see cref="global::Windows.Win32.System.Com.IDispatch"/> interface is implemented (which it should be for OLE to consider the object an Automation type), this <c>THIS</c> argument must point to an object variable declared as <see langword="void"/> and not as <see cref="global::Windows.Win32.System.Com.IDispatch"/>.</param>
        /// <param name="riid">Pointer to the interface identifier (IID) of the interface being queried for.</param>
        /// <param name="ppvObject">Indirect pointer to the requested interface. If the object supports the interface specified in the REFIID parameter, the <c>*ppvObject</c> parameter points to the requested interface pointer. If <c>*ppvObject</c> is NULL, the interface is not supported and <c>E_NoINTERFACE</c> is returned. The caller is responsible for releasing the interface when done with it.</param>
        /// <returns>
        /// <para>Returns S_OK if the interface is supported, and E_NOINTERFACE otherwise.</para>
        /// <para><see href="https://learn.microsoft.com/windows/desktop/api/unknwn/nf-unknwn-iunknown-queryinterface(refiid_void)">Learn more about this API from learn.microsoft.com</see>.</para>
        /// </returns>
        internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.System.Com.IDispatch*, global::System.Guid*, void**, global::Windows.Win32.Foundation.HRESULT> QueryInterface_1;

        /// <summary>Increments the reference count for an interface pointer to a COM object. You should call this method whenever you make a copy of an interface pointer. Inherited from IUnknown.</summary>
        /// <param name="This">Pointer to the <c>IDispatch</c> interface.</param>
        /// <returns><para>Returns the new reference count, which is useful only for diagnostic or test purposes, not for production use.</para> <para>#### Examples</para> <para>For examples that use <c>IUnknown</c>, see About <see href="https://docs.microsoft.com/windows/desktop/api/unknwn/nn-unknwn-iunknown">IUnknown</see>.</para> <para><see href="https://learn.microsoft.com/windows/desktop/api/unknwn/nf-unknwn-iunknown-addref">Learn more about this API from learn.microsoft.com</see>.</para></returns>
        internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.System.Com.IDispatch*, uint> AddRef_2;

        /// <summary>Decrements the reference count for an interface on a COM object. You should call this method whenever you finish using an interface pointer. When the reference count on the COM object reaches zero, the object is freed from memory. Inherited from IUnknown.</summary>
        /// <param name="This">Pointer to the <c>IDispatch</c> interface.</param>
        /// <returns><para>Returns the new reference count, which is useful only for diagnostic or test purposes, not for production use.</para> <para>#### Examples</para> <para>For examples that use <c>IUnknown</c>, see About <see href="https://docs.microsoft.com/windows/desktop/api/unknwn/nn-unknwn-iunknown">IUnknown</see>.</para> <para><see href="https://learn.microsoft.com/windows/desktop/api/unknwn/nf-unknwn-iunknown-release">Learn more about this API from learn.microsoft.com</see>.</para></returns>
        internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.System.Com.IDispatch*, uint> Release_3;

        /// <summary>Returns a count of an object's type description information.</summary>
        /// <param name="This">A pointer to the <c>IDispatch</c> interface.</param>
        /// <param name="pctinfo">A pointer to a location where the (singleton) number of an object's type description interfaces is placed.</param>
        /// <returns>An HRESULT value indicating whether the call succeeded.</returns>
        internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.System.Com.IDispatch*, uint*, global::Windows.Win32.Foundation.HRESULT> GetTypeInfoCount_4;

        /// <summary>Retrieves the type description for the specified object, which can be used subsequently to get the type information for an interface.</summary>
        /// <param name="This">A pointer to the <c>IDispatch</c> interface.</param>
        /// <param name="iTInfo">The type information to return. Specify 0 to retrieve type information for the <c>IDispatch</c> implementation in the <c>IDispatch::Invoke</c> function. Specify 1 to retrieve type information for the dual interface. Invalid values cause DISP_E_BADINDEX to be returned.</param>
        /// <param name="lcid">The locale identifier for the type information.</param>
        /// <param name="ppTInfo">A pointer to the location where the requested <c>ITypeInfo</c> object is returned. If type information is not provided, this pointer is set to NULL.</param>
        /// <returns>An HRESULT value indicating whether the call succeeded.</returns>
        internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.System.Com.IDispatch*, uint, uint, global::Windows.Win32.System.Com.ITypeInfo**, global::Windows.Win32.Foundation.HRESULT> GetTypeInfo_5;

        /// <summary>Maps a single member and an optional set of argument names to a corresponding set of integer <c>DISPIDs</c>, which may be used on subsequent calls to <c>IDispatch::Invoke</c>.</summary>
        /// <param name="This">A pointer to the <c>IDispatch</c> interface.</param>
        /// <param name="riid">This parameter is reserved for future use and must be set to IID_NULL.</param>
        /// <param name="rgszNames">An array containing the interface and parameter names to be mapped.</param>
        /// <param name="cNames">The count of the names to be mapped.</param>
        /// <param name="lcid">The locale context in which to interpret the names.</param>
        /// <param name="rgDispId">An array allocated by the caller that receives the IDs corresponding to the names passed in the <c>rgszNames</c> array.</param>
        /// <returns>An HRESULT value indicating whether the call succeeded.</returns>
        internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.System.Com.IDispatch*, global::System.Guid*, global::Windows.Win32.Foundation.PWSTR*, uint, uint, int*, global::Windows.Win32.Foundation.HRESULT> GetIDsOfNames_6;

        /// <summary>Provides access to properties and methods exposed by an object.</summary>
        /// <param name="This">A pointer to the <c>IDispatch</c> interface.</param>
        /// <param name="dispIdMember">An identifier for the property or method member. Use <c>IDispatch::GetIDsOfNames</c> to obtain <c>dispIdMember</c> values.</param>
        /// <param name="riid">This parameter is reserved for future use and must be IID_NULL.</param>
        /// <param name="lcid">The locale context in which to interpret arguments. The lcid is used by the GetIDsOfNames function, and is also passed to <c>Invoke</c> to allow the object to interpret its arguments specific to a locale.</param>
        /// <param name="wFlags">Flags describing the context of the Invoke call.</param>
        /// <param name="pDispParams">A pointer to a structure containing an array of arguments, an array of argument DISPIDs for named arguments, and counts for the number of elements in the arrays.</param>
        /// <param name="pVarResult">A pointer to where the result is to be stored, or <c>NULL</c> if the caller expects no result. This argument is ignored if DISPATCH_PROPERTYPUT or DISPATCH_PROPERTYPUTREF is specified.</param>
        /// <param name="pExcepInfo">A pointer to a structure that contains exception information. This structure should be filled in if <c>DISP_E_EXCEPTION</c> is returned. Can be <c>NULL</c>.</param>
        /// <param name="puArgErr">The index within rgvarg of the first argument that has an error. Arguments are stored in pDispParams-&gt;rgvarg in reverse order, so the first argument is the one with the highest index in the array. This parameter is returned only when the resulting return value is <c>DISP_E_TYPEMISMATCH</c> or <c>DISP_E_PARAMNOTFOUND</c>. Can be <c>NULL</c>.</param>
        /// <returns>An HRESULT value indicating whether the call succeeded.</returns>
        internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.System.Com.IDispatch*, int, global::System.Guid*, uint, global::Windows.Win32.System.Com.DISPATCH_FLAGS, global::Windows.Win32.System.Com.DISPPARAMS*, global::Windows.Win32.System.Variant.VARIANT*, global::Windows.Win32.System.Com.EXCEPINFO*, uint*, global::Windows.Win32.Foundation.HRESULT> Invoke_7;
    }
}
#endregion
