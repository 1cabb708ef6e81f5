using System;
using System.Runtime.CompilerServices;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;
using Windows.Win32.System.Com.StructuredStorage;

namespace Windows.Win32.Media.MediaFoundation;

/// <content>The raw vtable calls, <see cref="PopulateVTable"/> and the interface ID of <see cref="IMFActivate"/>.</content>
internal unsafe partial struct IMFActivate
{
	internal Windows.Win32.Foundation.HRESULT QueryInterface(global::System.Guid* riid, void** ppvObject) => ((Vtbl*)lpVtbl)->QueryInterface_1((IMFActivate*)Unsafe.AsPointer(ref this), riid, ppvObject);

	internal uint AddRef() => ((Vtbl*)lpVtbl)->AddRef_2((IMFActivate*)Unsafe.AsPointer(ref this));

	internal uint Release() => ((Vtbl*)lpVtbl)->Release_3((IMFActivate*)Unsafe.AsPointer(ref this));

	internal Windows.Win32.Foundation.HRESULT GetItem(global::System.Guid* guidKey, Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* pValue) => ((Vtbl*)lpVtbl)->GetItem_4((IMFActivate*)Unsafe.AsPointer(ref this), guidKey, pValue);

	internal Windows.Win32.Foundation.HRESULT GetItemType(global::System.Guid* guidKey, Windows.Win32.Media.MediaFoundation.MF_ATTRIBUTE_TYPE* pType) => ((Vtbl*)lpVtbl)->GetItemType_5((IMFActivate*)Unsafe.AsPointer(ref this), guidKey, pType);

	internal Windows.Win32.Foundation.HRESULT CompareItem(global::System.Guid* guidKey, Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* Value, Windows.Win32.Foundation.BOOL* pbResult) => ((Vtbl*)lpVtbl)->CompareItem_6((IMFActivate*)Unsafe.AsPointer(ref this), guidKey, Value, pbResult);

	internal Windows.Win32.Foundation.HRESULT Compare(Windows.Win32.Media.MediaFoundation.IMFAttributes* pTheirs, Windows.Win32.Media.MediaFoundation.MF_ATTRIBUTES_MATCH_TYPE MatchType, Windows.Win32.Foundation.BOOL* pbResult) => ((Vtbl*)lpVtbl)->Compare_7((IMFActivate*)Unsafe.AsPointer(ref this), pTheirs, MatchType, pbResult);

	internal Windows.Win32.Foundation.HRESULT GetUINT32(global::System.Guid* guidKey, uint* punValue) => ((Vtbl*)lpVtbl)->GetUINT32_8((IMFActivate*)Unsafe.AsPointer(ref this), guidKey, punValue);

	internal Windows.Win32.Foundation.HRESULT GetUINT64(global::System.Guid* guidKey, ulong* punValue) => ((Vtbl*)lpVtbl)->GetUINT64_9((IMFActivate*)Unsafe.AsPointer(ref this), guidKey, punValue);

	internal Windows.Win32.Foundation.HRESULT GetDouble(global::System.Guid* guidKey, double* pfValue) => ((Vtbl*)lpVtbl)->GetDouble_10((IMFActivate*)Unsafe.AsPointer(ref this), guidKey, pfValue);

	internal Windows.Win32.Foundation.HRESULT GetGUID(global::System.Guid* guidKey, global::System.Guid* pguidValue) => ((Vtbl*)lpVtbl)->GetGUID_11((IMFActivate*)Unsafe.AsPointer(ref this), guidKey, pguidValue);

	internal Windows.Win32.Foundation.HRESULT GetStringLength(global::System.Guid* guidKey, uint* pcchLength) => ((Vtbl*)lpVtbl)->GetStringLength_12((IMFActivate*)Unsafe.AsPointer(ref this), guidKey, pcchLength);

	internal Windows.Win32.Foundation.HRESULT GetString(global::System.Guid* guidKey, Windows.Win32.Foundation.PWSTR pwszValue, uint cchBufSize, uint* pcchLength) => ((Vtbl*)lpVtbl)->GetString_13((IMFActivate*)Unsafe.AsPointer(ref this), guidKey, pwszValue, cchBufSize, pcchLength);

	internal Windows.Win32.Foundation.HRESULT GetAllocatedString(global::System.Guid* guidKey, Windows.Win32.Foundation.PWSTR* ppwszValue, uint* pcchLength) => ((Vtbl*)lpVtbl)->GetAllocatedString_14((IMFActivate*)Unsafe.AsPointer(ref this), guidKey, ppwszValue, pcchLength);

	internal Windows.Win32.Foundation.HRESULT GetBlobSize(global::System.Guid* guidKey, uint* pcbBlobSize) => ((Vtbl*)lpVtbl)->GetBlobSize_15((IMFActivate*)Unsafe.AsPointer(ref this), guidKey, pcbBlobSize);

	internal Windows.Win32.Foundation.HRESULT GetBlob(global::System.Guid* guidKey, byte* pBuf, uint cbBufSize, uint* pcbBlobSize) => ((Vtbl*)lpVtbl)->GetBlob_16((IMFActivate*)Unsafe.AsPointer(ref this), guidKey, pBuf, cbBufSize, pcbBlobSize);

	internal Windows.Win32.Foundation.HRESULT GetAllocatedBlob(global::System.Guid* guidKey, byte** ppBuf, uint* pcbSize) => ((Vtbl*)lpVtbl)->GetAllocatedBlob_17((IMFActivate*)Unsafe.AsPointer(ref this), guidKey, ppBuf, pcbSize);

	internal Windows.Win32.Foundation.HRESULT GetUnknown(global::System.Guid* guidKey, global::System.Guid* riid, void** ppv) => ((Vtbl*)lpVtbl)->GetUnknown_18((IMFActivate*)Unsafe.AsPointer(ref this), guidKey, riid, ppv);

	internal Windows.Win32.Foundation.HRESULT SetItem(global::System.Guid* guidKey, Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* Value) => ((Vtbl*)lpVtbl)->SetItem_19((IMFActivate*)Unsafe.AsPointer(ref this), guidKey, Value);

	internal Windows.Win32.Foundation.HRESULT DeleteItem(global::System.Guid* guidKey) => ((Vtbl*)lpVtbl)->DeleteItem_20((IMFActivate*)Unsafe.AsPointer(ref this), guidKey);

	internal Windows.Win32.Foundation.HRESULT DeleteAllItems() => ((Vtbl*)lpVtbl)->DeleteAllItems_21((IMFActivate*)Unsafe.AsPointer(ref this));

	internal Windows.Win32.Foundation.HRESULT SetUINT32(global::System.Guid* guidKey, uint unValue) => ((Vtbl*)lpVtbl)->SetUINT32_22((IMFActivate*)Unsafe.AsPointer(ref this), guidKey, unValue);

	internal Windows.Win32.Foundation.HRESULT SetUINT64(global::System.Guid* guidKey, ulong unValue) => ((Vtbl*)lpVtbl)->SetUINT64_23((IMFActivate*)Unsafe.AsPointer(ref this), guidKey, unValue);

	internal Windows.Win32.Foundation.HRESULT SetDouble(global::System.Guid* guidKey, double fValue) => ((Vtbl*)lpVtbl)->SetDouble_24((IMFActivate*)Unsafe.AsPointer(ref this), guidKey, fValue);

	internal Windows.Win32.Foundation.HRESULT SetGUID(global::System.Guid* guidKey, global::System.Guid* guidValue) => ((Vtbl*)lpVtbl)->SetGUID_25((IMFActivate*)Unsafe.AsPointer(ref this), guidKey, guidValue);

	internal Windows.Win32.Foundation.HRESULT SetString(global::System.Guid* guidKey, Windows.Win32.Foundation.PCWSTR wszValue) => ((Vtbl*)lpVtbl)->SetString_26((IMFActivate*)Unsafe.AsPointer(ref this), guidKey, wszValue);

	internal Windows.Win32.Foundation.HRESULT SetBlob(global::System.Guid* guidKey, byte* pBuf, uint cbBufSize) => ((Vtbl*)lpVtbl)->SetBlob_27((IMFActivate*)Unsafe.AsPointer(ref this), guidKey, pBuf, cbBufSize);

	internal Windows.Win32.Foundation.HRESULT SetUnknown(global::System.Guid* guidKey, Windows.Win32.System.Com.IUnknown* pUnknown) => ((Vtbl*)lpVtbl)->SetUnknown_28((IMFActivate*)Unsafe.AsPointer(ref this), guidKey, pUnknown);

	internal Windows.Win32.Foundation.HRESULT LockStore() => ((Vtbl*)lpVtbl)->LockStore_29((IMFActivate*)Unsafe.AsPointer(ref this));

	internal Windows.Win32.Foundation.HRESULT UnlockStore() => ((Vtbl*)lpVtbl)->UnlockStore_30((IMFActivate*)Unsafe.AsPointer(ref this));

	internal Windows.Win32.Foundation.HRESULT GetCount(uint* pcItems) => ((Vtbl*)lpVtbl)->GetCount_31((IMFActivate*)Unsafe.AsPointer(ref this), pcItems);

	internal Windows.Win32.Foundation.HRESULT GetItemByIndex(uint unIndex, global::System.Guid* pguidKey, Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* pValue) => ((Vtbl*)lpVtbl)->GetItemByIndex_32((IMFActivate*)Unsafe.AsPointer(ref this), unIndex, pguidKey, pValue);

	internal Windows.Win32.Foundation.HRESULT CopyAllItems(Windows.Win32.Media.MediaFoundation.IMFAttributes* pDest) => ((Vtbl*)lpVtbl)->CopyAllItems_33((IMFActivate*)Unsafe.AsPointer(ref this), pDest);

	internal Windows.Win32.Foundation.HRESULT ActivateObject(global::System.Guid* riid, void** ppv) => ((Vtbl*)lpVtbl)->ActivateObject_34((IMFActivate*)Unsafe.AsPointer(ref this), riid, ppv);

	internal Windows.Win32.Foundation.HRESULT ShutdownObject() => ((Vtbl*)lpVtbl)->ShutdownObject_35((IMFActivate*)Unsafe.AsPointer(ref this));

	internal Windows.Win32.Foundation.HRESULT DetachObject() => ((Vtbl*)lpVtbl)->DetachObject_36((IMFActivate*)Unsafe.AsPointer(ref this));

	static void IVTable<IMFActivate, Vtbl>.PopulateVTable(Vtbl* vtable)
	{
		vtable->GetItem_4 = &GetItem;
		vtable->GetItemType_5 = &GetItemType;
		vtable->CompareItem_6 = &CompareItem;
		vtable->Compare_7 = &Compare;
		vtable->GetUINT32_8 = &GetUINT32;
		vtable->GetUINT64_9 = &GetUINT64;
		vtable->GetDouble_10 = &GetDouble;
		vtable->GetGUID_11 = &GetGUID;
		vtable->GetStringLength_12 = &GetStringLength;
		vtable->GetString_13 = &GetString;
		vtable->GetAllocatedString_14 = &GetAllocatedString;
		vtable->GetBlobSize_15 = &GetBlobSize;
		vtable->GetBlob_16 = &GetBlob;
		vtable->GetAllocatedBlob_17 = &GetAllocatedBlob;
		vtable->GetUnknown_18 = &GetUnknown;
		vtable->SetItem_19 = &SetItem;
		vtable->DeleteItem_20 = &DeleteItem;
		vtable->DeleteAllItems_21 = &DeleteAllItems;
		vtable->SetUINT32_22 = &SetUINT32;
		vtable->SetUINT64_23 = &SetUINT64;
		vtable->SetDouble_24 = &SetDouble;
		vtable->SetGUID_25 = &SetGUID;
		vtable->SetString_26 = &SetString;
		vtable->SetBlob_27 = &SetBlob;
		vtable->SetUnknown_28 = &SetUnknown;
		vtable->LockStore_29 = &LockStore;
		vtable->UnlockStore_30 = &UnlockStore;
		vtable->GetCount_31 = &GetCount;
		vtable->GetItemByIndex_32 = &GetItemByIndex;
		vtable->CopyAllItems_33 = &CopyAllItems;
		vtable->ActivateObject_34 = &ActivateObject;
		vtable->ShutdownObject_35 = &ShutdownObject;
		vtable->DetachObject_36 = &DetachObject;
	}

	static ref readonly Guid IComIID.Guid => ref IID_Guid;
}
