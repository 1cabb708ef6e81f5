using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;
using Windows.Win32.System.Com.StructuredStorage;

namespace Windows.Win32.Media.MediaFoundation;

[Guid("56C03D9C-9DBB-45F5-AB4B-D80F47C05938")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
[SupportedOSPlatform("windows6.0.6000")]
internal unsafe partial struct IMFStreamDescriptor : IVTable<IMFStreamDescriptor, IMFStreamDescriptor.Vtbl>, IVTable, IComIID
{
    internal static readonly global::System.Guid IID_Guid = new(0x56C03D9C, 0x9DBB, 0x45F5, 0xAB, 0x4B, 0xD8, 0x0F, 0x47, 0xC0, 0x59, 0x38);

    private void** lpVtbl;

    [OverloadResolutionPriority(1)]
    internal HRESULT QueryInterface(in global::System.Guid riid, out void* ppvObject)
    {
        fixed (void** ppvObject2 = &ppvObject)
        fixed (global::System.Guid* riid2 = &riid)
        {
            return QueryInterface(riid2, ppvObject2);
        }
    }

    internal HRESULT QueryInterface<T>(out T* ppv)
        where T : unmanaged
    {
        global::System.Guid iid = typeof(T).GUID;
        void* pUnk;
        HRESULT result = QueryInterface(&iid, &pUnk);
        ppv = result.Succeeded ? (T*)pUnk : null;
        return result;
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT GetItem(IMFStreamDescriptor* pThis, global::System.Guid* @guidKey, [Optional] PROPVARIANT* pValue)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.GetItem(guidKey, pValue);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal HRESULT GetItem(in global::System.Guid guidKey, ref PROPVARIANT pValue)
    {
        fixed (PROPVARIANT* pValue2 = &pValue)
        fixed (global::System.Guid* @guidKey2 = &guidKey)
        {
            return GetItem(@guidKey2, pValue2);
        }
    }

    internal HRESULT GetItem(in global::System.Guid guidKey)
    {
        fixed (global::System.Guid* @guidKey2 = &guidKey)
        {
            return GetItem(@guidKey2, null);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT GetItemType(IMFStreamDescriptor* pThis, global::System.Guid* @guidKey, MF_ATTRIBUTE_TYPE* pType)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.GetItemType(guidKey, pType);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal HRESULT GetItemType(in global::System.Guid guidKey, out MF_ATTRIBUTE_TYPE pType)
    {
        fixed (MF_ATTRIBUTE_TYPE* pType2 = &pType)
        fixed (global::System.Guid* @guidKey2 = &guidKey)
        {
            return GetItemType(@guidKey2, pType2);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT CompareItem(IMFStreamDescriptor* pThis, global::System.Guid* @guidKey, PROPVARIANT* Value, BOOL* pbResult)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.CompareItem(guidKey, Value, pbResult);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal HRESULT CompareItem(in global::System.Guid guidKey, in PROPVARIANT Value, out BOOL pbResult)
    {
        fixed (BOOL* pbResult2 = &pbResult)
        fixed (PROPVARIANT* @Value2 = &Value)
        fixed (global::System.Guid* @guidKey2 = &guidKey)
        {
            return CompareItem(@guidKey2, @Value2, pbResult2);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT Compare(IMFStreamDescriptor* pThis, [Optional] IMFAttributes* pTheirs, MF_ATTRIBUTES_MATCH_TYPE MatchType, BOOL* pbResult)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.Compare(pTheirs, MatchType, pbResult);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal HRESULT Compare(IMFAttributes* pTheirs, MF_ATTRIBUTES_MATCH_TYPE MatchType, out BOOL pbResult)
    {
        fixed (BOOL* pbResult2 = &pbResult)
        {
            return Compare(pTheirs, MatchType, pbResult2);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT GetUINT32(IMFStreamDescriptor* pThis, global::System.Guid* @guidKey, uint* punValue)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.GetUINT32(guidKey, punValue);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal HRESULT GetUINT32(in global::System.Guid guidKey, out uint punValue)
    {
        fixed (uint* punValue2 = &punValue)
        fixed (global::System.Guid* @guidKey2 = &guidKey)
        {
            return GetUINT32(@guidKey2, punValue2);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT GetUINT64(IMFStreamDescriptor* pThis, global::System.Guid* @guidKey, ulong* punValue)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.GetUINT64(guidKey, punValue);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal HRESULT GetUINT64(in global::System.Guid guidKey, out ulong punValue)
    {
        fixed (ulong* punValue2 = &punValue)
        fixed (global::System.Guid* @guidKey2 = &guidKey)
        {
            return GetUINT64(@guidKey2, punValue2);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT GetDouble(IMFStreamDescriptor* pThis, global::System.Guid* @guidKey, double* pfValue)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.GetDouble(guidKey, pfValue);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal HRESULT GetDouble(in global::System.Guid guidKey, out double pfValue)
    {
        fixed (double* pfValue2 = &pfValue)
        fixed (global::System.Guid* @guidKey2 = &guidKey)
        {
            return GetDouble(@guidKey2, pfValue2);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT GetGUID(IMFStreamDescriptor* pThis, global::System.Guid* @guidKey, global::System.Guid* pguidValue)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.GetGUID(guidKey, pguidValue);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal HRESULT GetGUID(in global::System.Guid guidKey, out global::System.Guid pguidValue)
    {
        fixed (global::System.Guid* pguidValue2 = &pguidValue)
        fixed (global::System.Guid* @guidKey2 = &guidKey)
        {
            return GetGUID(@guidKey2, pguidValue2);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT GetStringLength(IMFStreamDescriptor* pThis, global::System.Guid* @guidKey, uint* pcchLength)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.GetStringLength(guidKey, pcchLength);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal HRESULT GetStringLength(in global::System.Guid guidKey, out uint pcchLength)
    {
        fixed (uint* pcchLength2 = &pcchLength)
        fixed (global::System.Guid* @guidKey2 = &guidKey)
        {
            return GetStringLength(@guidKey2, pcchLength2);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT GetString(IMFStreamDescriptor* pThis, global::System.Guid* @guidKey, PWSTR pwszValue, uint cchBufSize, [Optional] uint* pcchLength)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.GetString(guidKey, pwszValue, cchBufSize, pcchLength);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    internal HRESULT GetString(in global::System.Guid guidKey, global::System.Span<char> pwszValue, ref uint pcchLength)
    {
        fixed (uint* pcchLength2 = &pcchLength)
        fixed (char* pwszValue2 = &pwszValue.GetPinnableReference())
        fixed (global::System.Guid* @guidKey2 = &guidKey)
        {
            return GetString(@guidKey2, pwszValue2, (uint)pwszValue.Length, pcchLength2);
        }
    }

    internal HRESULT GetString(in global::System.Guid guidKey, global::System.Span<char> pwszValue)
    {
        fixed (char* pwszValue2 = &pwszValue.GetPinnableReference())
        fixed (global::System.Guid* @guidKey2 = &guidKey)
        {
            return GetString(@guidKey2, pwszValue2, (uint)pwszValue.Length, null);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT GetAllocatedString(IMFStreamDescriptor* pThis, global::System.Guid* @guidKey, PWSTR* ppwszValue, uint* pcchLength)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.GetAllocatedString(guidKey, ppwszValue, pcchLength);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal HRESULT GetAllocatedString(in global::System.Guid guidKey, out PWSTR ppwszValue, out uint pcchLength)
    {
        fixed (PWSTR* ppwszValue2 = &ppwszValue)
        fixed (uint* pcchLength2 = &pcchLength)
        fixed (global::System.Guid* @guidKey2 = &guidKey)
        {
            return GetAllocatedString(@guidKey2, ppwszValue2, pcchLength2);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT GetBlobSize(IMFStreamDescriptor* pThis, global::System.Guid* @guidKey, uint* pcbBlobSize)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.GetBlobSize(guidKey, pcbBlobSize);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal HRESULT GetBlobSize(in global::System.Guid guidKey, out uint pcbBlobSize)
    {
        fixed (uint* pcbBlobSize2 = &pcbBlobSize)
        fixed (global::System.Guid* @guidKey2 = &guidKey)
        {
            return GetBlobSize(@guidKey2, pcbBlobSize2);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT GetBlob(IMFStreamDescriptor* pThis, global::System.Guid* @guidKey, byte* pBuf, uint cbBufSize, [Optional] uint* pcbBlobSize)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.GetBlob(guidKey, pBuf, cbBufSize, pcbBlobSize);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    internal HRESULT GetBlob(in global::System.Guid guidKey, global::System.Span<byte> pBuf, ref uint pcbBlobSize)
    {
        fixed (uint* pcbBlobSize2 = &pcbBlobSize)
        fixed (byte* pBuf2 = &pBuf.GetPinnableReference())
        fixed (global::System.Guid* @guidKey2 = &guidKey)
        {
            return GetBlob(@guidKey2, pBuf2, (uint)pBuf.Length, pcbBlobSize2);
        }
    }

    internal HRESULT GetBlob(in global::System.Guid guidKey, global::System.Span<byte> pBuf)
    {
        fixed (byte* pBuf2 = &pBuf.GetPinnableReference())
        fixed (global::System.Guid* @guidKey2 = &guidKey)
        {
            return GetBlob(@guidKey2, pBuf2, (uint)pBuf.Length, null);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT GetAllocatedBlob(IMFStreamDescriptor* pThis, global::System.Guid* @guidKey, byte** ppBuf, uint* pcbSize)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.GetAllocatedBlob(guidKey, ppBuf, pcbSize);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal HRESULT GetAllocatedBlob(in global::System.Guid guidKey, byte** ppBuf, out uint pcbSize)
    {
        fixed (uint* pcbSize2 = &pcbSize)
        fixed (global::System.Guid* @guidKey2 = &guidKey)
        {
            return GetAllocatedBlob(@guidKey2, ppBuf, pcbSize2);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT GetUnknown(IMFStreamDescriptor* pThis, global::System.Guid* @guidKey, global::System.Guid* riid, void** ppv)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.GetUnknown(guidKey, riid, ppv);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal HRESULT GetUnknown(in global::System.Guid guidKey, in global::System.Guid riid, out void* ppv)
    {
        fixed (void** ppv2 = &ppv)
        fixed (global::System.Guid* riid2 = &riid)
        fixed (global::System.Guid* @guidKey2 = &guidKey)
        {
            return GetUnknown(@guidKey2, riid2, ppv2);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT SetItem(IMFStreamDescriptor* pThis, global::System.Guid* @guidKey, PROPVARIANT* Value)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.SetItem(guidKey, Value);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal HRESULT SetItem(in global::System.Guid guidKey, in PROPVARIANT Value)
    {
        fixed (PROPVARIANT* @Value2 = &Value)
        fixed (global::System.Guid* @guidKey2 = &guidKey)
        {
            return SetItem(@guidKey2, @Value2);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT DeleteItem(IMFStreamDescriptor* pThis, global::System.Guid* @guidKey)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.DeleteItem(guidKey);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal HRESULT DeleteItem(in global::System.Guid guidKey)
    {
        fixed (global::System.Guid* @guidKey2 = &guidKey)
        {
            return DeleteItem(@guidKey2);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT DeleteAllItems(IMFStreamDescriptor* pThis)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.DeleteAllItems();
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT SetUINT32(IMFStreamDescriptor* pThis, global::System.Guid* @guidKey, uint unValue)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.SetUINT32(guidKey, unValue);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal HRESULT SetUINT32(in global::System.Guid guidKey, uint unValue)
    {
        fixed (global::System.Guid* @guidKey2 = &guidKey)
        {
            return SetUINT32(@guidKey2, unValue);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT SetUINT64(IMFStreamDescriptor* pThis, global::System.Guid* @guidKey, ulong unValue)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.SetUINT64(guidKey, unValue);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal HRESULT SetUINT64(in global::System.Guid guidKey, ulong unValue)
    {
        fixed (global::System.Guid* @guidKey2 = &guidKey)
        {
            return SetUINT64(@guidKey2, unValue);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT SetDouble(IMFStreamDescriptor* pThis, global::System.Guid* @guidKey, double fValue)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.SetDouble(guidKey, fValue);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal HRESULT SetDouble(in global::System.Guid guidKey, double fValue)
    {
        fixed (global::System.Guid* @guidKey2 = &guidKey)
        {
            return SetDouble(@guidKey2, fValue);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT SetGUID(IMFStreamDescriptor* pThis, global::System.Guid* @guidKey, global::System.Guid* guidValue)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.SetGUID(guidKey, guidValue);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal HRESULT SetGUID(in global::System.Guid guidKey, in global::System.Guid guidValue)
    {
        fixed (global::System.Guid* @guidValue2 = &guidValue)
        fixed (global::System.Guid* @guidKey2 = &guidKey)
        {
            return SetGUID(@guidKey2, @guidValue2);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT SetString(IMFStreamDescriptor* pThis, global::System.Guid* @guidKey, PCWSTR wszValue)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.SetString(guidKey, wszValue);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal HRESULT SetString(in global::System.Guid guidKey, string wszValue)
    {
        fixed (char* wszValue2 = wszValue)
        fixed (global::System.Guid* @guidKey2 = &guidKey)
        {
            return SetString(@guidKey2, wszValue2);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT SetBlob(IMFStreamDescriptor* pThis, global::System.Guid* @guidKey, byte* pBuf, uint cbBufSize)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.SetBlob(guidKey, pBuf, cbBufSize);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    internal HRESULT SetBlob(in global::System.Guid guidKey, global::System.ReadOnlySpan<byte> pBuf)
    {
        fixed (byte* pBuf2 = &pBuf.GetPinnableReference())
        fixed (global::System.Guid* @guidKey2 = &guidKey)
        {
            return SetBlob(@guidKey2, pBuf2, (uint)pBuf.Length);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT SetUnknown(IMFStreamDescriptor* pThis, global::System.Guid* @guidKey, IUnknown* pUnknown)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.SetUnknown(guidKey, pUnknown);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal HRESULT SetUnknown(in global::System.Guid guidKey, IUnknown* pUnknown)
    {
        fixed (global::System.Guid* @guidKey2 = &guidKey)
        {
            return SetUnknown(@guidKey2, pUnknown);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT LockStore(IMFStreamDescriptor* pThis)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.LockStore();
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT UnlockStore(IMFStreamDescriptor* pThis)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.UnlockStore();
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT GetCount(IMFStreamDescriptor* pThis, uint* pcItems)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.GetCount(pcItems);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal HRESULT GetCount(out uint pcItems)
    {
        fixed (uint* pcItems2 = &pcItems)
        {
            return GetCount(pcItems2);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT GetItemByIndex(IMFStreamDescriptor* pThis, uint unIndex, global::System.Guid* pguidKey, [Optional] PROPVARIANT* pValue)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.GetItemByIndex(unIndex, pguidKey, pValue);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal HRESULT GetItemByIndex(uint unIndex, out global::System.Guid pguidKey, ref PROPVARIANT pValue)
    {
        fixed (PROPVARIANT* pValue2 = &pValue)
        fixed (global::System.Guid* pguidKey2 = &pguidKey)
        {
            return GetItemByIndex(unIndex, pguidKey2, pValue2);
        }
    }

    internal HRESULT GetItemByIndex(uint unIndex, out global::System.Guid pguidKey)
    {
        fixed (global::System.Guid* pguidKey2 = &pguidKey)
        {
            return GetItemByIndex(unIndex, pguidKey2, null);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT CopyAllItems(IMFStreamDescriptor* pThis, IMFAttributes* pDest)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.CopyAllItems(pDest);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT GetStreamIdentifier(IMFStreamDescriptor* pThis, uint* pdwStreamIdentifier)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.GetStreamIdentifier(pdwStreamIdentifier);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal HRESULT GetStreamIdentifier(out uint pdwStreamIdentifier)
    {
        fixed (uint* pdwStreamIdentifier2 = &pdwStreamIdentifier)
        {
            return GetStreamIdentifier(pdwStreamIdentifier2);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
    private static HRESULT GetMediaTypeHandler(IMFStreamDescriptor* pThis, IMFMediaTypeHandler** ppMediaTypeHandler)
    {
        try
        {
            var hr = ComHelpers.UnwrapCCW<IMFStreamDescriptor, Interface>(pThis, out var ccw);
            if (hr.Failed)
                return hr;
            return ccw.GetMediaTypeHandler(ppMediaTypeHandler);
        }
        catch (global::System.Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [ComImport]
    [Guid("56C03D9C-9DBB-45F5-AB4B-D80F47C05938")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [SupportedOSPlatform("windows6.0.6000")]
    internal interface Interface : IMFAttributes.Interface
    {
        [PreserveSig]
        unsafe HRESULT GetItem(
            global::System.Guid* @guidKey,
            [Optional] PROPVARIANT* pValue);

        [PreserveSig]
        unsafe HRESULT GetItemType(
            global::System.Guid* @guidKey,
            MF_ATTRIBUTE_TYPE* pType);

        [PreserveSig]
        unsafe HRESULT CompareItem(
            global::System.Guid* @guidKey,
            PROPVARIANT* Value,
            BOOL* pbResult);

        [PreserveSig]
        unsafe HRESULT Compare(
            [Optional] IMFAttributes* pTheirs,
            MF_ATTRIBUTES_MATCH_TYPE MatchType,
            BOOL* pbResult);

        [PreserveSig]
        unsafe HRESULT GetUINT32(
            global::System.Guid* @guidKey,
            uint* punValue);

        [PreserveSig]
        unsafe HRESULT GetUINT64(
            global::System.Guid* @guidKey,
            ulong* punValue);

        [PreserveSig]
        unsafe HRESULT GetDouble(
            global::System.Guid* @guidKey,
            double* pfValue);

        [PreserveSig]
        unsafe HRESULT GetGUID(
            global::System.Guid* @guidKey,
            global::System.Guid* pguidValue);

        [PreserveSig]
        unsafe HRESULT GetStringLength(
            global::System.Guid* @guidKey,
            uint* pcchLength);

        [PreserveSig]
        unsafe HRESULT GetString(
            global::System.Guid* @guidKey,
            PWSTR pwszValue,
            uint cchBufSize,
            [Optional] uint* pcchLength);

        [PreserveSig]
        unsafe HRESULT GetAllocatedString(
            global::System.Guid* @guidKey,
            PWSTR* ppwszValue,
            uint* pcchLength);

        [PreserveSig]
        unsafe HRESULT GetBlobSize(
            global::System.Guid* @guidKey,
            uint* pcbBlobSize);

        [PreserveSig]
        unsafe HRESULT GetBlob(
            global::System.Guid* @guidKey,
            byte* pBuf,
            uint cbBufSize,
            [Optional] uint* pcbBlobSize);

        [PreserveSig]
        unsafe HRESULT GetAllocatedBlob(
            global::System.Guid* @guidKey,
            byte** ppBuf,
            uint* pcbSize);

        [PreserveSig]
        unsafe HRESULT GetUnknown(
            global::System.Guid* @guidKey,
            global::System.Guid* riid,
            void** ppv);

        [PreserveSig]
        unsafe HRESULT SetItem(
            global::System.Guid* @guidKey,
            PROPVARIANT* Value);

        [PreserveSig]
        unsafe HRESULT DeleteItem(
            global::System.Guid* @guidKey);

        [PreserveSig]
        HRESULT DeleteAllItems();

        [PreserveSig]
        unsafe HRESULT SetUINT32(
            global::System.Guid* @guidKey,
            uint unValue);

        [PreserveSig]
        unsafe HRESULT SetUINT64(
            global::System.Guid* @guidKey,
            ulong unValue);

        [PreserveSig]
        unsafe HRESULT SetDouble(
            global::System.Guid* @guidKey,
            double fValue);

        [PreserveSig]
        unsafe HRESULT SetGUID(
            global::System.Guid* @guidKey,
            global::System.Guid* guidValue);

        [PreserveSig]
        unsafe HRESULT SetString(
            global::System.Guid* @guidKey,
            PCWSTR wszValue);

        [PreserveSig]
        unsafe HRESULT SetBlob(
            global::System.Guid* @guidKey,
            byte* pBuf,
            uint cbBufSize);

        [PreserveSig]
        unsafe HRESULT SetUnknown(
            global::System.Guid* @guidKey,
            IUnknown* pUnknown);

        [PreserveSig]
        HRESULT LockStore();

        [PreserveSig]
        HRESULT UnlockStore();

        [PreserveSig]
        unsafe HRESULT GetCount(
            uint* pcItems);

        [PreserveSig]
        unsafe HRESULT GetItemByIndex(
            uint unIndex,
            global::System.Guid* pguidKey,
            [Optional] PROPVARIANT* pValue);

        [PreserveSig]
        unsafe HRESULT CopyAllItems(
            IMFAttributes* pDest);

        [PreserveSig]
        unsafe HRESULT GetStreamIdentifier(
            uint* pdwStreamIdentifier);

        [PreserveSig]
        unsafe HRESULT GetMediaTypeHandler(
            IMFMediaTypeHandler** ppMediaTypeHandler);
    }

    internal struct Vtbl
    {
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, global::System.Guid*, void**, HRESULT> QueryInterface_1;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, uint> AddRef_2;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, uint> Release_3;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, global::System.Guid*, PROPVARIANT*, HRESULT> GetItem_4;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, global::System.Guid*, MF_ATTRIBUTE_TYPE*, HRESULT> GetItemType_5;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, global::System.Guid*, PROPVARIANT*, BOOL*, HRESULT> CompareItem_6;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, IMFAttributes*, MF_ATTRIBUTES_MATCH_TYPE, BOOL*, HRESULT> Compare_7;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, global::System.Guid*, uint*, HRESULT> GetUINT32_8;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, global::System.Guid*, ulong*, HRESULT> GetUINT64_9;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, global::System.Guid*, double*, HRESULT> GetDouble_10;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, global::System.Guid*, global::System.Guid*, HRESULT> GetGUID_11;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, global::System.Guid*, uint*, HRESULT> GetStringLength_12;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, global::System.Guid*, PWSTR, uint, uint*, HRESULT> GetString_13;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, global::System.Guid*, PWSTR*, uint*, HRESULT> GetAllocatedString_14;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, global::System.Guid*, uint*, HRESULT> GetBlobSize_15;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, global::System.Guid*, byte*, uint, uint*, HRESULT> GetBlob_16;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, global::System.Guid*, byte**, uint*, HRESULT> GetAllocatedBlob_17;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, global::System.Guid*, global::System.Guid*, void**, HRESULT> GetUnknown_18;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, global::System.Guid*, PROPVARIANT*, HRESULT> SetItem_19;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, global::System.Guid*, HRESULT> DeleteItem_20;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, HRESULT> DeleteAllItems_21;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, global::System.Guid*, uint, HRESULT> SetUINT32_22;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, global::System.Guid*, ulong, HRESULT> SetUINT64_23;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, global::System.Guid*, double, HRESULT> SetDouble_24;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, global::System.Guid*, global::System.Guid*, HRESULT> SetGUID_25;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, global::System.Guid*, PCWSTR, HRESULT> SetString_26;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, global::System.Guid*, byte*, uint, HRESULT> SetBlob_27;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, global::System.Guid*, IUnknown*, HRESULT> SetUnknown_28;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, HRESULT> LockStore_29;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, HRESULT> UnlockStore_30;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, uint*, HRESULT> GetCount_31;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, uint, global::System.Guid*, PROPVARIANT*, HRESULT> GetItemByIndex_32;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, IMFAttributes*, HRESULT> CopyAllItems_33;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, uint*, HRESULT> GetStreamIdentifier_34;
        internal unsafe delegate* unmanaged[Stdcall]<IMFStreamDescriptor*, IMFMediaTypeHandler**, HRESULT> GetMediaTypeHandler_35;
    }
}
