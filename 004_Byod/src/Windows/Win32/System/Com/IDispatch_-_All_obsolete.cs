using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;
using Windows.Win32.System.Variant;
namespace Windows.Win32.System.Com
{
    [Guid("00020400-0000-0000-C000-000000000046")]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal unsafe partial struct IDispatch : IComIID
    {
        private void** lpVtbl;

        internal static readonly Guid IID_Guid = new Guid(0x00020400, 0x0000, 0x0000, 0xC0, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x46);
        
        internal struct Vtbl
        {
            internal delegate* unmanaged[Stdcall]<IDispatch*, Guid*, void**, HRESULT> QueryInterface_1;
            internal delegate* unmanaged[Stdcall]<IDispatch*, uint> AddRef_2;
            internal delegate* unmanaged[Stdcall]<IDispatch*, uint> Release_3;
            internal delegate* unmanaged[Stdcall]<IDispatch*, uint*, HRESULT> GetTypeInfoCount_4;
            internal delegate* unmanaged[Stdcall]<IDispatch*, uint, uint, ITypeInfo**, HRESULT> GetTypeInfo_5;
            internal delegate* unmanaged[Stdcall]<IDispatch*, Guid*, PWSTR*, uint, uint, int*, HRESULT> GetIDsOfNames_6;
            internal delegate* unmanaged[Stdcall]<IDispatch*, int, Guid*, uint, DISPATCH_FLAGS, DISPPARAMS*, VARIANT*, EXCEPINFO*, uint*, HRESULT> Invoke_7;
        }
    }
}
namespace Windows.Win32.System.Com
{
    internal unsafe partial struct IDispatch
    {
        [OverloadResolutionPriority(1)]
        internal unsafe HRESULT QueryInterface(in Guid riid, out void* ppvObject)
        {
            fixed (void** ppvObjectLocal = &ppvObject)
            fixed (Guid* riidLocal = &riid)
            return QueryInterface(riidLocal, ppvObjectLocal);
        }

        [OverloadResolutionPriority(1)]
        internal unsafe HRESULT GetTypeInfoCount(out uint pctinfo)
        {
            fixed (uint* pctinfoLocal = &pctinfo)
            return GetTypeInfoCount(pctinfoLocal);
        }

        internal unsafe HRESULT GetIDsOfNames(in Guid riid, ReadOnlySpan<PWSTR> rgszNames, uint lcid, Span<int> rgDispId)
        {
            fixed (int* rgDispIdLocal = &rgDispId.GetPinnableReference())
            fixed (PWSTR* rgszNamesLocal = &rgszNames.GetPinnableReference())
            fixed (Guid* riidLocal = &riid)
            {
                if (rgszNames.Length != rgDispId.Length)
                {
                    throw new ArgumentException();
                }
            
                return GetIDsOfNames(riidLocal, rgszNamesLocal, rgDispId.IsEmpty ? (uint)rgszNames.Length : (uint)rgDispId.Length, lcid, rgDispIdLocal);
            }
        }

        [OverloadResolutionPriority(1)]
        internal unsafe HRESULT Invoke(int dispIdMember, in Guid riid, uint lcid, DISPATCH_FLAGS wFlags, in DISPPARAMS pDispParams, out VARIANT pVarResult, out EXCEPINFO pExcepInfo, out uint puArgErr)
        {
            fixed (uint* puArgErrLocal = &puArgErr)
            fixed (EXCEPINFO* pExcepInfoLocal = &pExcepInfo)
            fixed (VARIANT* pVarResultLocal = &pVarResult)
            fixed (DISPPARAMS* pDispParamsLocal = &pDispParams)
            fixed (Guid* riidLocal = &riid)
            return Invoke(dispIdMember, riidLocal, lcid, wFlags, pDispParamsLocal, pVarResultLocal, pExcepInfoLocal, puArgErrLocal);
        }

        internal unsafe HRESULT Invoke(int dispIdMember, in Guid riid, uint lcid, DISPATCH_FLAGS wFlags, in DISPPARAMS pDispParams)
        {
            fixed (DISPPARAMS* pDispParamsLocal = &pDispParams)
            fixed (Guid* riidLocal = &riid)
            return Invoke(dispIdMember, riidLocal, lcid, wFlags, pDispParamsLocal, null, null, null);
        }
        
        internal unsafe HRESULT QueryInterface<T>(out T* ppv) where T : unmanaged
        {
            Guid guid = typeof(T).GUID;
            void* pv;
            HRESULT hr = this.QueryInterface(&guid, &pv);
            ppv = hr.Succeeded ? (T*)pv : null;
            return hr;
        }
    }
}
