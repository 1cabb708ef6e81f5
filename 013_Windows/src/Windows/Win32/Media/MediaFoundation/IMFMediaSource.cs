using System;
using System.Runtime.CompilerServices;
using Windows.Win32.Foundation;

namespace Windows.Win32.Media.MediaFoundation;

/// <summary>
/// A media source. The vtable lists the slots up to the last one this assembly calls; the slots
/// it never calls (the event generator and the presentation methods) are plain pointers.
/// </summary>
[global::System.Runtime.InteropServices.Guid("279A808D-AEC7-40C8-9C6B-A6B492C78A66")]
[global::System.Runtime.Versioning.SupportedOSPlatform("windows6.0.6000")]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
internal unsafe partial struct IMFMediaSource
{
	private void** lpVtbl;

	internal HRESULT QueryInterface(Guid* riid, void** ppvObject) => ((Vtbl*)lpVtbl)->QueryInterface_1((IMFMediaSource*)Unsafe.AsPointer(ref this), riid, ppvObject);

	internal HRESULT QueryInterface<T>(out T* ppv)
		where T : unmanaged
	{
		Guid iid = typeof(T).GUID;
		void* pv;
		HRESULT hr = QueryInterface(&iid, &pv);
		ppv = hr.Succeeded ? (T*)pv : null;
		return hr;
	}

	internal uint Release() => ((Vtbl*)lpVtbl)->Release_3((IMFMediaSource*)Unsafe.AsPointer(ref this));

	internal HRESULT Shutdown() => ((Vtbl*)lpVtbl)->Shutdown_13((IMFMediaSource*)Unsafe.AsPointer(ref this));

	internal static readonly Guid IID_Guid = new Guid(0x279A808D, 0xAEC7, 0x40C8, 0x9C, 0x6B, 0xA6, 0xB4, 0x92, 0xC7, 0x8A, 0x66);

	internal struct Vtbl
	{
		internal delegate* unmanaged[Stdcall]<IMFMediaSource*, Guid*, void**, HRESULT> QueryInterface_1;

		internal delegate* unmanaged[Stdcall]<IMFMediaSource*, uint> AddRef_2;

		internal delegate* unmanaged[Stdcall]<IMFMediaSource*, uint> Release_3;

		internal void* GetEvent_4;

		internal void* BeginGetEvent_5;

		internal void* EndGetEvent_6;

		internal void* QueueEvent_7;

		internal void* GetCharacteristics_8;

		internal void* CreatePresentationDescriptor_9;

		internal void* Start_10;

		internal void* Stop_11;

		internal void* Pause_12;

		internal delegate* unmanaged[Stdcall]<IMFMediaSource*, HRESULT> Shutdown_13;
	}
}
