using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Windows.Win32.Foundation;
using static Windows.Win32.PInvoke;

namespace Windows.Win32.System.Com;

/// <summary>
/// <para>When implemented by a helper class, the <c>ITypeComp</c> interface is the primary interface to the compiler portion
/// of a compiler/run-time module. This interface is used to bind the names to an object, variable, or type description and
/// identify the run-time entry points for a call.</para>
/// </summary>
/// <remarks>
/// <para>New objects of type <c>ITypeComp</c> are created by a language-specific implementation of the <c>ITypeInfo</c> interface.
/// An instance of <c>ITypeComp</c> is retrieved by calling <c>GetTypeComp</c> on the <c>ITypeInfo</c> instance. Language
/// implementors should refer to the <c>FACTCTL</c> support library for a complete sample implementation of the TypeComp and
/// related interfaces.</para>
/// </remarks>
[Guid("00020403-0000-0000-C000-000000000046")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
internal unsafe partial struct ITypeComp : IVTable<ITypeComp, ITypeComp.Vtbl>, IVTable, IComIID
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

    internal static readonly global::System.Guid IID_Guid = new global::System.Guid (0x00020403, 0x0000, 0x0000, 0xc0, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x46);

    
    /// <include file='ITypeComp.xml' path='doc/member[@name="ITypeComp.Bind"]/*' />
    [OverloadResolutionPriority(1)]
    internal HRESULT Bind(PWSTR szName, uint lHashVal, ushort wFlags, ITypeInfo** ppTInfo, out DESCKIND pDescKind, out BINDPTR pBindPtr)
    {
        fixed (BINDPTR*parameter6 = &pBindPtr)
        fixed (DESCKIND*parameter5 = &pDescKind)
        {
            return this.Bind(szName, lHashVal, wFlags, ppTInfo, parameter5, parameter6);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT Bind(ITypeComp* pThis, PWSTR szName, uint lHashVal, ushort wFlags, ITypeInfo** ppTInfo, DESCKIND* pDescKind, BINDPTR* pBindPtr)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<ITypeComp, Interface>(pThis, out var __target);
            if (hr.Failed)
                return hr;
            return __target.Bind(szName, lHashVal, wFlags, ppTInfo, pDescKind, pBindPtr);
        }
        catch (global::System.Exception __exception__)
        {
            return (HRESULT)__exception__.HResult;
        }
    }
    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static HRESULT BindType(ITypeComp* pThis, PWSTR szName, uint lHashVal, ITypeInfo** ppTInfo, ITypeComp** ppTComp)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<ITypeComp, Interface>(pThis, out var __target);
            if (hr.Failed)
                return hr;
            return __target.BindType(szName, lHashVal, ppTInfo, ppTComp);
        }
        catch (global::System.Exception __exception__)
        {
            return (HRESULT)__exception__.HResult;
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

    [ComImport, Guid("00020403-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface Interface
    {
        /// <include file='ITypeComp.xml' path='doc/member[@name="ITypeComp.Bind"]/*' />
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT Bind(PWSTR szName, uint lHashVal, ushort wFlags, ITypeInfo** ppTInfo, DESCKIND* pDescKind, BINDPTR* pBindPtr);
        /// <include file='ITypeComp.xml' path='doc/member[@name="ITypeComp.BindType"]/*' />
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT BindType(PWSTR szName, uint lHashVal, ITypeInfo** ppTInfo, ITypeComp** ppTComp);
    }

    internal struct Vtbl
    {
        internal unsafe delegate* unmanaged[Stdcall]<ITypeComp*, Guid*, void**, HRESULT> QueryInterface_1;
        internal unsafe delegate* unmanaged[Stdcall]<ITypeComp*, uint> AddRef_2;
        internal unsafe delegate* unmanaged[Stdcall]<ITypeComp*, uint> Release_3;
        internal unsafe delegate* unmanaged[Stdcall]<ITypeComp*, PWSTR, uint, ushort, ITypeInfo**, DESCKIND*, BINDPTR*, HRESULT> Bind_4;
        internal unsafe delegate* unmanaged[Stdcall]<ITypeComp*, PWSTR, uint, ITypeInfo**, ITypeComp**, HRESULT> BindType_5;
    }
}
