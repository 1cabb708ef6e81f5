using System;
using System.Runtime.CompilerServices;
using Windows.Win32.Foundation;

namespace Windows.Win32.Media.MediaFoundation;

/// <summary>A media sample; this assembly only releases the ones it reads, so the vtable lists IUnknown's slots.</summary>
[global::System.Runtime.InteropServices.Guid("C40A00F2-B93A-4D80-AE8C-5A1C634F58E4")]
[global::System.Runtime.Versioning.SupportedOSPlatform("windows6.0.6000")]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
internal unsafe partial struct IMFSample
{
	private void** lpVtbl;

	internal uint Release() => ((Vtbl*)lpVtbl)->Release_3((IMFSample*)Unsafe.AsPointer(ref this));

	internal static readonly Guid IID_Guid = new Guid(0xC40A00F2, 0xB93A, 0x4D80, 0xAE, 0x8C, 0x5A, 0x1C, 0x63, 0x4F, 0x58, 0xE4);

	internal struct Vtbl
	{
		internal delegate* unmanaged[Stdcall]<IMFSample*, Guid*, void**, HRESULT> QueryInterface_1;

		internal delegate* unmanaged[Stdcall]<IMFSample*, uint> AddRef_2;

		internal delegate* unmanaged[Stdcall]<IMFSample*, uint> Release_3;
	}
}
