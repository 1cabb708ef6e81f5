using System;
using System.Runtime.CompilerServices;
using Windows.Win32.Foundation;

namespace Windows.Win32.Media.DirectShow;

/// <summary>The pan, tilt, zoom and other camera controls of a capture device.</summary>
[global::System.Runtime.InteropServices.Guid("C6E13370-30AC-11D0-A18C-00A0C9118956")]
[global::System.Runtime.Versioning.SupportedOSPlatform("windows5.0")]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
internal unsafe partial struct IAMCameraControl
{
	private void** lpVtbl;

	internal uint Release() => ((Vtbl*)lpVtbl)->Release_3((IAMCameraControl*)Unsafe.AsPointer(ref this));

	internal HRESULT GetRange(int Property, int* pMin, int* pMax, int* pSteppingDelta, int* pDefault, int* pCapsFlags) => ((Vtbl*)lpVtbl)->GetRange_4((IAMCameraControl*)Unsafe.AsPointer(ref this), Property, pMin, pMax, pSteppingDelta, pDefault, pCapsFlags);

	/// <inheritdoc cref="GetRange(int, int*, int*, int*, int*, int*)"/>
	internal HRESULT GetRange(int Property, out int pMin, out int pMax, out int pSteppingDelta, out int pDefault, out int pCapsFlags)
	{
		fixed (int* pCapsFlagsLocal = &pCapsFlags)
		fixed (int* pDefaultLocal = &pDefault)
		fixed (int* pSteppingDeltaLocal = &pSteppingDelta)
		fixed (int* pMaxLocal = &pMax)
		fixed (int* pMinLocal = &pMin)
		{
			return this.GetRange(Property, pMinLocal, pMaxLocal, pSteppingDeltaLocal, pDefaultLocal, pCapsFlagsLocal);
		}
	}

	internal HRESULT Set(int Property, int lValue, int Flags) => ((Vtbl*)lpVtbl)->Set_5((IAMCameraControl*)Unsafe.AsPointer(ref this), Property, lValue, Flags);

	internal HRESULT Get(int Property, int* lValue, int* Flags) => ((Vtbl*)lpVtbl)->Get_6((IAMCameraControl*)Unsafe.AsPointer(ref this), Property, lValue, Flags);

	/// <inheritdoc cref="Get(int, int*, int*)"/>
	internal HRESULT Get(int Property, out int lValue, out int Flags)
	{
		fixed (int* FlagsLocal = &Flags)
		fixed (int* lValueLocal = &lValue)
		{
			return this.Get(Property, lValueLocal, FlagsLocal);
		}
	}

	internal static readonly Guid IID_Guid = new Guid(0xC6E13370, 0x30AC, 0x11D0, 0xA1, 0x8C, 0x00, 0xA0, 0xC9, 0x11, 0x89, 0x56);

	internal struct Vtbl
	{
		internal delegate* unmanaged[Stdcall]<IAMCameraControl*, Guid*, void**, HRESULT> QueryInterface_1;

		internal delegate* unmanaged[Stdcall]<IAMCameraControl*, uint> AddRef_2;

		internal delegate* unmanaged[Stdcall]<IAMCameraControl*, uint> Release_3;

		internal delegate* unmanaged[Stdcall]<IAMCameraControl*, int, int*, int*, int*, int*, int*, HRESULT> GetRange_4;

		internal delegate* unmanaged[Stdcall]<IAMCameraControl*, int, int, int, HRESULT> Set_5;

		internal delegate* unmanaged[Stdcall]<IAMCameraControl*, int, int*, int*, HRESULT> Get_6;
	}
}

/// <summary>The camera control properties.</summary>
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
internal enum CameraControlProperty
{
	CameraControl_Pan = 0,
	CameraControl_Tilt = 1,
	CameraControl_Roll = 2,
	CameraControl_Zoom = 3,
	CameraControl_Exposure = 4,
	CameraControl_Iris = 5,
	CameraControl_Focus = 6,
}

/// <summary>Whether a camera control property is set automatically or by hand.</summary>
[global::System.Flags]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
internal enum CameraControlFlags
{
	CameraControl_Flags_Auto = 0x0001,
	CameraControl_Flags_Manual = 0x0002,
}
