// Hand-written in the shape the CsWin32 generator gives this type (the generator is not served
// here): the calls through IPropertyBag's vtable, the other half of IPropertyBag.cs.
using System;
using System.Runtime.CompilerServices;
using Windows.Win32.Foundation;
using Windows.Win32.System.Variant;

namespace Windows.Win32.System.Com.StructuredStorage;

internal unsafe partial struct IPropertyBag
{
    internal HRESULT QueryInterface(Guid* riid, void** ppvObject)
        => ((delegate* unmanaged[Stdcall]<IPropertyBag*, Guid*, void**, HRESULT>)lpVtbl[0])((IPropertyBag*)Unsafe.AsPointer(ref this), riid, ppvObject);

    internal uint AddRef()
        => ((delegate* unmanaged[Stdcall]<IPropertyBag*, uint>)lpVtbl[1])((IPropertyBag*)Unsafe.AsPointer(ref this));

    internal uint Release()
        => ((delegate* unmanaged[Stdcall]<IPropertyBag*, uint>)lpVtbl[2])((IPropertyBag*)Unsafe.AsPointer(ref this));

    internal HRESULT Read(PCWSTR pszPropName, VARIANT* pVar, IErrorLog* pErrorLog)
        => ((delegate* unmanaged[Stdcall]<IPropertyBag*, PCWSTR, VARIANT*, IErrorLog*, HRESULT>)lpVtbl[3])((IPropertyBag*)Unsafe.AsPointer(ref this), pszPropName, pVar, pErrorLog);

    internal HRESULT Write(PCWSTR pszPropName, VARIANT* pVar)
        => ((delegate* unmanaged[Stdcall]<IPropertyBag*, PCWSTR, VARIANT*, HRESULT>)lpVtbl[4])((IPropertyBag*)Unsafe.AsPointer(ref this), pszPropName, pVar);

    static void IVTable<IPropertyBag, Vtbl>.PopulateVTable(Vtbl* vtable)
    {
        vtable->Read_4 = &Read;
        vtable->Write_5 = &Write;
    }

    static ref readonly Guid IComIID.Guid => ref IID_Guid;
}
