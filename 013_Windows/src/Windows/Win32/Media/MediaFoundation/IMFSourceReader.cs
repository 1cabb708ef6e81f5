using System;
using System.Runtime.CompilerServices;
using Windows.Win32.Foundation;

namespace Windows.Win32.Media.MediaFoundation;

/// <summary>
/// Reads samples from a media source. The vtable lists the slots up to the last one this assembly
/// calls; the slots it never calls are plain pointers.
/// </summary>
[global::System.Runtime.InteropServices.Guid("70AE66F2-C809-4E4F-8915-BDCB406B7993")]
[global::System.Runtime.Versioning.SupportedOSPlatform("windows6.1")]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
internal unsafe partial struct IMFSourceReader
{
	private void** lpVtbl;

	internal uint Release() => ((Vtbl*)lpVtbl)->Release_3((IMFSourceReader*)Unsafe.AsPointer(ref this));

	internal HRESULT ReadSample(uint dwStreamIndex, uint dwControlFlags, uint* pdwActualStreamIndex, uint* pdwStreamFlags, long* pllTimestamp, IMFSample** ppSample) => ((Vtbl*)lpVtbl)->ReadSample_10((IMFSourceReader*)Unsafe.AsPointer(ref this), dwStreamIndex, dwControlFlags, pdwActualStreamIndex, pdwStreamFlags, pllTimestamp, ppSample);

	internal static readonly Guid IID_Guid = new Guid(0x70AE66F2, 0xC809, 0x4E4F, 0x89, 0x15, 0xBD, 0xCB, 0x40, 0x6B, 0x79, 0x93);

	internal struct Vtbl
	{
		internal delegate* unmanaged[Stdcall]<IMFSourceReader*, Guid*, void**, HRESULT> QueryInterface_1;

		internal delegate* unmanaged[Stdcall]<IMFSourceReader*, uint> AddRef_2;

		internal delegate* unmanaged[Stdcall]<IMFSourceReader*, uint> Release_3;

		internal void* GetStreamSelection_4;

		internal void* SetStreamSelection_5;

		internal void* GetNativeMediaType_6;

		internal void* GetCurrentMediaType_7;

		internal void* SetCurrentMediaType_8;

		internal void* SetCurrentPosition_9;

		internal delegate* unmanaged[Stdcall]<IMFSourceReader*, uint, uint, uint*, uint*, long*, IMFSample**, HRESULT> ReadSample_10;
	}
}
