using System;
using System.Runtime.InteropServices;
using Windows.Win32.Foundation;
using Windows.Win32.Media.MediaFoundation;

namespace Windows.Win32;

internal static partial class PInvoke
{
	/// <summary>The device setup class of cameras.</summary>
	internal static readonly Guid GUID_DEVCLASS_CAMERA = new Guid(0xCA3E7AB9, 0xB4C3, 0x4AE6, 0x82, 0x51, 0x57, 0x9E, 0xF9, 0x33, 0x89, 0x0F);

	/// <summary>Source-reader attribute: load no format converters.</summary>
	internal static readonly Guid MF_READWRITE_DISABLE_CONVERTERS = new Guid(0x98D5B065, 0x1374, 0x4847, 0x8D, 0x5D, 0x31, 0x52, 0x0F, 0xEE, 0x71, 0x56);

	/// <summary>Device-source attribute: the kind of capture device.</summary>
	internal static readonly Guid MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE = new Guid(0xC60AC5FE, 0x252A, 0x478F, 0xA0, 0xEF, 0xBC, 0x8F, 0xA5, 0xF7, 0xCA, 0xD3);

	/// <summary>The value of <see cref="MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE"/> for video capture devices.</summary>
	internal static readonly Guid MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE_VIDCAP_GUID = new Guid(0x8AC3587A, 0x4AE7, 0x42D8, 0x99, 0xE0, 0x0A, 0x60, 0x13, 0xEE, 0xF9, 0x0F);

	/// <summary>Device-source attribute: the symbolic link (device interface path) of a video capture device.</summary>
	internal static readonly Guid MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE_VIDCAP_SYMBOLIC_LINK = new Guid(0x58F0AAD8, 0x22BF, 0x4F8A, 0xBB, 0x3D, 0xD2, 0xC4, 0x97, 0x8C, 0x6E, 0x2F);

	internal const uint MF_VERSION = 0x00020070;

	internal const uint MFSTARTUP_FULL = 0;

	[DllImport("MFPlat.dll", ExactSpelling = true)]
	[DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
	internal static extern HRESULT MFStartup(uint Version, uint dwFlags);

	[DllImport("MFPlat.dll", ExactSpelling = true)]
	[DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
	internal static extern HRESULT MFShutdown();

	[DllImport("MFPlat.dll", ExactSpelling = true)]
	[DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
	internal static unsafe extern HRESULT MFCreateAttributes(IMFAttributes** ppMFAttributes, uint cInitialSize);

	[DllImport("MF.dll", ExactSpelling = true)]
	[DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
	internal static unsafe extern HRESULT MFEnumDeviceSources(IMFAttributes* pAttributes, IMFActivate*** pppSourceActivate, uint* pcSourceActivate);

	[DllImport("MF.dll", ExactSpelling = true)]
	[DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
	internal static unsafe extern HRESULT MFCreateDeviceSource(IMFAttributes* pAttributes, IMFMediaSource** ppSource);

	[DllImport("MFReadWrite.dll", ExactSpelling = true)]
	[DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
	internal static unsafe extern HRESULT MFCreateSourceReaderFromMediaSource(IMFMediaSource* pMediaSource, IMFAttributes* pAttributes, IMFSourceReader** ppSourceReader);

	[DllImport("OLE32.dll", ExactSpelling = true)]
	[DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
	internal static unsafe extern void CoTaskMemFree(void* pv);
}
