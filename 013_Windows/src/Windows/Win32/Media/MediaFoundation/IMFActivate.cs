/*
 * Lets managed code call a native activation object through its COM vtable, and lets native code
 * call a managed implementation through the same slot layout. A caller holds an IMFActivate* whose
 * only field, lpVtbl, points at a table laid out like Vtbl. The instance methods that take in,
 * out, ref, string or Span arguments pin them with fixed and forward raw pointers to the pointer
 * overloads of the same name. In the other direction, the UnmanagedCallersOnly statics take the
 * native this pointer, resolve the managed object that implements Interface, call it, and turn any
 * thrown exception into an HRESULT. Slot order in Vtbl and method order in Interface must match
 * the native interface, because calls are matched by position, not by name.
 */
#pragma warning disable CA1861
#pragma warning disable CS0293
#pragma warning disable CS8500

namespace Windows.Win32.Media.MediaFoundation;

[global::System.Runtime.InteropServices.Guid("7FEE9E9A-4A89-47A6-899C-B6A53A70FB67")]
[global::System.Runtime.Versioning.SupportedOSPlatform("windows6.0.6000")]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
internal partial struct IMFActivate : IVTable<IMFActivate, IMFActivate.Vtbl>, IVTable, IComIID
{
	/// <summary>
	/// Points at the table of function pointers that Vtbl describes. As the struct's only field it
	/// sits at offset zero, which is where COM keeps an object's vtable pointer, so an IMFActivate*
	/// can simply be a native object's address. Adding a field before it would shift every call.
	/// </summary>
	private unsafe void** lpVtbl;

	/// <summary>
	/// Pins the caller's IID and the result slot so the pointer overload can read and write through
	/// them. The returned HRESULT says whether ppvObject holds a usable pointer.
	/// OverloadResolutionPriority(1) makes this form win when a call could also bind to another
	/// overload.
	/// </summary>
	[global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	internal unsafe Windows.Win32.Foundation.HRESULT QueryInterface(in global::System.Guid riid, out void* ppvObject)
	{
		// Both fixed pointers are valid only inside this block, so the forwarded call must finish
		// before the block ends and must not keep the addresses.
		fixed (void** ppvObjectLocal = &ppvObject)
		fixed (global::System.Guid* riidLocal = &riid)
		{
			return QueryInterface(riidLocal, ppvObjectLocal);
		}
	}

	/// <summary>
	/// ref, not out, so the caller must pass an initialized PROPVARIANT; the value stored under
	/// guidKey is written into that storage through the pinned pointer.
	/// </summary>
	[global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	internal unsafe Windows.Win32.Foundation.HRESULT GetItem(in global::System.Guid guidKey, ref Windows.Win32.System.Com.StructuredStorage.PROPVARIANT pValue)
	{
		fixed (Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* pValueLocal = &pValue)
		fixed (global::System.Guid* guidKeyLocal = &guidKey)
		{
			return GetItem(guidKeyLocal, pValueLocal);
		}
	}

	/// <summary>
	/// Passes null for the optional value pointer. Only the HRESULT for guidKey comes back, and
	/// nothing is written to caller memory.
	/// </summary>
	internal unsafe Windows.Win32.Foundation.HRESULT GetItem(in global::System.Guid guidKey)
	{
		fixed (global::System.Guid* guidKeyLocal = &guidKey)
		{
			return GetItem(guidKeyLocal, null);
		}
	}

	/// <summary>
	/// Pins pType so the type code stored for guidKey lands directly in the caller's variable; the
	/// key comes in by in reference and is only read.
	/// </summary>
	[global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	internal unsafe Windows.Win32.Foundation.HRESULT GetItemType(in global::System.Guid guidKey, out MF_ATTRIBUTE_TYPE pType)
	{
		fixed (MF_ATTRIBUTE_TYPE* pTypeLocal = &pType)
		fixed (global::System.Guid* guidKeyLocal = &guidKey)
		{
			return GetItemType(guidKeyLocal, pTypeLocal);
		}
	}

	/// <summary>
	/// Pins three things at once: the key, the value to compare and the BOOL that receives the
	/// outcome. Value is taken by in, so it is read-only here even though the pointer overload
	/// takes a plain PROPVARIANT*.
	/// </summary>
	[global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	internal unsafe Windows.Win32.Foundation.HRESULT CompareItem(in global::System.Guid guidKey, in Windows.Win32.System.Com.StructuredStorage.PROPVARIANT Value, out Windows.Win32.Foundation.BOOL pbResult)
	{
		fixed (Windows.Win32.Foundation.BOOL* pbResultLocal = &pbResult)
		fixed (Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* ValueLocal = &Value)
		fixed (global::System.Guid* guidKeyLocal = &guidKey)
		{
			return CompareItem(guidKeyLocal, ValueLocal, pbResultLocal);
		}
	}

	/// <summary>
	/// pTheirs is already a raw pointer and passes through unchanged, so only the BOOL result needs
	/// pinning. The matching entry point below marks pTheirs as Optional, so a null pointer may
	/// reach the implementation.
	/// </summary>
	[global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	internal unsafe Windows.Win32.Foundation.HRESULT Compare(Windows.Win32.Media.MediaFoundation.IMFAttributes* pTheirs, Windows.Win32.Media.MediaFoundation.MF_ATTRIBUTES_MATCH_TYPE MatchType, out Windows.Win32.Foundation.BOOL pbResult)
	{
		fixed (Windows.Win32.Foundation.BOOL* pbResultLocal = &pbResult)
		{
			return Compare(pTheirs, MatchType, pbResultLocal);
		}
	}

	/// <summary>
	/// Reads a 32-bit value for guidKey into punValue. Because punValue is out, C# treats it as
	/// assigned after the call even when the HRESULT reports failure, so check the HRESULT before
	/// trusting the number.
	/// </summary>
	[global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	internal unsafe Windows.Win32.Foundation.HRESULT GetUINT32(in global::System.Guid guidKey, out uint punValue)
	{
		fixed (uint* punValueLocal = &punValue)
		fixed (global::System.Guid* guidKeyLocal = &guidKey)
		{
			return GetUINT32(guidKeyLocal, punValueLocal);
		}
	}

	/// <summary>
	/// Same pattern as GetUINT32 with a 64-bit slot; the pinned ulong lets an 8-byte write land
	/// straight in the caller's variable.
	/// </summary>
	[global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	internal unsafe Windows.Win32.Foundation.HRESULT GetUINT64(in global::System.Guid guidKey, out ulong punValue)
	{
		fixed (ulong* punValueLocal = &punValue)
		fixed (global::System.Guid* guidKeyLocal = &guidKey)
		{
			return GetUINT64(guidKeyLocal, punValueLocal);
		}
	}

	/// <summary>
	/// Pins a double for the value under guidKey. No conversion happens on this side; the bytes
	/// written are read as they are.
	/// </summary>
	[global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	internal unsafe Windows.Win32.Foundation.HRESULT GetDouble(in global::System.Guid guidKey, out double pfValue)
	{
		fixed (double* pfValueLocal = &pfValue)
		fixed (global::System.Guid* guidKeyLocal = &guidKey)
		{
			return GetDouble(guidKeyLocal, pfValueLocal);
		}
	}

	/// <summary>
	/// The first pointer is the lookup key and the second receives the stored GUID. Keep the
	/// argument order: both are Guid*, so swapping them would still compile.
	/// </summary>
	[global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	internal unsafe Windows.Win32.Foundation.HRESULT GetGUID(in global::System.Guid guidKey, out global::System.Guid pguidValue)
	{
		fixed (global::System.Guid* pguidValueLocal = &pguidValue)
		fixed (global::System.Guid* guidKeyLocal = &guidKey)
		{
			return GetGUID(guidKeyLocal, pguidValueLocal);
		}
	}

	/// <summary>
	/// Reports the stored string's length in pcchLength, which a caller can use to size the
	/// Span&lt;char&gt; later passed to GetString.
	/// </summary>
	[global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	internal unsafe Windows.Win32.Foundation.HRESULT GetStringLength(in global::System.Guid guidKey, out uint pcchLength)
	{
		fixed (uint* pcchLengthLocal = &pcchLength)
		fixed (global::System.Guid* guidKeyLocal = &guidKey)
		{
			return GetStringLength(guidKeyLocal, pcchLengthLocal);
		}
	}

	/// <summary>
	/// The span's length becomes cchBufSize and pcchLength receives the count the call reports; ref
	/// lets one variable serve both a length query and a read. For example, a 64-char span passes
	/// cchBufSize 64, and an empty span pins to a null pointer with size 0.
	/// </summary>
	internal unsafe Windows.Win32.Foundation.HRESULT GetString(in global::System.Guid guidKey, global::System.Span<char> pwszValue, ref uint pcchLength)
	{
		fixed (uint* pcchLengthLocal = &pcchLength)
		fixed (char* pwszValueLocal = &pwszValue.GetPinnableReference())
		fixed (global::System.Guid* guidKeyLocal = &guidKey)
		{
			// A span length is a non-negative int, so widening it to nuint and narrowing to uint
			// below keeps the value for every possible span.
			nuint pwszValueSize = (nuint)pwszValue.Length;

			return GetString(guidKeyLocal, (Windows.Win32.Foundation.PWSTR)pwszValueLocal, (uint)pwszValueSize, pcchLengthLocal);
		}
	}

	/// <summary>
	/// Same as the overload above but passes null for the optional length pointer, so the caller
	/// learns only success or failure, not how many chars were written.
	/// </summary>
	internal unsafe Windows.Win32.Foundation.HRESULT GetString(in global::System.Guid guidKey, global::System.Span<char> pwszValue)
	{
		fixed (char* pwszValueLocal = &pwszValue.GetPinnableReference())
		fixed (global::System.Guid* guidKeyLocal = &guidKey)
		{
			// Widened and cast back to uint exactly as in the overload with a length argument; a
			// 260-char span becomes cchBufSize 260.
			nuint pwszValueSize = (nuint)pwszValue.Length;

			return GetString(guidKeyLocal, (Windows.Win32.Foundation.PWSTR)pwszValueLocal, (uint)pwszValueSize, null);
		}
	}

	/// <summary>
	/// Pins both out slots so the call can store a pointer to string memory it allocates, plus the
	/// char count. Nothing in this struct frees that memory, so releasing it is left to the caller.
	/// </summary>
	[global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	internal unsafe Windows.Win32.Foundation.HRESULT GetAllocatedString(in global::System.Guid guidKey, out Windows.Win32.Foundation.PWSTR ppwszValue, out uint pcchLength)
	{
		// Three pins for three outputs and inputs; all end with the block, so the PWSTR value must
		// be copied out through ppwszValue before the method returns, which the out parameter
		// does.
		fixed (uint* pcchLengthLocal = &pcchLength)
		fixed (Windows.Win32.Foundation.PWSTR* ppwszValueLocal = &ppwszValue)
		fixed (global::System.Guid* guidKeyLocal = &guidKey)
		{
			return GetAllocatedString(guidKeyLocal, ppwszValueLocal, pcchLengthLocal);
		}
	}

	/// <summary>
	/// Reports the size in bytes of the blob under guidKey, which a caller can use to size the
	/// Span&lt;byte&gt; handed to GetBlob.
	/// </summary>
	[global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	internal unsafe Windows.Win32.Foundation.HRESULT GetBlobSize(in global::System.Guid guidKey, out uint pcbBlobSize)
	{
		fixed (uint* pcbBlobSizeLocal = &pcbBlobSize)
		fixed (global::System.Guid* guidKeyLocal = &guidKey)
		{
			return GetBlobSize(guidKeyLocal, pcbBlobSizeLocal);
		}
	}

	/// <summary>
	/// cbBufSize comes from pBuf.Length, so the call can never be told that the buffer is bigger
	/// than the span. pcbBlobSize is ref, so its incoming value is passed along and the reported
	/// size is written back; a 16-byte span gives cbBufSize 16.
	/// </summary>
	internal unsafe Windows.Win32.Foundation.HRESULT GetBlob(in global::System.Guid guidKey, global::System.Span<byte> pBuf, ref uint pcbBlobSize)
	{
		fixed (uint* pcbBlobSizeLocal = &pcbBlobSize)
		fixed (byte* pBufLocal = &pBuf.GetPinnableReference())
		fixed (global::System.Guid* guidKeyLocal = &guidKey)
		{
			// The length is cast inline here, unlike GetString's nuint step; the result is the
			// same, since a span length always fits in uint.
			return GetBlob(guidKeyLocal, pBufLocal, (uint)pBuf.Length, pcbBlobSizeLocal);
		}
	}

	/// <summary>
	/// Passes null for the optional size pointer, so the number of bytes written is not returned;
	/// the caller must already know it, for example from GetBlobSize.
	/// </summary>
	internal unsafe Windows.Win32.Foundation.HRESULT GetBlob(in global::System.Guid guidKey, global::System.Span<byte> pBuf)
	{
		fixed (byte* pBufLocal = &pBuf.GetPinnableReference())
		fixed (global::System.Guid* guidKeyLocal = &guidKey)
		{
			return GetBlob(guidKeyLocal, pBufLocal, (uint)pBuf.Length, null);
		}
	}

	/// <summary>
	/// ppBuf stays a raw byte** that the caller must point at its own variable, while pcbSize is
	/// pinned from an out reference. The buffer stored through ppBuf is allocated by the call, and
	/// nothing here frees it.
	/// </summary>
	[global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	internal unsafe Windows.Win32.Foundation.HRESULT GetAllocatedBlob(in global::System.Guid guidKey, byte** ppBuf, out uint pcbSize)
	{
		fixed (uint* pcbSizeLocal = &pcbSize)
		fixed (global::System.Guid* guidKeyLocal = &guidKey)
		{
			return GetAllocatedBlob(guidKeyLocal, ppBuf, pcbSizeLocal);
		}
	}

	/// <summary>
	/// Asks for an interface pointer stored under guidKey, in the form named by riid. ppv is pinned
	/// so the result lands in the caller's variable; it is meaningful only when the HRESULT
	/// succeeds.
	/// </summary>
	[global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	internal unsafe Windows.Win32.Foundation.HRESULT GetUnknown(in global::System.Guid guidKey, in global::System.Guid riid, out void* ppv)
	{
		fixed (void** ppvLocal = &ppv)
		fixed (global::System.Guid* riidLocal = &riid)
		fixed (global::System.Guid* guidKeyLocal = &guidKey)
		{
			return GetUnknown(guidKeyLocal, riidLocal, ppvLocal);
		}
	}

	/// <summary>
	/// Value is read-only here; the pointer overload gets the address of the caller's PROPVARIANT
	/// only for the duration of the call.
	/// </summary>
	[global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	internal unsafe Windows.Win32.Foundation.HRESULT SetItem(in global::System.Guid guidKey, in Windows.Win32.System.Com.StructuredStorage.PROPVARIANT Value)
	{
		fixed (Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* ValueLocal = &Value)
		fixed (global::System.Guid* guidKeyLocal = &guidKey)
		{
			return SetItem(guidKeyLocal, ValueLocal);
		}
	}

	/// <summary>
	/// Pins only the key. There is no output, so the HRESULT is the whole result.
	/// </summary>
	[global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	internal unsafe Windows.Win32.Foundation.HRESULT DeleteItem(in global::System.Guid guidKey)
	{
		fixed (global::System.Guid* guidKeyLocal = &guidKey)
		{
			return DeleteItem(guidKeyLocal);
		}
	}

	/// <summary>
	/// The number travels by value, so only the key needs a fixed pointer.
	/// </summary>
	[global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	internal unsafe Windows.Win32.Foundation.HRESULT SetUINT32(in global::System.Guid guidKey, uint unValue)
	{
		fixed (global::System.Guid* guidKeyLocal = &guidKey)
		{
			return SetUINT32(guidKeyLocal, unValue);
		}
	}

	/// <summary>
	/// As with SetUINT32, the 64-bit value is passed by value and only the key is pinned.
	/// </summary>
	[global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	internal unsafe Windows.Win32.Foundation.HRESULT SetUINT64(in global::System.Guid guidKey, ulong unValue)
	{
		fixed (global::System.Guid* guidKeyLocal = &guidKey)
		{
			return SetUINT64(guidKeyLocal, unValue);
		}
	}

	/// <summary>
	/// The double is passed by value; pinning the key is the only preparation.
	/// </summary>
	[global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	internal unsafe Windows.Win32.Foundation.HRESULT SetDouble(in global::System.Guid guidKey, double fValue)
	{
		fixed (global::System.Guid* guidKeyLocal = &guidKey)
		{
			return SetDouble(guidKeyLocal, fValue);
		}
	}

	/// <summary>
	/// Two Guid pointers again, here with the key first and the new value second. Both come from in
	/// references, so the caller's variables are not modified.
	/// </summary>
	[global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	internal unsafe Windows.Win32.Foundation.HRESULT SetGUID(in global::System.Guid guidKey, in global::System.Guid guidValue)
	{
		fixed (global::System.Guid* guidValueLocal = &guidValue)
		fixed (global::System.Guid* guidKeyLocal = &guidKey)
		{
			return SetGUID(guidKeyLocal, guidValueLocal);
		}
	}

	/// <summary>
	/// fixed on a string yields a pointer to its first char, and .NET strings keep a terminating
	/// null after the last char, so the PCWSTR is null-terminated. A null string gives a null
	/// pointer.
	/// </summary>
	[global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	internal unsafe Windows.Win32.Foundation.HRESULT SetString(in global::System.Guid guidKey, string wszValue)
	{
		fixed (char* pwszValueLocal = wszValue)
		fixed (global::System.Guid* guidKeyLocal = &guidKey)
		{
			return SetString(guidKeyLocal, (Windows.Win32.Foundation.PCWSTR)pwszValueLocal);
		}
	}

	/// <summary>
	/// pBuf.Length becomes cbBufSize, and an empty span pins to a null pointer with size 0. Arrays
	/// and slices convert to ReadOnlySpan without a copy on this side.
	/// </summary>
	internal unsafe Windows.Win32.Foundation.HRESULT SetBlob(in global::System.Guid guidKey, global::System.ReadOnlySpan<byte> pBuf)
	{
		fixed (byte* pBufLocal = &pBuf.GetPinnableReference())
		fixed (global::System.Guid* guidKeyLocal = &guidKey)
		{
			return SetBlob(guidKeyLocal, pBufLocal, (uint)pBuf.Length);
		}
	}

	/// <summary>
	/// pUnknown is passed through unchanged; whether it is kept, and its reference count raised, is
	/// decided by the object behind the vtable, not here.
	/// </summary>
	[global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	internal unsafe Windows.Win32.Foundation.HRESULT SetUnknown(in global::System.Guid guidKey, Windows.Win32.System.Com.IUnknown* pUnknown)
	{
		fixed (global::System.Guid* guidKeyLocal = &guidKey)
		{
			return SetUnknown(guidKeyLocal, pUnknown);
		}
	}

	/// <summary>
	/// Pins pcItems for the number of stored attributes; a caller can loop GetItemByIndex over the
	/// indices below that count.
	/// </summary>
	[global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	internal unsafe Windows.Win32.Foundation.HRESULT GetCount(out uint pcItems)
	{
		fixed (uint* pcItemsLocal = &pcItems)
		{
			return GetCount(pcItemsLocal);
		}
	}

	/// <summary>
	/// Fills both the key at position unIndex and its value. The PROPVARIANT is ref, so the caller
	/// must initialize it before the call.
	/// </summary>
	[global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	internal unsafe Windows.Win32.Foundation.HRESULT GetItemByIndex(uint unIndex, out global::System.Guid pguidKey, ref Windows.Win32.System.Com.StructuredStorage.PROPVARIANT pValue)
	{
		fixed (Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* pValueLocal = &pValue)
		fixed (global::System.Guid* pguidKeyLocal = &pguidKey)
		{
			return GetItemByIndex(unIndex, pguidKeyLocal, pValueLocal);
		}
	}

	/// <summary>
	/// Passes null for the optional value pointer, so only the key at unIndex is returned, which
	/// lists keys without copying their values.
	/// </summary>
	internal unsafe Windows.Win32.Foundation.HRESULT GetItemByIndex(uint unIndex, out global::System.Guid pguidKey)
	{
		fixed (global::System.Guid* pguidKeyLocal = &pguidKey)
		{
			return GetItemByIndex(unIndex, pguidKeyLocal, null);
		}
	}

	/// <summary>
	/// Pins the requested IID and the result slot; the object pointer written to ppv should be used
	/// only after a succeeded HRESULT.
	/// </summary>
	[global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	internal unsafe Windows.Win32.Foundation.HRESULT ActivateObject(in global::System.Guid riid, out void* ppv)
	{
		fixed (void** ppvLocal = &ppv)
		fixed (global::System.Guid* riidLocal = &riid)
		{
			return ActivateObject(riidLocal, ppvLocal);
		}
	}

	/// <summary>
	/// Takes the IID from typeof(T).GUID, so T must be a struct whose GuidAttribute carries the IID
	/// of the interface it stands for, as this struct's own attribute does. For example,
	/// QueryInterface&lt;IMFActivate&gt;(out var p) passes this struct's IID and types the result
	/// as IMFActivate*.
	/// </summary>
	internal unsafe Windows.Win32.Foundation.HRESULT QueryInterface<T>(out T* ppv)
		where T : unmanaged
	{
		// riid is a local on the stack, so taking its address needs no fixed block and stays valid
		// for the whole call.
		var riid = typeof(T).GUID;
		// pv is written only by the callee, and it is read below only when the HRESULT succeeded.
		void* pv;
		var hr = QueryInterface(&riid, &pv);
		// On failure ppv becomes null instead of whatever the callee left in pv, so a caller can
		// test the pointer as well as the HRESULT.
		ppv = hr.Succeeded ? (T*)pv : null;
		return hr;
	}

	/// <summary>
	/// Entry point that native code reaches through a vtable slot with the stdcall convention;
	/// pThis is the interface pointer the call arrived on, and pValue may be null.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT GetItem(IMFActivate* pThis, global::System.Guid* guidKey, [global::System.Runtime.InteropServices.Optional] Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* pValue)
	{
		// No exception may leave an UnmanagedCallersOnly method, because one crossing into native
		// frames ends the process; hence the catch below.
		try
		{
			// UnwrapCCW maps pThis back to the managed object implementing Interface. A failed
			// HRESULT from it is returned unchanged, and the implementation is not called.
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.GetItem(guidKey, pValue);
		}
		catch (global::System.Exception e)
		{
			// The exception's HResult becomes the return value, so a managed failure reaches the
			// native caller as an error code.
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// Same unwrap, forward and catch shape as the GetItem entry point; pType is passed to the
	/// implementation untouched.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT GetItemType(IMFActivate* pThis, global::System.Guid* guidKey, MF_ATTRIBUTE_TYPE* pType)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.GetItemType(guidKey, pType);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// Forwards the key, the PROPVARIANT to compare and the BOOL result pointer as they arrived;
	/// nothing is pinned, because native memory does not move.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT CompareItem(IMFActivate* pThis, global::System.Guid* guidKey, Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* Value, Windows.Win32.Foundation.BOOL* pbResult)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.CompareItem(guidKey, Value, pbResult);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// pTheirs is marked Optional, so the implementation must cope with a null pointer here.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT Compare(IMFActivate* pThis, [global::System.Runtime.InteropServices.Optional] Windows.Win32.Media.MediaFoundation.IMFAttributes* pTheirs, Windows.Win32.Media.MediaFoundation.MF_ATTRIBUTES_MATCH_TYPE MatchType, Windows.Win32.Foundation.BOOL* pbResult)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.Compare(pTheirs, MatchType, pbResult);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// Native callers get the implementation's HRESULT back unchanged; punValue is written only if
	/// the implementation writes it.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT GetUINT32(IMFActivate* pThis, global::System.Guid* guidKey, uint* punValue)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.GetUINT32(guidKey, punValue);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// 64-bit counterpart of the GetUINT32 entry point, with the same error path.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT GetUINT64(IMFActivate* pThis, global::System.Guid* guidKey, ulong* punValue)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.GetUINT64(guidKey, punValue);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// Forwards the double pointer directly, so the implementation writes into the native caller's
	/// memory.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT GetDouble(IMFActivate* pThis, global::System.Guid* guidKey, double* pfValue)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.GetDouble(guidKey, pfValue);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// Passes both Guid pointers through in key-then-result order, matching the GetGUID_11 slot.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT GetGUID(IMFActivate* pThis, global::System.Guid* guidKey, global::System.Guid* pguidValue)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.GetGUID(guidKey, pguidValue);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// The length pointer goes straight to the implementation; a failed unwrap returns before
	/// anything is written to it.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT GetStringLength(IMFActivate* pThis, global::System.Guid* guidKey, uint* pcchLength)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.GetStringLength(guidKey, pcchLength);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// cchBufSize arrives from native code and is not checked against anything here, so the
	/// implementation must keep its writes within it; pcchLength may be null.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT GetString(IMFActivate* pThis, global::System.Guid* guidKey, Windows.Win32.Foundation.PWSTR pwszValue, uint cchBufSize, [global::System.Runtime.InteropServices.Optional] uint* pcchLength)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.GetString(guidKey, pwszValue, cchBufSize, pcchLength);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// Forwards the two output pointers; any memory the implementation allocates for ppwszValue
	/// then belongs to the native caller.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT GetAllocatedString(IMFActivate* pThis, global::System.Guid* guidKey, Windows.Win32.Foundation.PWSTR* ppwszValue, uint* pcchLength)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.GetAllocatedString(guidKey, ppwszValue, pcchLength);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// Same pattern as GetStringLength, for a byte count.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT GetBlobSize(IMFActivate* pThis, global::System.Guid* guidKey, uint* pcbBlobSize)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.GetBlobSize(guidKey, pcbBlobSize);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// cbBufSize bounds pBuf, and the optional pcbBlobSize may be null; both are passed through
	/// unchanged.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT GetBlob(IMFActivate* pThis, global::System.Guid* guidKey, byte* pBuf, uint cbBufSize, [global::System.Runtime.InteropServices.Optional] uint* pcbBlobSize)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.GetBlob(guidKey, pBuf, cbBufSize, pcbBlobSize);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// ppBuf and pcbSize are passed through so the implementation can hand back a buffer it
	/// allocates along with its size.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT GetAllocatedBlob(IMFActivate* pThis, global::System.Guid* guidKey, byte** ppBuf, uint* pcbSize)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.GetAllocatedBlob(guidKey, ppBuf, pcbSize);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// The three pointers, key, requested IID and result slot, reach the implementation in slot
	/// order.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT GetUnknown(IMFActivate* pThis, global::System.Guid* guidKey, global::System.Guid* riid, void** ppv)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.GetUnknown(guidKey, riid, ppv);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// Value is a pointer into the native caller's memory, valid only for this call.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT SetItem(IMFActivate* pThis, global::System.Guid* guidKey, Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* Value)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.SetItem(guidKey, Value);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// Only the key is forwarded; the HRESULT is the full result.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT DeleteItem(IMFActivate* pThis, global::System.Guid* guidKey)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.DeleteItem(guidKey);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// Takes no arguments beyond pThis, so the wrapper only unwraps and forwards.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT DeleteAllItems(IMFActivate* pThis)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.DeleteAllItems();
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// The 32-bit value arrives by value and is forwarded as is.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT SetUINT32(IMFActivate* pThis, global::System.Guid* guidKey, uint unValue)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.SetUINT32(guidKey, unValue);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// The 64-bit value arrives by value and is forwarded as is.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT SetUINT64(IMFActivate* pThis, global::System.Guid* guidKey, ulong unValue)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.SetUINT64(guidKey, unValue);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// Forwards the double by value alongside the key pointer.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT SetDouble(IMFActivate* pThis, global::System.Guid* guidKey, double fValue)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.SetDouble(guidKey, fValue);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// Key pointer first, new value pointer second, matching the SetGUID_25 slot.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT SetGUID(IMFActivate* pThis, global::System.Guid* guidKey, global::System.Guid* guidValue)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.SetGUID(guidKey, guidValue);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// wszValue is a native string pointer passed through untouched.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT SetString(IMFActivate* pThis, global::System.Guid* guidKey, Windows.Win32.Foundation.PCWSTR wszValue)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.SetString(guidKey, wszValue);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// pBuf and cbBufSize travel together; the implementation relies on the native caller for their
	/// agreement.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT SetBlob(IMFActivate* pThis, global::System.Guid* guidKey, byte* pBuf, uint cbBufSize)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.SetBlob(guidKey, pBuf, cbBufSize);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// Hands the native IUnknown pointer to the implementation without changing its reference count
	/// here.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT SetUnknown(IMFActivate* pThis, global::System.Guid* guidKey, Windows.Win32.System.Com.IUnknown* pUnknown)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.SetUnknown(guidKey, pUnknown);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// Argument-free entry point; only pThis is unwrapped before the call.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT LockStore(IMFActivate* pThis)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.LockStore();
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// Argument-free like LockStore, with the same unwrap and error mapping.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT UnlockStore(IMFActivate* pThis)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.UnlockStore();
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// pcItems comes from native memory and is forwarded for the implementation to fill.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT GetCount(IMFActivate* pThis, uint* pcItems)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.GetCount(pcItems);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// pValue is Optional, so a null pointer may arrive when the native caller wants only the key.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT GetItemByIndex(IMFActivate* pThis, uint unIndex, global::System.Guid* pguidKey, [global::System.Runtime.InteropServices.Optional] Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* pValue)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.GetItemByIndex(unIndex, pguidKey, pValue);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// pDest is another attribute store passed through as a raw pointer.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT CopyAllItems(IMFActivate* pThis, Windows.Win32.Media.MediaFoundation.IMFAttributes* pDest)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.CopyAllItems(pDest);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// Forwards the IID and result slot to the implementation, which decides what object to hand
	/// back.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT ActivateObject(IMFActivate* pThis, global::System.Guid* riid, void** ppv)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.ActivateObject(riid, ppv);
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// No arguments beyond pThis; the implementation's HRESULT is returned directly.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT ShutdownObject(IMFActivate* pThis)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.ShutdownObject();
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// Last entry point, same shape as ShutdownObject; like every other entry point, it converts
	/// any exception into an HRESULT.
	/// </summary>
	[global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = [typeof(global::System.Runtime.CompilerServices.CallConvStdcall)])]
	private static unsafe Windows.Win32.Foundation.HRESULT DetachObject(IMFActivate* pThis)
	{
		try
		{
			var hr = ComHelpers.UnwrapCCW<IMFActivate, IMFActivate.Interface>(pThis, out var @this);
			if (hr.Failed)
				return hr;
			else
				return @this.DetachObject();
		}
		catch (global::System.Exception e)
		{
			return (Windows.Win32.Foundation.HRESULT)e.HResult;
		}
	}

	/// <summary>
	/// Holds the same value as the Guid attribute on this struct, readable as a field without
	/// reflection; the two must be changed together.
	/// </summary>
	internal static readonly global::System.Guid IID_Guid = new(0x7FEE9E9A, 0x4A89, 0x47A6, 0x89, 0x9C, 0xB6, 0xA5, 0x3A, 0x70, 0xFB, 0x67);

	/// <summary>
	/// Contract that a managed object fulfils to act as this interface; UnwrapCCW resolves pThis to
	/// it. PreserveSig keeps each HRESULT as the return value instead of raising an exception for a
	/// failure code. The attribute-store methods are declared again ahead of the last three,
	/// because a ComImport interface's slots come only from its own declarations, in order,
	/// matching Vtbl slots 4 to 33.
	/// </summary>
	[global::System.Runtime.InteropServices.ComImport]
	[global::System.Runtime.InteropServices.Guid("7FEE9E9A-4A89-47A6-899C-B6A53A70FB67")]
	[global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[global::System.Runtime.Versioning.SupportedOSPlatform("windows6.0.6000")]
	internal interface Interface : Windows.Win32.Media.MediaFoundation.IMFAttributes.Interface
	{
		/// <summary>
		/// pValue is Optional, matching the entry point that may forward null.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT GetItem(global::System.Guid* guidKey, [global::System.Runtime.InteropServices.Optional] Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* pValue);

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT GetItemType(global::System.Guid* guidKey, Windows.Win32.Media.MediaFoundation.MF_ATTRIBUTE_TYPE* pType);

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT CompareItem(global::System.Guid* guidKey, Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* Value, Windows.Win32.Foundation.BOOL* pbResult);

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT Compare([global::System.Runtime.InteropServices.Optional] Windows.Win32.Media.MediaFoundation.IMFAttributes* pTheirs, Windows.Win32.Media.MediaFoundation.MF_ATTRIBUTES_MATCH_TYPE MatchType, Windows.Win32.Foundation.BOOL* pbResult);

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT GetUINT32(global::System.Guid* guidKey, uint* punValue);

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT GetUINT64(global::System.Guid* guidKey, ulong* punValue);

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT GetDouble(global::System.Guid* guidKey, double* pfValue);

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT GetGUID(global::System.Guid* guidKey, global::System.Guid* pguidValue);

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT GetStringLength(global::System.Guid* guidKey, uint* pcchLength);

		/// <summary>
		/// cchBufSize is the buffer size in chars; pcchLength is Optional and may be null.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT GetString(global::System.Guid* guidKey, Windows.Win32.Foundation.PWSTR pwszValue, uint cchBufSize, [global::System.Runtime.InteropServices.Optional] uint* pcchLength);

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT GetAllocatedString(global::System.Guid* guidKey, Windows.Win32.Foundation.PWSTR* ppwszValue, uint* pcchLength);

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT GetBlobSize(global::System.Guid* guidKey, uint* pcbBlobSize);

		/// <summary>
		/// cbBufSize bounds pBuf; pcbBlobSize is Optional and may be null.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT GetBlob(global::System.Guid* guidKey, byte* pBuf, uint cbBufSize, [global::System.Runtime.InteropServices.Optional] uint* pcbBlobSize);

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT GetAllocatedBlob(global::System.Guid* guidKey, byte** ppBuf, uint* pcbSize);

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT GetUnknown(global::System.Guid* guidKey, global::System.Guid* riid, void** ppv);

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT SetItem(global::System.Guid* guidKey, Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* Value);

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT DeleteItem(global::System.Guid* guidKey);

		/// <summary>
		/// Takes no pointer arguments, so unlike most members it needs no unsafe modifier.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		Windows.Win32.Foundation.HRESULT DeleteAllItems();

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT SetUINT32(global::System.Guid* guidKey, uint unValue);

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT SetUINT64(global::System.Guid* guidKey, ulong unValue);

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT SetDouble(global::System.Guid* guidKey, double fValue);

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT SetGUID(global::System.Guid* guidKey, global::System.Guid* guidValue);

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT SetString(global::System.Guid* guidKey, Windows.Win32.Foundation.PCWSTR wszValue);

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT SetBlob(global::System.Guid* guidKey, byte* pBuf, uint cbBufSize);

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT SetUnknown(global::System.Guid* guidKey, Windows.Win32.System.Com.IUnknown* pUnknown);

		/// <summary>
		/// Takes no arguments, like UnlockStore at the next slot.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		Windows.Win32.Foundation.HRESULT LockStore();

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		Windows.Win32.Foundation.HRESULT UnlockStore();

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT GetCount(uint* pcItems);

		/// <summary>
		/// pValue is Optional; null asks only for the key.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT GetItemByIndex(uint unIndex, global::System.Guid* pguidKey, [global::System.Runtime.InteropServices.Optional] Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* pValue);

		/// <summary>
		/// Last of the attribute-store members, at slot 33.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT CopyAllItems(Windows.Win32.Media.MediaFoundation.IMFAttributes* pDest);

		/// <summary>
		/// First of the three members beyond the attribute store, at slots 34 to 36 of Vtbl.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		unsafe Windows.Win32.Foundation.HRESULT ActivateObject(global::System.Guid* riid, void** ppv);

		/// <summary>
		/// Takes no arguments, at slot 35.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		Windows.Win32.Foundation.HRESULT ShutdownObject();

		/// <summary>
		/// Takes no arguments, at the final slot, 36.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		Windows.Win32.Foundation.HRESULT DetachObject();
	}

	/// <summary>
	/// Mirrors the native table field by field: each entry is an unmanaged stdcall function pointer
	/// that takes the object pointer first, and the numeric suffix is its one-based slot.
	/// Reordering, inserting or removing a field shifts every later slot and sends calls to the
	/// wrong native function.
	/// </summary>
	internal struct Vtbl
	{
		/// <summary>
		/// Slots 1 to 3 are the IUnknown members that every COM vtable starts with.
		/// </summary>
		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, global::System.Guid*, void**, Windows.Win32.Foundation.HRESULT> QueryInterface_1;

		/// <summary>
		/// AddRef and Release return the new reference count as a uint rather than an HRESULT.
		/// </summary>
		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, uint> AddRef_2;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, uint> Release_3;

		/// <summary>
		/// Slot 4 begins the attribute-store entries, which end at CopyAllItems_33.
		/// </summary>
		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, global::System.Guid*, Windows.Win32.System.Com.StructuredStorage.PROPVARIANT*, Windows.Win32.Foundation.HRESULT> GetItem_4;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, global::System.Guid*, Windows.Win32.Media.MediaFoundation.MF_ATTRIBUTE_TYPE*, Windows.Win32.Foundation.HRESULT> GetItemType_5;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, global::System.Guid*, Windows.Win32.System.Com.StructuredStorage.PROPVARIANT*, Windows.Win32.Foundation.BOOL*, Windows.Win32.Foundation.HRESULT> CompareItem_6;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, Windows.Win32.Media.MediaFoundation.IMFAttributes*, Windows.Win32.Media.MediaFoundation.MF_ATTRIBUTES_MATCH_TYPE, Windows.Win32.Foundation.BOOL*, Windows.Win32.Foundation.HRESULT> Compare_7;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, global::System.Guid*, uint*, Windows.Win32.Foundation.HRESULT> GetUINT32_8;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, global::System.Guid*, ulong*, Windows.Win32.Foundation.HRESULT> GetUINT64_9;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, global::System.Guid*, double*, Windows.Win32.Foundation.HRESULT> GetDouble_10;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, global::System.Guid*, global::System.Guid*, Windows.Win32.Foundation.HRESULT> GetGUID_11;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, global::System.Guid*, uint*, Windows.Win32.Foundation.HRESULT> GetStringLength_12;

		/// <summary>
		/// The PWSTR is passed by value with a separate uint buffer size, matching the Span
		/// overload that supplies both.
		/// </summary>
		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, global::System.Guid*, Windows.Win32.Foundation.PWSTR, uint, uint*, Windows.Win32.Foundation.HRESULT> GetString_13;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, global::System.Guid*, Windows.Win32.Foundation.PWSTR*, uint*, Windows.Win32.Foundation.HRESULT> GetAllocatedString_14;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, global::System.Guid*, uint*, Windows.Win32.Foundation.HRESULT> GetBlobSize_15;

		/// <summary>
		/// Buffer pointer, byte capacity and optional size pointer, in the order the GetBlob
		/// overloads pass them.
		/// </summary>
		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, global::System.Guid*, byte*, uint, uint*, Windows.Win32.Foundation.HRESULT> GetBlob_16;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, global::System.Guid*, byte**, uint*, Windows.Win32.Foundation.HRESULT> GetAllocatedBlob_17;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, global::System.Guid*, global::System.Guid*, void**, Windows.Win32.Foundation.HRESULT> GetUnknown_18;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, global::System.Guid*, Windows.Win32.System.Com.StructuredStorage.PROPVARIANT*, Windows.Win32.Foundation.HRESULT> SetItem_19;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, global::System.Guid*, Windows.Win32.Foundation.HRESULT> DeleteItem_20;

		/// <summary>
		/// Only the object pointer is passed; the table's zero-argument slots share this signature.
		/// </summary>
		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, Windows.Win32.Foundation.HRESULT> DeleteAllItems_21;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, global::System.Guid*, uint, Windows.Win32.Foundation.HRESULT> SetUINT32_22;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, global::System.Guid*, ulong, Windows.Win32.Foundation.HRESULT> SetUINT64_23;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, global::System.Guid*, double, Windows.Win32.Foundation.HRESULT> SetDouble_24;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, global::System.Guid*, global::System.Guid*, Windows.Win32.Foundation.HRESULT> SetGUID_25;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, global::System.Guid*, Windows.Win32.Foundation.PCWSTR, Windows.Win32.Foundation.HRESULT> SetString_26;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, global::System.Guid*, byte*, uint, Windows.Win32.Foundation.HRESULT> SetBlob_27;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, global::System.Guid*, Windows.Win32.System.Com.IUnknown*, Windows.Win32.Foundation.HRESULT> SetUnknown_28;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, Windows.Win32.Foundation.HRESULT> LockStore_29;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, Windows.Win32.Foundation.HRESULT> UnlockStore_30;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, uint*, Windows.Win32.Foundation.HRESULT> GetCount_31;

		/// <summary>
		/// Index by value, then key and optional value pointers, as the GetItemByIndex overloads
		/// pass them.
		/// </summary>
		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, uint, global::System.Guid*, Windows.Win32.System.Com.StructuredStorage.PROPVARIANT*, Windows.Win32.Foundation.HRESULT> GetItemByIndex_32;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, Windows.Win32.Media.MediaFoundation.IMFAttributes*, Windows.Win32.Foundation.HRESULT> CopyAllItems_33;

		/// <summary>
		/// Slot 34, the first entry past the attribute store.
		/// </summary>
		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, global::System.Guid*, void**, Windows.Win32.Foundation.HRESULT> ActivateObject_34;

		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, Windows.Win32.Foundation.HRESULT> ShutdownObject_35;

		/// <summary>
		/// Slot 36, the last; the table therefore holds 36 function pointers, each one pointer
		/// wide.
		/// </summary>
		internal unsafe delegate* unmanaged[Stdcall]<IMFActivate*, Windows.Win32.Foundation.HRESULT> DetachObject_36;
	}
}
