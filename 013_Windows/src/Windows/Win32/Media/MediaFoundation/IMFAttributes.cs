using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;
using Windows.Win32.System.Com.StructuredStorage;

namespace Windows.Win32.Media.MediaFoundation;

/// <summary>
///  <para>Provides generic storage for object attributes.</para>
/// </summary>
/// <see href="https://learn.microsoft.com/windows/win32/api/mfobjects/nn-mfobjects-imfattributes">IMFAttributes</see>
[Guid("2CD2D921-C447-44A7-A13C-4ADABFC247E3")]
[SupportedOSPlatform("windows6.0.6000")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
internal unsafe partial struct IMFAttributes : IVTable<IMFAttributes, IMFAttributes.Vtbl>, IVTable, IComIID
{
	private void** lpVtbl;

	internal static readonly unsafe Guid IID_Guid = typeof(IMFAttributes).GUID;

	[OverloadResolutionPriority(1)]
	internal HRESULT QueryInterface(in Guid riid, out void* ppvObject)
	{
		fixed (void** pppvObject = &ppvObject)
		fixed (Guid* priid = &riid)
			return QueryInterface(priid, pppvObject);
	}

	internal HRESULT QueryInterface<T>(out T* ppv)
		where T : unmanaged
	{
		Guid iid = typeof(T).GUID;
		void* pv;
		HRESULT hr = QueryInterface(&iid, &pv);
		if (hr.Succeeded)
			ppv = (T*)pv;
		else
			ppv = null;
		return hr;
	}

	[OverloadResolutionPriority(1)]
	internal unsafe HRESULT GetItem(in Guid guidKey, ref PROPVARIANT pValue)
	{
		fixed (PROPVARIANT* ppValue = &pValue)
		fixed (Guid* pguidKey = &guidKey)
			return GetItem(pguidKey, ppValue);
	}

	internal unsafe HRESULT GetItem(in Guid guidKey)
	{
		fixed (Guid* pguidKey = &guidKey)
			return GetItem(pguidKey, null);
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT GetItem(IMFAttributes* pThis, Guid* guidKey, [Optional] PROPVARIANT* pValue)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.GetItem(guidKey, pValue);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[OverloadResolutionPriority(1)]
	internal unsafe HRESULT GetItemType(in Guid guidKey, out MF_ATTRIBUTE_TYPE pType)
	{
		fixed (MF_ATTRIBUTE_TYPE* ppType = &pType)
		fixed (Guid* pguidKey = &guidKey)
			return GetItemType(pguidKey, ppType);
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT GetItemType(IMFAttributes* pThis, Guid* guidKey, MF_ATTRIBUTE_TYPE* pType)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.GetItemType(guidKey, pType);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[OverloadResolutionPriority(1)]
	internal unsafe HRESULT CompareItem(in Guid guidKey, in PROPVARIANT Value, out BOOL pbResult)
	{
		fixed (BOOL* ppbResult = &pbResult)
		fixed (PROPVARIANT* pValue = &Value)
		fixed (Guid* pguidKey = &guidKey)
			return CompareItem(pguidKey, pValue, ppbResult);
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT CompareItem(IMFAttributes* pThis, Guid* guidKey, PROPVARIANT* Value, BOOL* pbResult)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.CompareItem(guidKey, Value, pbResult);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[OverloadResolutionPriority(1)]
	internal unsafe HRESULT Compare(IMFAttributes* pTheirs, MF_ATTRIBUTES_MATCH_TYPE MatchType, out BOOL pbResult)
	{
		fixed (BOOL* ppbResult = &pbResult)
			return Compare(pTheirs, MatchType, ppbResult);
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT Compare(IMFAttributes* pThis, [Optional] IMFAttributes* pTheirs, MF_ATTRIBUTES_MATCH_TYPE MatchType, BOOL* pbResult)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.Compare(pTheirs, MatchType, pbResult);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[OverloadResolutionPriority(1)]
	internal unsafe HRESULT GetUINT32(in Guid guidKey, out uint punValue)
	{
		fixed (uint* ppunValue = &punValue)
		fixed (Guid* pguidKey = &guidKey)
			return GetUINT32(pguidKey, ppunValue);
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT GetUINT32(IMFAttributes* pThis, Guid* guidKey, uint* punValue)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.GetUINT32(guidKey, punValue);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[OverloadResolutionPriority(1)]
	internal unsafe HRESULT GetUINT64(in Guid guidKey, out ulong punValue)
	{
		fixed (ulong* ppunValue = &punValue)
		fixed (Guid* pguidKey = &guidKey)
			return GetUINT64(pguidKey, ppunValue);
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT GetUINT64(IMFAttributes* pThis, Guid* guidKey, ulong* punValue)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.GetUINT64(guidKey, punValue);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[OverloadResolutionPriority(1)]
	internal unsafe HRESULT GetDouble(in Guid guidKey, out double pfValue)
	{
		fixed (double* ppfValue = &pfValue)
		fixed (Guid* pguidKey = &guidKey)
			return GetDouble(pguidKey, ppfValue);
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT GetDouble(IMFAttributes* pThis, Guid* guidKey, double* pfValue)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.GetDouble(guidKey, pfValue);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[OverloadResolutionPriority(1)]
	internal unsafe HRESULT GetGUID(in Guid guidKey, out Guid pguidValue)
	{
		fixed (Guid* ppguidValue = &pguidValue)
		fixed (Guid* pguidKey = &guidKey)
			return GetGUID(pguidKey, ppguidValue);
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT GetGUID(IMFAttributes* pThis, Guid* guidKey, Guid* pguidValue)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.GetGUID(guidKey, pguidValue);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[OverloadResolutionPriority(1)]
	internal unsafe HRESULT GetStringLength(in Guid guidKey, out uint pcchLength)
	{
		fixed (uint* ppcchLength = &pcchLength)
		fixed (Guid* pguidKey = &guidKey)
			return GetStringLength(pguidKey, ppcchLength);
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT GetStringLength(IMFAttributes* pThis, Guid* guidKey, uint* pcchLength)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.GetStringLength(guidKey, pcchLength);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	internal unsafe HRESULT GetString(in Guid guidKey, Span<char> pwszValue, ref uint pcchLength)
	{
		fixed (uint* ppcchLength = &pcchLength)
		fixed (char* ppwszValue = &pwszValue.GetPinnableReference())
		fixed (Guid* pguidKey = &guidKey)
			return GetString(pguidKey, ppwszValue, (uint)pwszValue.Length, ppcchLength);
	}

	internal unsafe HRESULT GetString(in Guid guidKey, Span<char> pwszValue)
	{
		fixed (char* ppwszValue = &pwszValue.GetPinnableReference())
		fixed (Guid* pguidKey = &guidKey)
			return GetString(pguidKey, ppwszValue, (uint)pwszValue.Length, null);
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT GetString(IMFAttributes* pThis, Guid* guidKey, PWSTR pwszValue, uint cchBufSize, [Optional] uint* pcchLength)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.GetString(guidKey, pwszValue, cchBufSize, pcchLength);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[OverloadResolutionPriority(1)]
	internal unsafe HRESULT GetAllocatedString(in Guid guidKey, out PWSTR ppwszValue, out uint pcchLength)
	{
		fixed (PWSTR* pppwszValue = &ppwszValue)
		fixed (uint* ppcchLength = &pcchLength)
		fixed (Guid* pguidKey = &guidKey)
			return GetAllocatedString(pguidKey, pppwszValue, ppcchLength);
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT GetAllocatedString(IMFAttributes* pThis, Guid* guidKey, PWSTR* ppwszValue, uint* pcchLength)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.GetAllocatedString(guidKey, ppwszValue, pcchLength);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[OverloadResolutionPriority(1)]
	internal unsafe HRESULT GetBlobSize(in Guid guidKey, out uint pcbBlobSize)
	{
		fixed (uint* ppcbBlobSize = &pcbBlobSize)
		fixed (Guid* pguidKey = &guidKey)
			return GetBlobSize(pguidKey, ppcbBlobSize);
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT GetBlobSize(IMFAttributes* pThis, Guid* guidKey, uint* pcbBlobSize)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.GetBlobSize(guidKey, pcbBlobSize);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	internal unsafe HRESULT GetBlob(in Guid guidKey, Span<byte> pBuf, ref uint pcbBlobSize)
	{
		fixed (uint* ppcbBlobSize = &pcbBlobSize)
		fixed (byte* ppBuf = &pBuf.GetPinnableReference())
		fixed (Guid* pguidKey = &guidKey)
			return GetBlob(pguidKey, ppBuf, (uint)pBuf.Length, ppcbBlobSize);
	}

	internal unsafe HRESULT GetBlob(in Guid guidKey, Span<byte> pBuf)
	{
		fixed (byte* ppBuf = &pBuf.GetPinnableReference())
		fixed (Guid* pguidKey = &guidKey)
			return GetBlob(pguidKey, ppBuf, (uint)pBuf.Length, null);
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT GetBlob(IMFAttributes* pThis, Guid* guidKey, byte* pBuf, uint cbBufSize, [Optional] uint* pcbBlobSize)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.GetBlob(guidKey, pBuf, cbBufSize, pcbBlobSize);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[OverloadResolutionPriority(1)]
	internal unsafe HRESULT GetAllocatedBlob(in Guid guidKey, byte** ppBuf, out uint pcbSize)
	{
		fixed (uint* ppcbSize = &pcbSize)
		fixed (Guid* pguidKey = &guidKey)
			return GetAllocatedBlob(pguidKey, ppBuf, ppcbSize);
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT GetAllocatedBlob(IMFAttributes* pThis, Guid* guidKey, byte** ppBuf, uint* pcbSize)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.GetAllocatedBlob(guidKey, ppBuf, pcbSize);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[OverloadResolutionPriority(1)]
	internal unsafe HRESULT GetUnknown(in Guid guidKey, in Guid riid, out void* ppv)
	{
		fixed (void** pppv = &ppv)
		fixed (Guid* pguidKey = &guidKey)
		fixed (Guid* pdriid = &riid)
			return GetUnknown(pguidKey, pdriid, pppv);
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT GetUnknown(IMFAttributes* pThis, Guid* guidKey, Guid* riid, void** ppv)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.GetUnknown(guidKey, riid, ppv);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[OverloadResolutionPriority(1)]
	internal unsafe HRESULT SetItem(in Guid guidKey, in PROPVARIANT Value)
	{
		fixed (PROPVARIANT* pValue = &Value)
		fixed (Guid* pguidKey = &guidKey)
			return SetItem(pguidKey, pValue);
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT SetItem(IMFAttributes* pThis, Guid* guidKey, PROPVARIANT* Value)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.SetItem(guidKey, Value);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[OverloadResolutionPriority(1)]
	internal unsafe HRESULT DeleteItem(in Guid guidKey)
	{
		fixed (Guid* pguidKey = &guidKey)
			return DeleteItem(pguidKey);
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT DeleteItem(IMFAttributes* pThis, Guid* guidKey)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.DeleteItem(guidKey);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT DeleteAllItems(IMFAttributes* pThis)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.DeleteAllItems();
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[OverloadResolutionPriority(1)]
	internal unsafe HRESULT SetUINT32(in Guid guidKey, uint unValue)
	{
		fixed (Guid* pguidKey = &guidKey)
			return SetUINT32(pguidKey, unValue);
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT SetUINT32(IMFAttributes* pThis, Guid* guidKey, uint unValue)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.SetUINT32(guidKey, unValue);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[OverloadResolutionPriority(1)]
	internal unsafe HRESULT SetUINT64(in Guid guidKey, ulong unValue)
	{
		fixed (Guid* pguidKey = &guidKey)
			return SetUINT64(pguidKey, unValue);
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT SetUINT64(IMFAttributes* pThis, Guid* guidKey, ulong unValue)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.SetUINT64(guidKey, unValue);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[OverloadResolutionPriority(1)]
	internal unsafe HRESULT SetDouble(in Guid guidKey, double fValue)
	{
		fixed (Guid* pguidKey = &guidKey)
			return SetDouble(pguidKey, fValue);
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT SetDouble(IMFAttributes* pThis, Guid* guidKey, double fValue)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.SetDouble(guidKey, fValue);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[OverloadResolutionPriority(1)]
	internal unsafe HRESULT SetGUID(in Guid guidKey, in Guid guidValue)
	{
		fixed (Guid* pguidValue = &guidValue)
		fixed (Guid* pguidKey = &guidKey)
			return SetGUID(pguidKey, pguidValue);
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT SetGUID(IMFAttributes* pThis, Guid* guidKey, Guid* guidValue)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.SetGUID(guidKey, guidValue);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[OverloadResolutionPriority(1)]
	internal unsafe HRESULT SetString(in Guid guidKey, string wszValue)
	{
		fixed (char* pwszValue = wszValue)
		fixed (Guid* pguidKey = &guidKey)
			return SetString(pguidKey, pwszValue);
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT SetString(IMFAttributes* pThis, Guid* guidKey, PCWSTR wszValue)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.SetString(guidKey, wszValue);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	internal unsafe HRESULT SetBlob(in Guid guidKey, ReadOnlySpan<byte> pBuf)
	{
		fixed (byte* ppBuf = pBuf)
		fixed (Guid* pguidKey = &guidKey)
			return SetBlob(pguidKey, ppBuf, (uint)pBuf.Length);
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT SetBlob(IMFAttributes* pThis, Guid* guidKey, byte* pBuf, uint cbBufSize)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.SetBlob(guidKey, pBuf, cbBufSize);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[OverloadResolutionPriority(1)]
	internal unsafe HRESULT SetUnknown(in Guid guidKey, IUnknown* pUnknown)
	{
		fixed (Guid* pguidKey = &guidKey)
			return SetUnknown(pguidKey, pUnknown);
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT SetUnknown(IMFAttributes* pThis, Guid* guidKey, IUnknown* pUnknown)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.SetUnknown(guidKey, pUnknown);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT LockStore(IMFAttributes* pThis)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.LockStore();
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT UnlockStore(IMFAttributes* pThis)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.UnlockStore();
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[OverloadResolutionPriority(1)]
	internal unsafe HRESULT GetCount(out uint pcItems)
	{
		fixed (uint* ppcItems = &pcItems)
			return GetCount(ppcItems);
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT GetCount(IMFAttributes* pThis, uint* pcItems)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.GetCount(pcItems);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[OverloadResolutionPriority(1)]
	internal unsafe HRESULT GetItemByIndex(uint unIndex, out Guid pguidKey, ref PROPVARIANT pValue)
	{
		fixed (PROPVARIANT* ppValue = &pValue)
		fixed (Guid* ppguidKey = &pguidKey)
			return GetItemByIndex(unIndex, ppguidKey, ppValue);
	}

	internal unsafe HRESULT GetItemByIndex(uint unIndex, out Guid pguidKey)
	{
		fixed (Guid* ppguidKey = &pguidKey)
			return GetItemByIndex(unIndex, ppguidKey, null);
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT GetItemByIndex(IMFAttributes* pThis, uint unIndex, Guid* pguidKey, [Optional] PROPVARIANT* pValue)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.GetItemByIndex(unIndex, pguidKey, pValue);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
	private static HRESULT CopyAllItems(IMFAttributes* pThis, IMFAttributes* pDest)
	{
		try
		{
			HRESULT hr = ComHelpers.UnwrapCCW<IMFAttributes, Interface>(pThis, out Interface managed);
			if (hr.Failed)
				return hr;
			return managed.CopyAllItems(pDest);
		}
		catch (Exception ex)
		{
			return (HRESULT)ex.HResult;
		}
	}

	[ComImport]
	[Guid("2CD2D921-C447-44A7-A13C-4ADABFC247E3")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[SupportedOSPlatform("windows6.0.6000")]
	internal interface Interface
	{
		[PreserveSig]
		HRESULT GetItem(Guid* guidKey, [Optional] PROPVARIANT* pValue);

		[PreserveSig]
		HRESULT GetItemType(Guid* guidKey, MF_ATTRIBUTE_TYPE* pType);

		[PreserveSig]
		HRESULT CompareItem(Guid* guidKey, PROPVARIANT* Value, BOOL* pbResult);

		[PreserveSig]
		HRESULT Compare(
			[Optional] IMFAttributes* pTheirs,
			MF_ATTRIBUTES_MATCH_TYPE MatchType,
			BOOL* pbResult);

		[PreserveSig]
		HRESULT GetUINT32(Guid* guidKey, uint* punValue);

		[PreserveSig]
		HRESULT GetUINT64(Guid* guidKey, ulong* punValue);

		[PreserveSig]
		HRESULT GetDouble(Guid* guidKey, double* pfValue);

		[PreserveSig]
		HRESULT GetGUID(Guid* guidKey, Guid* pguidValue);

		[PreserveSig]
		HRESULT GetStringLength(Guid* guidKey, uint* pcchLength);

		[PreserveSig]
		HRESULT GetString(Guid* guidKey, PWSTR pwszValue, uint cchBufSize, [Optional] uint* pcchLength);

		[PreserveSig]
		HRESULT GetAllocatedString(Guid* guidKey, PWSTR* ppwszValue, uint* pcchLength);

		[PreserveSig]
		HRESULT GetBlobSize(Guid* guidKey, uint* pcbBlobSize);

		[PreserveSig]
		HRESULT GetBlob(Guid* guidKey, byte* pBuf, uint cbBufSize, [Optional] uint* pcbBlobSize);

		[PreserveSig]
		HRESULT GetAllocatedBlob(Guid* guidKey, byte** ppBuf, uint* pcbSize);

		[PreserveSig]
		HRESULT GetUnknown(Guid* guidKey, Guid* riid, void** ppv);

		[PreserveSig]
		HRESULT SetItem(Guid* guidKey, PROPVARIANT* Value);

		[PreserveSig]
		HRESULT DeleteItem(Guid* guidKey);

		[PreserveSig]
		HRESULT DeleteAllItems();

		[PreserveSig]
		HRESULT SetUINT32(Guid* guidKey, uint unValue);

		[PreserveSig]
		HRESULT SetUINT64(Guid* guidKey, ulong unValue);

		[PreserveSig]
		HRESULT SetDouble(Guid* guidKey, double fValue);

		[PreserveSig]
		HRESULT SetGUID(Guid* guidKey, Guid* guidValue);

		[PreserveSig]
		HRESULT SetString(Guid* guidKey, PCWSTR wszValue);

		[PreserveSig]
		HRESULT SetBlob(Guid* guidKey, byte* pBuf, uint cbBufSize);

		[PreserveSig]
		HRESULT SetUnknown(Guid* guidKey, IUnknown* pUnknown);

		[PreserveSig]
		HRESULT LockStore();

		[PreserveSig]
		HRESULT UnlockStore();

		[PreserveSig]
		HRESULT GetCount(uint* pcItems);

		[PreserveSig]
		HRESULT GetItemByIndex(uint unIndex, Guid* pguidKey, [Optional] PROPVARIANT* pValue);

		[PreserveSig]
		HRESULT CopyAllItems(IMFAttributes* pDest);
	}

	internal struct Vtbl
	{
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, Guid*, void**, HRESULT> QueryInterface_1;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, uint> AddRef_2;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, uint> Release_3;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, Guid*, PROPVARIANT*, HRESULT> GetItem_4;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, Guid*, MF_ATTRIBUTE_TYPE*, HRESULT> GetItemType_5;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, Guid*, PROPVARIANT*, BOOL*, HRESULT> CompareItem_6;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, IMFAttributes*, MF_ATTRIBUTES_MATCH_TYPE, BOOL*, HRESULT> Compare_7;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, Guid*, uint*, HRESULT> GetUINT32_8;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, Guid*, ulong*, HRESULT> GetUINT64_9;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, Guid*, double*, HRESULT> GetDouble_10;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, Guid*, Guid*, HRESULT> GetGUID_11;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, Guid*, uint*, HRESULT> GetStringLength_12;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, Guid*, PWSTR, uint, uint*, HRESULT> GetString_13;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, Guid*, PWSTR*, uint*, HRESULT> GetAllocatedString_14;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, Guid*, uint*, HRESULT> GetBlobSize_15;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, Guid*, byte*, uint, uint*, HRESULT> GetBlob_16;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, Guid*, byte**, uint*, HRESULT> GetAllocatedBlob_17;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, Guid*, Guid*, void**, HRESULT> GetUnknown_18;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, Guid*, PROPVARIANT*, HRESULT> SetItem_19;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, Guid*, HRESULT> DeleteItem_20;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, HRESULT> DeleteAllItems_21;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, Guid*, uint, HRESULT> SetUINT32_22;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, Guid*, ulong, HRESULT> SetUINT64_23;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, Guid*, double, HRESULT> SetDouble_24;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, Guid*, Guid*, HRESULT> SetGUID_25;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, Guid*, PCWSTR, HRESULT> SetString_26;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, Guid*, byte*, uint, HRESULT> SetBlob_27;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, Guid*, IUnknown*, HRESULT> SetUnknown_28;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, HRESULT> LockStore_29;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, HRESULT> UnlockStore_30;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, uint*, HRESULT> GetCount_31;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, uint, Guid*, PROPVARIANT*, HRESULT> GetItemByIndex_32;
		internal delegate* unmanaged[Stdcall]<IMFAttributes*, IMFAttributes*, HRESULT> CopyAllItems_33;
	}
}
