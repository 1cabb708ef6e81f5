// Hand-written in the shape the CsWin32 generator gives this type (the generator is not served
// here): the other half of IRecordInfo (IRecordInfo.cs and IRecordInfo.QueryInterface.cs): the
// calls through its vtable that their wrappers make, PopulateVTable and the interface ID.
using System;
using System.Runtime.CompilerServices;
using Windows.Win32.Foundation;
using Windows.Win32.System.Variant;

namespace Windows.Win32.System.Ole;

internal unsafe partial struct IRecordInfo
{
    internal HRESULT QueryInterface(Guid* riid, void** ppvObject)
        => ((delegate* unmanaged[Stdcall]<IRecordInfo*, Guid*, void**, HRESULT>)lpVtbl[0])((IRecordInfo*)Unsafe.AsPointer(ref this), riid, ppvObject);

    internal HRESULT GetGuid(Guid* pguid)
        => ((delegate* unmanaged[Stdcall]<IRecordInfo*, Guid*, HRESULT>)lpVtbl[6])((IRecordInfo*)Unsafe.AsPointer(ref this), pguid);

    internal HRESULT GetName(BSTR* pbstrName)
        => ((delegate* unmanaged[Stdcall]<IRecordInfo*, BSTR*, HRESULT>)lpVtbl[7])((IRecordInfo*)Unsafe.AsPointer(ref this), pbstrName);

    internal HRESULT GetSize(uint* pcbSize)
        => ((delegate* unmanaged[Stdcall]<IRecordInfo*, uint*, HRESULT>)lpVtbl[8])((IRecordInfo*)Unsafe.AsPointer(ref this), pcbSize);

    internal HRESULT GetField(void* pvData, PCWSTR szFieldName, VARIANT* pvarField)
        => ((delegate* unmanaged[Stdcall]<IRecordInfo*, void*, PCWSTR, VARIANT*, HRESULT>)lpVtbl[10])((IRecordInfo*)Unsafe.AsPointer(ref this), pvData, szFieldName, pvarField);

    internal HRESULT GetFieldNoCopy(void* pvData, PCWSTR szFieldName, VARIANT* pvarField, void** ppvDataCArray)
        => ((delegate* unmanaged[Stdcall]<IRecordInfo*, void*, PCWSTR, VARIANT*, void**, HRESULT>)lpVtbl[11])((IRecordInfo*)Unsafe.AsPointer(ref this), pvData, szFieldName, pvarField, ppvDataCArray);

    internal HRESULT PutField(uint wFlags, void* pvData, PCWSTR szFieldName, VARIANT* pvarField)
        => ((delegate* unmanaged[Stdcall]<IRecordInfo*, uint, void*, PCWSTR, VARIANT*, HRESULT>)lpVtbl[12])((IRecordInfo*)Unsafe.AsPointer(ref this), wFlags, pvData, szFieldName, pvarField);

    internal HRESULT PutFieldNoCopy(uint wFlags, void* pvData, PCWSTR szFieldName, VARIANT* pvarField)
        => ((delegate* unmanaged[Stdcall]<IRecordInfo*, uint, void*, PCWSTR, VARIANT*, HRESULT>)lpVtbl[13])((IRecordInfo*)Unsafe.AsPointer(ref this), wFlags, pvData, szFieldName, pvarField);

    internal HRESULT GetFieldNames(uint* pcNames, BSTR* rgBstrNames)
        => ((delegate* unmanaged[Stdcall]<IRecordInfo*, uint*, BSTR*, HRESULT>)lpVtbl[14])((IRecordInfo*)Unsafe.AsPointer(ref this), pcNames, rgBstrNames);

    internal HRESULT RecordCreateCopy(void* pvSource, void** ppvDest)
        => ((delegate* unmanaged[Stdcall]<IRecordInfo*, void*, void**, HRESULT>)lpVtbl[17])((IRecordInfo*)Unsafe.AsPointer(ref this), pvSource, ppvDest);

    static void IVTable<IRecordInfo, Vtbl>.PopulateVTable(Vtbl* vtable)
    {
        vtable->RecordInit_4 = &RecordInit;
        vtable->RecordClear_5 = &RecordClear;
        vtable->RecordCopy_6 = &RecordCopy;
        vtable->GetGuid_7 = &GetGuid;
        vtable->GetName_8 = &GetName;
        vtable->GetSize_9 = &GetSize;
        vtable->GetTypeInfo_10 = &GetTypeInfo;
        vtable->GetField_11 = &GetField;
        vtable->GetFieldNoCopy_12 = &GetFieldNoCopy;
        vtable->PutField_13 = &PutField;
        vtable->PutFieldNoCopy_14 = &PutFieldNoCopy;
        vtable->GetFieldNames_15 = &GetFieldNames;
        vtable->IsMatchingType_16 = &IsMatchingType;
        vtable->RecordCreate_17 = &RecordCreate;
        vtable->RecordCreateCopy_18 = &RecordCreateCopy;
        vtable->RecordDestroy_19 = &RecordDestroy;
    }

    static ref readonly Guid IComIID.Guid => ref IID_Guid;
}
