namespace Windows.Win32.System.Com.StructuredStorage;

#region Additional Methods

[global::System.Runtime.InteropServices.Guid("55272A00-42CB-11CE-8135-00AA004BB851")]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal partial struct IPropertyBag : IVTable<IPropertyBag, IPropertyBag.Vtbl>, IVTable, IComIID
{
    /// <summary>
    /// The only field, so the struct matches the native interface pointer layout.
    /// </summary>
    private unsafe void** lpVtbl;

    /// <summary>The IID of this interface.</summary>
    internal static readonly global::System.Guid IID_Guid = typeof(Windows.Win32.System.Com.StructuredStorage.IPropertyBag).GUID;

    /// <summary>
    /// Preferred overload; the arguments are pinned and forwarded to the pointer form.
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
    /// Reads one property by name; pVar is passed by ref because the callee both reads it and
    /// writes to it.
    /// </summary>
    [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
    internal unsafe global::Windows.Win32.Foundation.HRESULT Read(string pszPropName, ref global::Windows.Win32.System.Variant.VARIANT pVar, global::Windows.Win32.System.Com.IErrorLog* pErrorLog)
    {
        // The name and VARIANT are pinned for the length of the native call only, and pErrorLog is
        // passed through as given.
        fixed (global::Windows.Win32.System.Variant.VARIANT* pVar2 = &pVar)
        fixed (global::System.Char* pszPropName2 = pszPropName)
        {
            // The string pointer is treated as a null-terminated wide string, which holds for a
            // pinned .NET string.
            return this.Read((global::Windows.Win32.Foundation.PCWSTR)pszPropName2, pVar2, pErrorLog);
        }
    }

    /// <summary>A callback method from COM.</summary>
    /// <param name="pThis">The interface instance that was marshaled to native code.</param>
    /// <param name="pszPropName">A null-terminated Unicode string that specifies the name of the property.</param>
    /// <param name="pVar">A VARIANT specifying the value of the property.</param>
    /// <param name="pErrorLog">Optional pointer to an IErrorLog to receive the error.</param>
    /// <returns>The result of the managed implementation, or the HRESULT of the exception it threw.</returns>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static unsafe global::Windows.Win32.Foundation.HRESULT Read(global::Windows.Win32.System.Com.StructuredStorage.IPropertyBag* pThis, global::Windows.Win32.Foundation.PCWSTR pszPropName, global::Windows.Win32.System.Variant.VARIANT* pVar, global::Windows.Win32.System.Com.IErrorLog* pErrorLog)
    {
        // Keeps exceptions from reaching native code by returning them as HRESULTs.
        try
        {
            // If the native pointer does not map back to a managed object, that HRESULT is
            // returned without calling the implementation.
            var __result = ComHelpers.UnwrapCCW<global::Windows.Win32.System.Com.StructuredStorage.IPropertyBag, global::Windows.Win32.System.Com.StructuredStorage.IPropertyBag.Interface>(pThis, out var ____pThisRef);
            if (__result.Failed)
            {
                return __result;
            }

            // The raw pointers are passed straight through; their lifetime belongs to the native
            // caller.
            return ____pThisRef.Read(pszPropName, pVar, pErrorLog);
        }
        catch (global::System.Exception __ex)
        {
            // A thrown exception becomes its HResult for the native caller.
            return (global::Windows.Win32.Foundation.HRESULT)((global::System.Exception)__ex).HResult;
        }
    }

    /// <summary>
    /// Writes one property; the value is passed with in, so the wrapper does not change the
    /// caller's VARIANT.
    /// </summary>
    [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
    internal unsafe global::Windows.Win32.Foundation.HRESULT Write(string pszPropName, in global::Windows.Win32.System.Variant.VARIANT pVar)
    {
        // Pinning the in VARIANT gives the address of the caller's storage, so no copy is made.
        fixed (global::Windows.Win32.System.Variant.VARIANT* pVar2 = &pVar)
        fixed (global::System.Char* pszPropName2 = pszPropName)
        {
            // The pinned name pointer stays valid only until this call returns.
            return this.Write((global::Windows.Win32.Foundation.PCWSTR)pszPropName2, pVar2);
        }
    }

    /// <summary>A callback method from COM.</summary>
    /// <param name="pThis">The interface instance that was marshaled to native code.</param>
    /// <param name="pszPropName">A null-terminated Unicode string that specifies the name of the property.</param>
    /// <param name="pVar">A VARIANT specifying the value of the property.</param>
    /// <returns>The result of the managed implementation, or the HRESULT of the exception it threw.</returns>
    [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static unsafe global::Windows.Win32.Foundation.HRESULT Write(global::Windows.Win32.System.Com.StructuredStorage.IPropertyBag* pThis, global::Windows.Win32.Foundation.PCWSTR pszPropName, global::Windows.Win32.System.Variant.VARIANT* pVar)
    {
        // Exceptions must not cross the native boundary, so every one becomes an HRESULT.
        try
        {
            // A failed unwrap returns its HRESULT without calling the managed implementation.
            var __result = ComHelpers.UnwrapCCW<global::Windows.Win32.System.Com.StructuredStorage.IPropertyBag, global::Windows.Win32.System.Com.StructuredStorage.IPropertyBag.Interface>(pThis, out var ____pThisRef);
            if (__result.Failed)
            {
                return __result;
            }

            // The implementation's HRESULT is returned unchanged.
            return ____pThisRef.Write(pszPropName, pVar);
        }
        catch (global::System.Exception __ex)
        {
            // A thrown exception becomes its HResult for the native caller.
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
        // pv is copied to ppv only on success; on failure ppv is set to null instead.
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
    /// The managed contract whose methods are reached from native callers through the callbacks
    /// above.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.Guid("55272A00-42CB-11CE-8135-00AA004BB851")]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    internal interface Interface
    {
        /// <summary>
        /// PreserveSig keeps failures as returned HRESULTs rather than exceptions, as native
        /// callers expect.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        unsafe global::Windows.Win32.Foundation.HRESULT Read(global::Windows.Win32.Foundation.PCWSTR pszPropName, global::Windows.Win32.System.Variant.VARIANT* pVar, global::Windows.Win32.System.Com.IErrorLog* pErrorLog);

        /// <summary>
        /// Same rule as Read: the HRESULT is returned, never thrown.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        unsafe global::Windows.Win32.Foundation.HRESULT Write(global::Windows.Win32.Foundation.PCWSTR pszPropName, global::Windows.Win32.System.Variant.VARIANT* pVar);
    }

    /// <summary>Encapsulates a COM interface virtual method table.</summary>
    /// <remarks>
    /// <para>Each COM interface has a virtual method table and a group of related methods. Each method is identified by an index. To call a method, the client first obtains a pointer to the virtual method table and then uses that pointer with the index.</para>
    /// <para>To learn more about this API, see <see href="https://learn.microsoft.com/windows/win32/api/Mpropholdapi/nl-mpropholdapi-ipropertybag">IPropertyBag</see>.</para>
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
        internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.System.Com.StructuredStorage.IPropertyBag*, global::System.Guid*, void**, global::Windows.Win32.Foundation.HRESULT> QueryInterface_1;

        /// <summary>Increments the reference count for an interface pointer to a COM object. You should call this method whenever you make a copy of an interface pointer. Inherited from IUnknown.</summary>
        /// <param name="This">Pointer to the <c>IPropertyBag</c> interface.</param>
        /// <returns><para>Returns the new reference count, which is useful only for diagnostic or test purposes, not for production use.</para> <para>#### Examples</para> <para>For examples that use <c>IUnknown</c>, see About <see href="https://docs.microsoft.com/windows/desktop/api/unknwn/nn-unknwn-iunknown">IUnknown</see>.</para> <para><see href="https://learn.microsoft.com/windows/desktop/api/unknwn/nf-unknwn-iunknown-addref">Learn more about this API from learn.microsoft.com</see>.</para></returns>
        internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.System.Com.StructuredStorage.IPropertyBag*, uint> AddRef_2;

        /// <summary>Decrements the reference count for an interface on a COM object. You should call this method whenever you finish using an interface pointer. When the reference count on the COM object reaches zero, the object is freed from memory. Inherited from IUnknown.</summary>
        /// <param name="This">Pointer to the <c>IPropertyBag</c> interface.</param>
        /// <returns><para>Returns the new reference count, which is useful only for diagnostic or test purposes, not for production use.</para> <para>#### Examples</para> <para>For examples that use <c>IUnknown</c>, see About <see href="https://docs.microsoft.com/windows/desktop/api/unknwn/nn-unknwn-iunknown">IUnknown</see>.</para> <para><see href="https://learn.microsoft.com/windows/desktop/api/unknwn/nf-unknwn-iunknown-release">Learn more about this API from learn.microsoft.com</see>.</para></returns>
        internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.System.Com.StructuredStorage.IPropertyBag*, uint> Release_3;

        /// <summary>Reads a value from a property bag.</summary>
        /// <param name="This">Pointer to an instance of this interface.</param>
        /// <param name="pszPropName">A null-terminated Unicode string that specifies the name of the property to return.</param>
        /// <param name="pVar">When this method returns, contains a VARIANT that specifies the value of the property.</param>
        /// <param name="pErrorLog">Optional pointer to an IErrorLog to receive the error.</param>
        /// <returns>
        /// <para>If successful, returns S_OK, or an HRESULT error code otherwise, such as E_INVALIDARG.</para>
        /// <para><see href="https://learn.microsoft.com/windows/desktop/api/mpropholdapi/nf-mpropholdapi-ipropertybag-read">Learn more about this API from learn.microsoft.com</see>.</para>
        /// </returns>
        internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.System.Com.StructuredStorage.IPropertyBag*, global::Windows.Win32.Foundation.PCWSTR, global::Windows.Win32.System.Variant.VARIANT*, global::Windows.Win32.System.Com.IErrorLog*, global::Windows.Win32.Foundation.HRESULT> Read_4;

        /// <summary>Writes a value into a property bag.</summary>
        /// <param name="This">Pointer to an instance of this interface.</param>
        /// <param name="pszPropName">A null-terminated Unicode string that specifies the name of the property to write.</param>
        /// <param name="pVar">A VARIANT that specifies the value of the property to write.</param>
        /// <returns>
        /// <para>If successful, returns S_OK, or an HRESULT error code otherwise, such as E_INVALIDARG.</para>
        /// <para><see href="https://learn.microsoft.com/windows/desktop/api/mpropholdapi/nf-mpropholdapi-ipropertybag-write">Learn more about this API from learn.microsoft.com</see>.</para>
        /// </returns>
        internal unsafe delegate* unmanaged[Stdcall]<global::Windows.Win32.System.Com.StructuredStorage.IPropertyBag*, global::Windows.Win32.Foundation.PCWSTR, global::Windows.Win32.System.Variant.VARIANT*, global::Windows.Win32.Foundation.HRESULT> Write_5;
    }
}
#endregion
