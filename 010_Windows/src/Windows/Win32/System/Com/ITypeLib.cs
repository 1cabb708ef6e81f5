using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Windows.Win32.Foundation;
using static Windows.Win32.PInvoke;

namespace Windows.Win32.System.Com;

/// <summary>
/// <para>When implemented by a helper class, <c>ITypeLib</c> is the primary interface to a type library.</para>
/// </summary>
/// <remarks>
/// <para>The type library object implements <c>ITypeLib</c> and provides all of the standard APIs required for navigating the
/// contents of a type library.</para>
/// <para>For each module, <c>ITypeLib</c> provides access to:</para>
/// <para>• The module itself</para>
/// <para>• The top-level constants in the module</para>
/// <para>• The entry points of constants, globals, and DLLs exposed by the module</para>
/// <para>• Information about each class in the module</para>
/// <para>• The interfaces and modules on which the module depends, and the types in those interfaces</para>
/// <para>• The module's description of itself</para>
/// <para>Component applications should use the Package Authoring and Deployment tool to create type libraries.</para>
/// </remarks>
[Guid("00020402-0000-0000-C000-000000000046")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
internal unsafe partial struct ITypeLib : IVTable<ITypeLib, ITypeLib.Vtbl>, IVTable, IComIID
{
    private void** lpVtbl;

    /// <include file='IUnknown.xml' path='doc/member[@name="IUnknown.QueryInterface"]/*' />
    [OverloadResolutionPriority(1)]
    internal HRESULT QueryInterface(in Guid riid, out void* ppvObject)
    {
        fixed (void**parameter2 = &ppvObject)
        fixed (Guid*parameter1 = &riid)
        {
            return QueryInterface(parameter1, parameter2);
        }
    }

    internal static readonly global::System.Guid IID_Guid = new global::System.Guid (0x00020402, 0x0000, 0x0000, 0xc0, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x46);

    
    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static uint GetTypeInfoCount(ITypeLib* pThis)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<ITypeLib, Interface>(pThis, out var __target);
            hr.ThrowOnFailure(
            );
            return __target.GetTypeInfoCount();
        }
        catch (global::System.Exception __exception__)
        {
            global::System.Environment.FailFast("COM object threw an exception from a non-HRESULT returning method.", __exception__);
            throw;
        }
    }
    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT GetTypeInfo(ITypeLib* pThis, uint index, ITypeInfo** ppTInfo)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<ITypeLib, Interface>(pThis, out var __target);
            if (hr.Failed)
                return hr;
            return __target.GetTypeInfo(index, ppTInfo);
        }
        catch (global::System.Exception __exception__)
        {
            return (HRESULT)__exception__.HResult;
        }
    }
    [OverloadResolutionPriority(1)]
    internal HRESULT GetTypeInfoType(uint index, out TYPEKIND pTKind)
    {
        fixed (TYPEKIND* pTKindLocal = &pTKind)
        {
            return this.GetTypeInfoType(index, pTKindLocal);
        }
    }
    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT GetTypeInfoType(ITypeLib* pThis, uint index, TYPEKIND* pTKind)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<ITypeLib, Interface>(pThis, out var __target);
            if (hr.Failed)
                return hr;
            return __target.GetTypeInfoType(index, pTKind);
        }
        catch (global::System.Exception __exception__)
        {
            return (HRESULT)__exception__.HResult;
        }
    }
    [OverloadResolutionPriority(1)]
    internal HRESULT GetTypeInfoOfGuid(in Guid guid, ITypeInfo** ppTinfo)
    {
        fixed (Guid* guidLocal = &guid)
        {
            return this.GetTypeInfoOfGuid(guidLocal, ppTinfo);
        }
    }
    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT GetTypeInfoOfGuid(ITypeLib* pThis, Guid* guid, ITypeInfo** ppTinfo)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<ITypeLib, Interface>(pThis, out var __target);
            if (hr.Failed)
                return hr;
            return __target.GetTypeInfoOfGuid(guid, ppTinfo);
        }
        catch (global::System.Exception __exception__)
        {
            return (HRESULT)__exception__.HResult;
        }
    }
    [OverloadResolutionPriority(1)]
    internal HRESULT GetLibAttr(out TLIBATTR* ppTLibAttr)
    {
        fixed (TLIBATTR** ppTLibAttrLocal = &ppTLibAttr)
        {
            return this.GetLibAttr(ppTLibAttrLocal);
        }
    }
    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT GetLibAttr(ITypeLib* pThis, TLIBATTR** ppTLibAttr)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<ITypeLib, Interface>(pThis, out var __target);
            if (hr.Failed)
                return hr;
            return __target.GetLibAttr(ppTLibAttr);
        }
        catch (global::System.Exception __exception__)
        {
            return (HRESULT)__exception__.HResult;
        }
    }
    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT GetTypeComp(ITypeLib* pThis, ITypeComp** ppTComp)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<ITypeLib, Interface>(pThis, out var __target);
            if (hr.Failed)
                return hr;
            return __target.GetTypeComp(ppTComp);
        }
        catch (global::System.Exception __exception__)
        {
            return (HRESULT)__exception__.HResult;
        }
    }
    [OverloadResolutionPriority(1)]
    internal HRESULT GetDocumentation(int index, out SysFreeStringSafeHandle pBstrName, out SysFreeStringSafeHandle pBstrDocString, out uint pdwHelpContext, out SysFreeStringSafeHandle pBstrHelpFile)
    {
        fixed (uint* pdwHelpContextLocal = &pdwHelpContext)
        {
            BSTR pBstrNameLocal;
            BSTR pBstrDocStringLocal;
            BSTR pBstrHelpFileLocal;
            HRESULT __result = this.GetDocumentation(index, &pBstrNameLocal, &pBstrDocStringLocal, pdwHelpContextLocal, &pBstrHelpFileLocal);
            pBstrName = new SysFreeStringSafeHandle((nint)pBstrNameLocal, true);
            pBstrDocString = new SysFreeStringSafeHandle((nint)pBstrDocStringLocal, true);
            pBstrHelpFile = new SysFreeStringSafeHandle((nint)pBstrHelpFileLocal, true);
            return __result;
        }
    }
    internal HRESULT GetDocumentation(int index, out uint pdwHelpContext)
    {
        fixed (uint* pdwHelpContextLocal = &pdwHelpContext)
        {
            return this.GetDocumentation(index, null, null, pdwHelpContextLocal, null);
        }
    }
    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT GetDocumentation(ITypeLib* pThis, int index, [Optional] BSTR* pBstrName, [Optional] BSTR* pBstrDocString, uint* pdwHelpContext, [Optional] BSTR* pBstrHelpFile)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<ITypeLib, Interface>(pThis, out var __target);
            if (hr.Failed)
                return hr;
            return __target.GetDocumentation(index, pBstrName, pBstrDocString, pdwHelpContext, pBstrHelpFile);
        }
        catch (global::System.Exception __exception__)
        {
            return (HRESULT)__exception__.HResult;
        }
    }
    [OverloadResolutionPriority(1)]
    internal HRESULT IsName(ref Span<char> szNameBuf, uint lHashVal, out BOOL pfName)
    {
        if (szNameBuf != null && szNameBuf.LastIndexOf('\0') == -1)
            throw new ArgumentException("Required null terminator missing.", "szNameBuf");
        fixed (BOOL* pfNameLocal = &pfName)
        fixed (char* pszNameBuf = szNameBuf)
        {
            PWSTR wstrszNameBuf = (PWSTR)pszNameBuf;
            HRESULT __result = this.IsName(wstrszNameBuf, lHashVal, pfNameLocal);
            szNameBuf = szNameBuf.Slice(0, wstrszNameBuf.Length);
            return __result;
        }
    }
    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT IsName(ITypeLib* pThis, PWSTR szNameBuf, uint lHashVal, BOOL* pfName)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<ITypeLib, Interface>(pThis, out var __target);
            if (hr.Failed)
                return hr;
            return __target.IsName(szNameBuf, lHashVal, pfName);
        }
        catch (global::System.Exception __exception__)
        {
            return (HRESULT)__exception__.HResult;
        }
    }
    [OverloadResolutionPriority(1)]
    internal HRESULT FindName(ref Span<char> szNameBuf, uint lHashVal, ITypeInfo** ppTInfo, Span<int> rgMemId, ref ushort pcFound)
    {
        if (szNameBuf != null && szNameBuf.LastIndexOf('\0') == -1)
            throw new ArgumentException("Required null terminator missing.", "szNameBuf");
        fixed (ushort* pcFoundLocal = &pcFound)
        fixed (int* rgMemIdLocal = rgMemId)
        fixed (char* pszNameBuf = szNameBuf)
        {
            PWSTR wstrszNameBuf = (PWSTR)pszNameBuf;
            HRESULT __result = this.FindName(wstrszNameBuf, lHashVal, ppTInfo, rgMemIdLocal, pcFoundLocal);
            szNameBuf = szNameBuf.Slice(0, wstrszNameBuf.Length);
            return __result;
        }
    }
    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT FindName(ITypeLib* pThis, PWSTR szNameBuf, uint lHashVal, ITypeInfo** ppTInfo, int* rgMemId, ushort* pcFound)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<ITypeLib, Interface>(pThis, out var __target);
            if (hr.Failed)
                return hr;
            return __target.FindName(szNameBuf, lHashVal, ppTInfo, rgMemId, pcFound);
        }
        catch (global::System.Exception __exception__)
        {
            return (HRESULT)__exception__.HResult;
        }
    }
    [OverloadResolutionPriority(1)]
    internal void ReleaseTLibAttr(in TLIBATTR pTLibAttr)
    {
        fixed (TLIBATTR* pTLibAttrLocal = &pTLibAttr)
        {
            this.ReleaseTLibAttr(pTLibAttrLocal);
        }
    }
    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static void ReleaseTLibAttr(ITypeLib* pThis, TLIBATTR* pTLibAttr)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<ITypeLib, Interface>(pThis, out var __target);
            hr.ThrowOnFailure(
            );
            __target.ReleaseTLibAttr(pTLibAttr);
        }
        catch (global::System.Exception __exception__)
        {
            global::System.Environment.FailFast("COM object threw an exception from a non-HRESULT returning method.", __exception__);
            throw;
        }
    }

    internal unsafe HRESULT QueryInterface<T>(out T* ppv)
        where T : unmanaged
    {
        var guid = typeof(T).GUID;
        void* ptr;
        HRESULT result = QueryInterface(&guid, &ptr);
        ppv = result.Succeeded ? (T*)ptr : null;
        return result;
    }

    [ComImport, Guid("00020402-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface Interface
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        uint GetTypeInfoCount();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT GetTypeInfo(uint index, ITypeInfo** ppTInfo);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT GetTypeInfoType(uint index, TYPEKIND* pTKind);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT GetTypeInfoOfGuid(Guid* guid, ITypeInfo** ppTinfo);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT GetLibAttr(TLIBATTR** ppTLibAttr);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT GetTypeComp(ITypeComp** ppTComp);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT GetDocumentation(int index, [Optional] BSTR* pBstrName, [Optional] BSTR* pBstrDocString, uint* pdwHelpContext, [Optional] BSTR* pBstrHelpFile);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT IsName(PWSTR szNameBuf, uint lHashVal, BOOL* pfName);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT FindName(PWSTR szNameBuf, uint lHashVal, ITypeInfo** ppTInfo, int* rgMemId, ushort* pcFound);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void ReleaseTLibAttr(TLIBATTR* pTLibAttr);
    }

    internal struct Vtbl
    {
        internal unsafe delegate* unmanaged[Stdcall]<ITypeLib*, Guid*, void**, HRESULT> QueryInterface_1;
        internal unsafe delegate* unmanaged[Stdcall]<ITypeLib*, uint> AddRef_2;
        internal unsafe delegate* unmanaged[Stdcall]<ITypeLib*, uint> Release_3;
        internal unsafe delegate* unmanaged[Stdcall]<ITypeLib*, uint> GetTypeInfoCount_4;
        internal unsafe delegate* unmanaged[Stdcall]<ITypeLib*, uint, ITypeInfo**, HRESULT> GetTypeInfo_5;
        internal unsafe delegate* unmanaged[Stdcall]<ITypeLib*, uint, TYPEKIND*, HRESULT> GetTypeInfoType_6;
        internal unsafe delegate* unmanaged[Stdcall]<ITypeLib*, Guid*, ITypeInfo**, HRESULT> GetTypeInfoOfGuid_7;
        internal unsafe delegate* unmanaged[Stdcall]<ITypeLib*, TLIBATTR**, HRESULT> GetLibAttr_8;
        internal unsafe delegate* unmanaged[Stdcall]<ITypeLib*, ITypeComp**, HRESULT> GetTypeComp_9;
        internal unsafe delegate* unmanaged[Stdcall]<ITypeLib*, int, BSTR*, BSTR*, uint*, BSTR*, HRESULT> GetDocumentation_10;
        internal unsafe delegate* unmanaged[Stdcall]<ITypeLib*, PWSTR, uint, BOOL*, HRESULT> IsName_11;
        internal unsafe delegate* unmanaged[Stdcall]<ITypeLib*, PWSTR, uint, ITypeInfo**, int*, ushort*, HRESULT> FindName_12;
        internal unsafe delegate* unmanaged[Stdcall]<ITypeLib*, TLIBATTR*, void> ReleaseTLibAttr_13;
    }
}
