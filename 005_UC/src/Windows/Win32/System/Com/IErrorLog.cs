namespace Windows.Win32.System.Com;

#region Additional Methods

[global::System.Runtime.InteropServices.Guid("3127CA40-446E-11CE-8135-00AA004BB851")]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal partial struct IErrorLog : IVTable<IErrorLog, IErrorLog.Vtbl>, IVTable, IComIID
{
    /// <summary>
    /// The only field, so the struct matches the native interface pointer layout that native code
    /// dereferences.
    /// </summary>
    private unsafe void** lpVtbl;

    /// <summary>The IID of this interface.</summary>
    internal static readonly global::System.Guid IID_Guid = typeof(Windows.Win32.System.Com.IErrorLog).GUID;

    /// <summary>
    /// Preferred overload; the Guid and out pointer are pinned and passed to the pointer form.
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
    /// Managed entry point for recording an error: a .NET string is pinned and passed as a
    /// null-terminated wide-character pointer.
    /// </summary>
    [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
    internal unsafe global::Windows.Win32.Foundation.HRESULT AddError(string pszPropName, in global::Windows.Win32.System.Com.EXCEPINFO pExcepInfo)
    {
        // Pinning a string yields a pointer to its characters, which are followed by a null
        // terminator; a null string gives a null pointer.
        fixed (global::Windows.Win32.System.Com.EXCEPINFO* pExcepInfo2 = &pExcepInfo)
        fixed (global::System.Char* pszPropName2 = pszPropName)
        {
            // The pinned pointers are valid only inside this block, so the callee must not keep
            // them after it returns.
            return this.AddError((global::Windows.Win32.Foundation.PCWSTR)pszPropName2, pExcepInfo2);
        }
    }

    /// <summary>A callback method from COM.</summary>
    /// <param name="pThis">The interface instance that was marshaled to native code.</param>
    /// <param name="pszPropName">The name of the IPropertyBag.Read or IPropertyBag.Write that failed.</param>
    /// <param name="pExcepInfo">An EXCEPINFO that contains error information.</param>
    /// <returns>The result of the managed implementation, or the HRESULT of the exception it threw.</returns>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static unsafe global::Windows.Win32.Foundation.HRESULT AddError(global::Windows.Win32.System.Com.IErrorLog* pThis, global::Windows.Win32.Foundation.PCWSTR pszPropName, global::Windows.Win32.System.Com.EXCEPINFO* pExcepInfo)
    {
        // No exception may cross back into native code, so every failure is turned into an HRESULT
        // that is returned.
        try
        {
            // Finds the managed object behind the native pointer; if that fails, its HRESULT goes
            // straight back to the native caller.
            var __result = ComHelpers.UnwrapCCW<global::Windows.Win32.System.Com.IErrorLog, global::Windows.Win32.System.Com.IErrorLog.Interface>(pThis, out var ____pThisRef);
            if (__result.Failed)
            {
                return __result;
            }

            // The managed implementation's HRESULT is passed back unchanged.
            return ____pThisRef.AddError(pszPropName, pExcepInfo);
        }
        catch (global::System.Exception __ex)
        {
            // An exception is reported to the native caller through its HResult.
            return (global::Windows.Win32.Foundation.HRESULT)((global::System.Exception)__ex).HResult;
        }
    }

    /// <summary>Equivalent to QueryInterface.</summary>
    /// <param name="ppv">A variable that receives the desired interface pointer if the call succeeds; this value is <see langword="null"/> if the call fails.</param>
    /// <returns>One of the following values is returned: <see href="https://learn.microsoft.com/windows/win32/com/standard-return-values">standard return values</see>.</returns>
    internal unsafe global::Windows.Win32.Foundation.HRESULT QueryInterface<T>(out T* ppv) where T : unmanaged
    {
        // The IID is read from T's Guid attribute, so T has to be a COM interface struct.
        global::System.Guid iid = typeof(T).GUID;

        void* pv;
        // The native call writes through pv; it is copied to ppv only when the call succeeds.
        var retVal = QueryInterface(&iid, &pv);

        if (retVal.Succeeded)
        {
            ppv = (T*)pv;
        }
        else
        {
            // A failed query always leaves ppv null.
            ppv = null;
        }

        return retVal;
    }

    /// <summary>
    /// The managed contract that a .NET object implements so native code can call it through this
    /// interface's method table.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.Guid("3127CA40-446E-11CE-8135-00AA004BB851")]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    internal interface Interface
    {
        /// <summary>
        /// PreserveSig returns the HRESULT as-is instead of turning failures into exceptions, which
        /// matches the native signature.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        unsafe global::Windows.Win32.Foundation.HRESULT AddError(global::Windows.Win32.Foundation.PCWSTR pszPropName, global::Windows.Win32.System.Com.EXCEPINFO* pExcepInfo);
    }

    /// <summary>Encapsulates a COM interface virtual method table.</summary>
    /// <remarks>
    /// <para>Each COM interface has a virtual method table and a group of related methods. Each method is identified by an index. To call a method, the client first obtains a pointer to the virtual method table and then uses that pointer with the index.</para>
    /// <para>To learn more about this API, see <see href="https://learn.microsoft.com/windows/win32/api/Oaidl/nl-oaidl-ierrorlog">IErrorLog</see>.</para>
    /// </remarks>
    internal struct Vtbl
    {
        /// <summary>Returns pointers to supported interfaces. Inherited from IUnknown.</summary>
        /// <param name="This">A valid pointer to the <see cref="global::Windows.Win32.System.Com.IErrorLog"/> interface. If the <see cref="global::Windows.Win32.System.Com.IErrorLog"/> interface is implemented (which it should be for OLE to consider the object an Automation type), this <c>THIS</c> argument must point to an object variable declared as void and not as <see cref="global::Windows.Win32.System.Com.IErrorLog"/>.</param>
        /// <param name="riid">Pointer to the interface identifier (IID) of the interface being queried for.</param>
        /// <param name="ppvObject">Indirect pointer to the requested interface. If the object supports the interface specified in the <c>REFIID</c> parameter, the <c>*ppvObject</c> parameter points to the requested interface pointer. If <c>*ppvObject</c> is NULL, the interface is not supported and E_NoINTERFACE is returned. The caller is responsible for releasing the interface when done with it.</param>
        /// <returns>
        /// <para>Returns S_OK if the interface is supported, and E_NOINTERFACE otherwise.</para>
        /// <para><see href="https://learn.microsoft.com/windows/desktop/api/unknwn/nf-unknwn-iunknown-queryinterface(refiid_void)">Learn more about this API from learn.microsoft.com</see>.</para>
        /// </returns>
        internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.System.Com.IErrorLog*, global::System.Guid*, void**, global::Windows.Win32.Foundation.HRESULT> QueryInterface_1;

        /// <summary>Increments the reference count for an interface pointer to a COM object. You should call this method whenever you make a copy of an interface pointer. Inherited from IUnknown.</summary>
        /// <param name="This">Pointer to the <c>IErrorLog</c> interface.</param>
        /// <returns><para>Returns the new reference count, which is useful only for diagnostic or test purposes, not for production use.</para> <para>#### Examples</para> <para>For examples that use <c>IUnknown</c>, see About <see href="https://docs.microsoft.com/windows/desktop/api/unknwn/nn-unknwn-iunknown">IUnknown</see>.</para> <para><see href="https://learn.microsoft.com/windows/desktop/api/unknwn/nf-unknwn-iunknown-addref">Learn more about this API from learn.microsoft.com</see>.</para></returns>
        internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.System.Com.IErrorLog*, uint> AddRef_2;

        /// <summary>Decrements the reference count for an interface on a COM object. You should call this method whenever you finish using an interface pointer. When the reference count on the COM object reaches zero, the object is freed from memory. Inherited from IUnknown.</summary>
        /// <param name="This">Pointer to the <c>IErrorLog</c> interface.</param>
        /// <returns><para>Returns the new reference count, which is useful only for diagnostic or test purposes, not for production use.</para> <para>#### Examples</para> <para>For examples that use <c>IUnknown</c>, see About <see href="https://docs.microsoft.com/windows/desktop/api/unknwn/nn-unknwn-iunknown">IUnknown</see>.</para> <para><see href="https://learn.microsoft.com/windows/desktop/api/unknwn/nf-unknwn-iunknown-release">Learn more about this API from learn.microsoft.com</see>.</para></returns>
        internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.System.Com.IErrorLog*, uint> Release_3;

        /// <summary>Called by the property bag's persistence object to record errors. Called by IPropertyBag for each error encountered.</summary>
        /// <param name="This">A valid pointer to the <c>IErrorLog</c> interface.</param>
        /// <param name="pszPropName">The name of the property that failed.</param>
        /// <param name="pExcepInfo">EXCEPINFO with error information.</param>
        /// <returns>If successful, this function returns S_OK; otherwise, it returns an HRESULT error code, such as E_INVALIDARG.</returns>
        internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.System.Com.IErrorLog*, global::Windows.Win32.Foundation.PCWSTR, global::Windows.Win32.System.Com.EXCEPINFO*, global::Windows.Win32.Foundation.HRESULT> AddError_4;
    }
}
#endregion
