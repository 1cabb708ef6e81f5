using System;
using System.Runtime.CompilerServices;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;
using Windows.Win32.System.Com.StructuredStorage;

namespace Windows.Win32.Media.Audio;

/// <content>The raw vtable calls, <see cref="PopulateVTable"/> and the interface ID of <see cref="IMMNotificationClient"/>.</content>
internal unsafe partial struct IMMNotificationClient
{
	internal HRESULT QueryInterface(global::System.Guid* riid, void** ppvObject) => ((Vtbl*)lpVtbl)->QueryInterface_1((IMMNotificationClient*)Unsafe.AsPointer(ref this), riid, ppvObject);

	internal uint AddRef() => ((Vtbl*)lpVtbl)->AddRef_2((IMMNotificationClient*)Unsafe.AsPointer(ref this));

	internal uint Release() => ((Vtbl*)lpVtbl)->Release_3((IMMNotificationClient*)Unsafe.AsPointer(ref this));

	internal HRESULT OnDeviceStateChanged(PCWSTR pwstrDeviceId, DEVICE_STATE dwNewState) => ((Vtbl*)lpVtbl)->OnDeviceStateChanged_4((IMMNotificationClient*)Unsafe.AsPointer(ref this), pwstrDeviceId, dwNewState);

	internal HRESULT OnDeviceAdded(PCWSTR pwstrDeviceId) => ((Vtbl*)lpVtbl)->OnDeviceAdded_5((IMMNotificationClient*)Unsafe.AsPointer(ref this), pwstrDeviceId);

	internal HRESULT OnDeviceRemoved(PCWSTR pwstrDeviceId) => ((Vtbl*)lpVtbl)->OnDeviceRemoved_6((IMMNotificationClient*)Unsafe.AsPointer(ref this), pwstrDeviceId);

	internal HRESULT OnDefaultDeviceChanged(EDataFlow flow, ERole role, PCWSTR pwstrDefaultDeviceId) => ((Vtbl*)lpVtbl)->OnDefaultDeviceChanged_7((IMMNotificationClient*)Unsafe.AsPointer(ref this), flow, role, pwstrDefaultDeviceId);

	internal HRESULT OnPropertyValueChanged(PCWSTR pwstrDeviceId, PROPERTYKEY key) => ((Vtbl*)lpVtbl)->OnPropertyValueChanged_8((IMMNotificationClient*)Unsafe.AsPointer(ref this), pwstrDeviceId, key);

	static void IVTable<IMMNotificationClient, Vtbl>.PopulateVTable(Vtbl* vtable)
	{
		vtable->OnDeviceStateChanged_4 = &OnDeviceStateChanged;
		vtable->OnDeviceAdded_5 = &OnDeviceAdded;
		vtable->OnDeviceRemoved_6 = &OnDeviceRemoved;
		vtable->OnDefaultDeviceChanged_7 = &OnDefaultDeviceChanged;
		vtable->OnPropertyValueChanged_8 = &OnPropertyValueChanged;
	}

	static ref readonly Guid IComIID.Guid => ref IID_Guid;
}
