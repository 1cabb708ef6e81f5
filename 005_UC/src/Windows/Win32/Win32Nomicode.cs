/*
 * Lets managed code call native Windows functions for COM, OLE automation strings and variants,
 * handle closing and DirectShow device-property queries using ref, out, in and span arguments
 * instead of raw pointers. Most wrappers pin each managed argument with a fixed statement, forward
 * the pointers to the pointer-based native function or interface member, and return its HRESULT
 * unchanged. Overloads that drop an out count pass null for that pointer instead. Supporting types
 * keep native memory shapes: a 128-char inline text buffer compared up to its null terminator, a
 * one-element struct indexed past its end, a safe handle that frees a string with SysFreeString,
 * and an interface that fills a COM method table when one is newly inserted. Two class identifiers
 * are kept as static readonly fields.
 */
namespace Windows.Win32
{
    using global::System;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.IO;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::System.Runtime.Versioning;
    using Windows.Win32.Foundation;
    using Windows.Win32.System.Variant;
    using IStream = Windows.Win32.System.Com.IStream;

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal static partial class PInvoke
    {
        /// <summary>
        /// <para>
        /// Frees a string allocated previously by <b>SysAllocString</b>, <b>SysAllocStringByteLen</b>,
        /// <b>SysAllocStringLen</b>, <b>SysReAllocString</b>, or <b>SysReAllocStringLen</b>.
        /// </para>
        /// </summary>
        /// <param name="bstrString">
        /// <para>
        /// Type: <b>BSTR</b> The string to free, which can be <b>NULL</b>. The string was allocated previously by
        /// <b>SysAllocString</b>, <b>SysAllocStringByteLen</b>, <b>SysAllocStringLen</b>, <b>SysReAllocString</b>, or
        /// <b>SysReAllocStringLen</b>.
        /// </para>
        /// </param>
        // https://learn.microsoft.com/windows/win32/api/oleauto/nf-oleauto-sysfreestring
        [DllImport("OLEAUT32.dll", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern void SysFreeString([Optional] BSTR bstrString);
        /// <summary>
        /// <para>Initializes a <b>VARIANT</b>.</para>
        /// </summary>
        /// <param name="pvarg">
        /// <para>
        /// Type: <b>VARIANTARG FAR*</b> The address of the <b>VARIANT</b> to be initialized. Initializing an already-initialized
        /// <b>VARIANT</b> might cause memory to leak.
        /// </para>
        /// </param>
        // https://learn.microsoft.com/windows/win32/api/oleauto/nf-oleauto-variantinit
        [DllImport("OLEAUT32.dll", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static unsafe extern void VariantInit(VARIANT* pvarg);
        /// <inheritdoc cref="VariantInit(VARIANT*)"/>
        [OverloadResolutionPriority(1)]
        internal static unsafe void VariantInit(out VARIANT pvarg)
        {
            // Pins the caller's VARIANT so the native function writes straight into it; per the
            // doc above, passing one that already holds data can leak what it held.
            fixed (VARIANT* local = &pvarg)
            {
                // The qualified call takes the pointer overload, not this one again.
                PInvoke.VariantInit(local);
            }
        }
        /// <summary>
        /// <para>
        /// Releases the data within a <b>VARIANTARG</b> variant and then sets the variant type to <b>VT_EMPTY</b>. If the variant holds
        /// references, they're released. If the variant holds a pointer allocated by the caller, which is to free that pointer, it's
        /// the caller's responsibility to do so.
        /// </para>
        /// </summary>
        /// <param name="pvarg">
        /// <para>Type: <b>VARIANTARG FAR*</b></para>
        /// <para>The <b>VARIANT</b> to clear and return.</para>
        /// </param>
        /// <returns>
        /// <para>Type: <b>HRESULT</b></para>
        /// <para>
        /// If the function succeeds, it returns S_OK. Otherwise, it returns an <b>HRESULT</b> error code. The low-order word contains
        /// the error code. The high-order word contains facility codes, where the facility code for <b>VariantClear</b> is FACILITY_NULL.
        /// </para>
        /// </returns>
        // https://learn.microsoft.com/windows/win32/api/oleauto/nf-oleauto-variantclear
        [DllImport("OLEAUT32.dll", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static unsafe extern HRESULT VariantClear(VARIANT* pvarg);
        /// <inheritdoc cref="VariantClear(VARIANT*)"/>
        [OverloadResolutionPriority(1)]
        internal static unsafe HRESULT VariantClear(ref VARIANT pvarg)
        {
            // Pins the caller's VARIANT for the native clear. It is passed by ref because the
            // native side both reads the current contents to release them and writes back the
            // empty type.
            fixed (VARIANT* local = &pvarg)
            {
                // A failure HRESULT is returned as is and is not turned into an exception, so
                // callers must check it.
                return PInvoke.VariantClear(local);
            }
        }
        /// <summary>
        /// <para>Creates a single uninitialized object of the class associated with a specified CLSID.</para>
        /// </summary>
        /// <param name="rclsid">
        /// <para>Type: <b>REFCLSID</b></para>
        /// <para>The CLSID associated with the data and code that will be used to create the object.</para>
        /// </param>
        /// <param name="pUnkOuter">
        /// <para>Type: <b>IUnknown*</b></para>
        /// <para>
        /// If <b>NULL</b>, indicates that the object is not being created as part of an aggregate. If non-<b>NULL</b>, pointer to the
        /// aggregate object's <b>IUnknown</b> interface (the controlling <b>IUnknown</b>).
        /// </para>
        /// </param>
        /// <param name="dwClsContext">
        /// <para>Type: <b>DWORD</b></para>
        /// <para>
        /// Context in which the code that manages the newly created object will run. The values are taken from the enumeration
        /// <b>CLSCTX</b>.
        /// </para>
        /// </param>
        /// <param name="riid">
        /// <para>Type: <b>REFIID</b></para>
        /// <para>
        /// A reference to the identifier of the interface to be used to communicate with the object. For example, use <b>IID_IUnknown</b>.
        /// </para>
        /// </param>
        /// <param name="ppv">
        /// <para>Type: <b>LPVOID*</b></para>
        /// <para>
        /// Address of pointer variable to receive the interface pointer requested in riid. Upon successful return, *ppv contains the
        /// requested interface pointer. If an error occurs, the interface pointer is NULL.
        /// </para>
        /// </param>
        // https://learn.microsoft.com/windows/win32/api/combaseapi/nf-combaseapi-cocreateinstance
        [DllImport("OLE32.dll", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        [SupportedOSPlatform("windows5.0")]
        internal static unsafe extern HRESULT CoCreateInstance(Guid* rclsid, [Optional] Windows.Win32.System.Com.IUnknown* pUnkOuter, Windows.Win32.System.Com.CLSCTX dwClsContext, Guid* riid, void** ppv);
        /// <inheritdoc cref="CoCreateInstance(Guid*, Windows.Win32.System.Com.IUnknown*, Windows.Win32.System.Com.CLSCTX, Guid*, void**)"/>
        internal static unsafe HRESULT CoCreateInstance<T>(in Guid rclsid, Windows.Win32.System.Com.IUnknown* pUnkOuter, Windows.Win32.System.Com.CLSCTX dwClsContext, out T* ppv)
            where T : unmanaged
        {
            // The requested interface id is T's type GUID, so the id and the pointer type the
            // result is cast to stay paired. If T's GUID is not the interface's id, the call asks
            // for a different interface than the cast assumes.
            Guid riid = typeof(T).GUID;
            // Delegates to the in/out overload below, which pins both GUIDs and the output slot.
            HRESULT hr = CoCreateInstance(rclsid, pUnkOuter, dwClsContext, riid, out void* pointer);
            // The cast is unchecked. On failure it carries whatever the native call left, which
            // the parameter doc above describes as NULL.
            ppv = (T*)pointer;
            return hr;
        }
        /// <inheritdoc cref="CoCreateInstance(Guid*, Windows.Win32.System.Com.IUnknown*, Windows.Win32.System.Com.CLSCTX, Guid*, void**)"/>
        [OverloadResolutionPriority(1)]
        [SupportedOSPlatform("windows5.0")]
        internal static unsafe HRESULT CoCreateInstance(in Guid rclsid, [Optional] Windows.Win32.System.Com.IUnknown* pUnkOuter, Windows.Win32.System.Com.CLSCTX dwClsContext, in Guid riid, out void* ppv)
        {
            // Three nested fixed blocks pin the output slot and both GUIDs until the native call
            // returns. Their nesting order has no effect on the call.
            fixed (void** local_ppv = &ppv)
            {
                fixed (Guid* local_riid = &riid)
                {
                    fixed (Guid* local_rclsid = &rclsid)
                    {
                        // pUnkOuter is already a raw pointer and passes through without pinning;
                        // it may be null for a non-aggregated object.
                        return CoCreateInstance(local_rclsid, pUnkOuter, dwClsContext, local_riid, local_ppv);
                    }
                }
            }
        }
        /// <summary>
        /// <para>
        /// Closes an open object handle.
        /// </para>
        /// </summary>
        /// <param name="hObject">
        /// <para>Type: <b>HANDLE</b> A valid handle to an open object.</para>
        /// </param>
        /// <returns>
        /// <para>Type: <b>BOOL</b></para>
        /// <para>If the function succeeds, the return value is nonzero.</para>
        /// </returns>
        // https://learn.microsoft.com/windows/win32/api/handleapi/nf-handleapi-closehandle
        [DllImport("KERNEL32.dll", EntryPoint = "CloseHandle", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL CloseHandleNative(HANDLE hObject);
        // https://learn.microsoft.com/windows/win32/api/handleapi/nf-handleapi-closehandle
        [SupportedOSPlatform("windows5.0")]
        internal static BOOL CloseHandle(HANDLE hObject)
        {
            // Clearing the system error first means a close that sets no error leaves 0 rather
            // than a code from an earlier call on this thread.
            Marshal.SetLastSystemError(0);
            BOOL __result = CloseHandleNative(hObject);
            // Copies the thread's system error into the slot that Marshal.GetLastPInvokeError
            // reads. The import above does not set SetLastError itself, so without this step that
            // slot would not reflect this call.
            Marshal.SetLastPInvokeError(Marshal.GetLastSystemError());
            // A nonzero BOOL means the handle was closed; the copied error code is meaningful only
            // when it is zero.
            return __result;
        }
        /// <summary>
        /// Static readonly identifiers built once from their numeric parts. As fields, they can be
        /// passed by in to the Guid wrappers such as CreateClassEnumerator.
        /// </summary>
        internal static readonly Guid CLSID_VideoInputDeviceCategory = new Guid(0x860BB310, 0x5D01, 0x11d0, 0xBD, 0x3B, 0x00, 0xA0, 0xC9, 0x11, 0xCE, 0x86);
        internal static readonly Guid CLSID_SystemDeviceEnum = new Guid(0x62BE5D10, 0x60EB, 0x11d0, 0xBD, 0x3B, 0x00, 0xA0, 0xC9, 0x11, 0xCE, 0x86);
    }
}
namespace Windows.Win32
{
    using global::System;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    /// <summary>
    /// Generic bridge that gives a COM interface struct a method table. TComInterface is the
    /// interface struct and TVTable the layout of its function-pointer table.
    /// </summary>
    internal unsafe interface IVTable<TComInterface, TVTable>
        : IVTable
        where TComInterface : unmanaged, IVTable<TComInterface, TVTable>
        where TVTable : unmanaged
    {
        /// <summary>
        /// Implements the non-generic IVTable.VTable for every interface that uses this bridge. It
        /// returns the table typed as IUnknown's table so all callers see one common pointer type.
        /// </summary>
        static Windows.Win32.System.Com.IUnknown.Vtbl* IVTable.VTable
        {
            get
            {
                // Gets table memory plus a flag saying whether this call inserted it.
                TVTable* vtable = (TVTable*)VTableGuid.AllocateVTable(out bool inserted);
                // Only a newly inserted table is filled. A table not inserted on this call is
                // treated as already filled, so PopulateVTable does not run for it.
                if (inserted)
                {
                    TComInterface.PopulateVTable(vtable);
                }
                // The cast is valid only if TVTable begins with the IUnknown slots, so the pointer
                // can be read as IUnknown.Vtbl.
                return (Windows.Win32.System.Com.IUnknown.Vtbl*)vtable;
            }
        }
        /// <summary>
        /// Each interface struct implements this hook to write its own function pointers into the
        /// given table.
        /// </summary>
        private protected static abstract void PopulateVTable(TVTable* vtable);
    }
    /// <summary>
    /// Models an array whose elements continue in memory after the single declared element e0, as
    /// at the end of a native struct with a variable-length tail.
    /// </summary>
    internal struct VariableLengthInlineArray<T>
        where T : unmanaged
    {
        /// <summary>
        /// Only the first element belongs to the managed layout. Later elements exist only when the
        /// struct sits in memory allocated with room for them.
        /// </summary>
        internal T e0;
        /// <summary>
        /// Indexing is unchecked. Index 3 returns a reference three T-sized steps past e0, with no
        /// test against any real length, so the caller must know how many elements the memory
        /// holds.
        /// </summary>
        internal ref T this[int index]
        {
            // UnscopedRef allows returning a reference into this struct's own storage. That
            // reference must not outlive the struct's memory.
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            [UnscopedRef]
            get => ref Unsafe.Add(ref e0, index);
        }
        /// <summary>
        /// Builds a span of the given length from e0 without any check. The length must not exceed
        /// the elements that the backing memory actually has.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [UnscopedRef]
        internal Span<T> AsSpan(int length) => MemoryMarshal.CreateSpan(ref e0, length);
    }
}
namespace Windows.Win32
{
    using global::System;
    using global::System.Runtime.InteropServices;
    using Windows.Win32.Foundation;
    /// <summary>
    /// Owns a BSTR pointer and frees it with SysFreeString when the handle is released.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal class SysFreeStringSafeHandle : SafeHandle
    {
        /// <summary>
        /// Zero is the value the base class records as invalid; it matches a null BSTR.
        /// </summary>
        private static readonly nint INVALID_HANDLE_VALUE = new nint(value: 0);
        /// <summary>
        /// Parameterless form that owns whatever handle is later stored in it.
        /// </summary>
        internal SysFreeStringSafeHandle() : base(INVALID_HANDLE_VALUE, true)
        {
        }
        /// <summary>
        /// Wraps an existing BSTR. With ownsHandle false, this object never frees the string.
        /// </summary>
        internal SysFreeStringSafeHandle(nint preexistingHandle, bool ownsHandle = true) : base(INVALID_HANDLE_VALUE, ownsHandle)
        {
            // Stores the pointer after the base constructor recorded zero as the invalid value.
            SetHandle(preexistingHandle);
        }
        /// <summary>
        /// Always reports the handle as valid, so ReleaseHandle runs for any owned handle, zero
        /// included. The SysFreeString doc above allows a null string.
        /// </summary>
        public override bool IsInvalid
        {
            get { return false; }
        }
        protected override bool ReleaseHandle()
        {
            // The raw handle is reinterpreted as a BSTR for the native free.
            PInvoke.SysFreeString((BSTR)handle);
            // Reports success unconditionally because SysFreeString returns nothing to check.
            return true;
        }
    }
}
namespace Windows.Win32
{
    using global::System;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    /// <summary>
    /// Inline buffer of 128 wide chars, matching a native struct field that embeds a fixed-size
    /// wide-character array.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal unsafe struct __char_128
    {
        private const int SpanLength = 128;
        /// <summary>
        /// Fixed buffer stored inside the struct itself: 128 chars, or 256 bytes, with no separate
        /// allocation.
        /// </summary>
        internal fixed char Value[SpanLength];
        /// <summary>
        /// Always 128, wherever the text's null terminator falls.
        /// </summary>
        internal readonly int Length => SpanLength;
        /// <summary>
        /// The span points into this struct's own storage. It is valid only while that storage is
        /// alive and does not move.
        /// </summary>
        [UnscopedRef]
        internal Span<char> AsSpan() => MemoryMarshal.CreateSpan(ref Value[0], SpanLength);
        /// <summary>
        /// Unsafe.AsRef turns the readonly reference into a plain one only so MemoryMarshal can
        /// build the read-only span over the same memory.
        /// </summary>
        [UnscopedRef]
        internal readonly ReadOnlySpan<char> AsReadOnlySpan() => MemoryMarshal.CreateReadOnlySpan(ref Unsafe.AsRef(in Value[0]), SpanLength);
        /// <summary>
        /// Compares either all 128 chars or only the text before the buffer's first null, depending
        /// on the length of value.
        /// </summary>
        internal readonly bool Equals(ReadOnlySpan<char> value)
        {
            // We allow exact matches or if it's the right size after slicing at the null terminator
            if (value.Length != SpanLength)
            {
                // Example: the buffer holds "cam" followed by nulls and value is "cam". The
                // lengths 3 and 128 differ, so the buffer is cut at its first null to "cam" and
                // they match. A value with its own embedded null keeps it, so it cannot equal a
                // buffer cut before that null.
                return this.AsReadOnlySpan().SliceAtNull().SequenceEqual(value);
            }
            // Lengths are equal, so every char counts, including nulls and anything after them.
            return this.AsReadOnlySpan().SequenceEqual(value);
        }
        /// <summary>
        /// A null string gives an empty span through AsSpan, which matches a buffer whose first
        /// char is null.
        /// </summary>
        internal readonly bool Equals(string value) => Equals(value.AsSpan());
        /// <summary>
        /// Returns a string representation of the inline array.
        /// </summary>
        /// <param name="length">Specify the maximum length of the string.</param>
        internal readonly string ToString(int length)
        {
            // The slice keeps any nulls inside the requested range.
            var slice = AsReadOnlySpan();
            // The length is not capped: a value above 128 or below 0 makes Slice throw
            // ArgumentOutOfRangeException.
            return slice.Slice(start: 0, length).ToString();
        }
        /// <summary>
        /// Strings convert through the span operator below.
        /// </summary>
        public static implicit operator __char_128(string value)
        {
            // A null string becomes an empty span, so the result is an all-zero buffer.
            ReadOnlySpan<char> slice = value.AsSpan();
            return slice;
        }
        /// <summary>
        /// Builds a buffer from text by copying the chars and then zeroing the rest. The result is
        /// null-terminated whenever the text is shorter than 128.
        /// </summary>
        public static implicit operator __char_128(ReadOnlySpan<char> value)
        {
            // Skips zeroing because the copy and the clear together write all 128 chars.
            Unsafe.SkipInit(out __char_128 inlineArray);
            // Text longer than 128 chars makes CopyTo throw ArgumentException. Exactly 128 chars
            // fill the buffer and leave no terminator.
            value.CopyTo(inlineArray.AsSpan());
            int written = value.Length;
            Span<char> remainder = inlineArray.AsSpan();
            // Example: "abc" writes 3 chars, then clears 125 chars from index 3, so indexes 3
            // through 127 hold nulls. For 128 chars the cleared slice is empty.
            remainder.Slice(start: written, length: SpanLength - written).Clear();
            // Returned by value, so the caller gets its own copy of the 256 bytes.
            return inlineArray;
        }
        public override readonly string ToString()
        {
            // The text stops at the first null; with no null, all 128 chars are returned.
            return this.AsReadOnlySpan().SliceAtNull().ToString();
        }
    }
    /// <summary>
    /// Span helpers used by the inline buffer type above.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal static class InlineArrayIndexerExtensions
    {
        /// <summary>
        /// Cuts a span at its first null char. For example, a, b, null, c yields a, b, and a span
        /// that starts with null yields an empty span.
        /// </summary>
        internal static ReadOnlySpan<char> SliceAtNull(this ReadOnlySpan<char> value)
        {
            int length = value.IndexOf('\0');
            // With no null (IndexOf returns -1), the span is returned whole.
            return length >= 0 ? value.Slice(0, length) : value;
        }
    }
}
namespace Windows.Win32
{
    using global::System;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Text;
    using Windows.Win32.Foundation;
    using Windows.Win32.Media.DirectShow;
    /// <summary>
    /// Lets IAMCameraControl callers receive results in out ints instead of passing int pointers.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal static unsafe class Media_DirectShow_IAMCameraControl_Extensions
    {
        internal static HRESULT GetRange(this IAMCameraControl.Interface This, int Property, out int pMin, out int pMax, out int pSteppingDelta, out int pDefault, out int pCapsFlags)
        {
            // Each out int is pinned in turn so the native method can write through a stable
            // address. The nesting order does not change which value lands where.
            fixed (int* pCapsFlags_local = &pCapsFlags)
            {
                fixed (int* pDefault_local = &pDefault)
                {
                    fixed (int* pSteppingDelta_local = &pSteppingDelta)
                    {
                        fixed (int* pMax_local = &pMax)
                        {
                            fixed (int* pMin_local = &pMin)
                            {
                                // Pointers go in the interface's order, which is min, max, step,
                                // default, flags, not the pinning order. The HRESULT passes back
                                // unchanged.
                                return This.GetRange(Property, pMin_local, pMax_local, pSteppingDelta_local, pDefault_local, pCapsFlags_local);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reads one property's current value and its flags into two out ints.
        /// </summary>
        internal static HRESULT Get(this IAMCameraControl.Interface This, int Property, out int lValue, out int Flags)
        {
            fixed (int* Flags_local = &Flags)
            {
                fixed (int* lValue_local = &lValue)
                {
                    // lValue comes before Flags in the native call, the reverse of the pinning
                    // order.
                    return This.Get(Property, lValue_local, Flags_local);
                }
            }
        }
    }
    /// <summary>
    /// The same out-parameter wrappers for IAMVideoProcAmp, with the same argument order as the
    /// camera-control ones above.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal static unsafe class Media_DirectShow_IAMVideoProcAmp_Extensions
    {
        /// <summary>
        /// Range, step, default and capability flags for one property, through five pinned out
        /// ints.
        /// </summary>
        internal static HRESULT GetRange(this IAMVideoProcAmp.Interface This, int Property, out int pMin, out int pMax, out int pSteppingDelta, out int pDefault, out int pCapsFlags)
        {
            fixed (int* pCapsFlags_local = &pCapsFlags)
            {
                fixed (int* pDefault_local = &pDefault)
                {
                    fixed (int* pSteppingDelta_local = &pSteppingDelta)
                    {
                        fixed (int* pMax_local = &pMax)
                        {
                            fixed (int* pMin_local = &pMin)
                            {
                                return This.GetRange(Property, pMin_local, pMax_local, pSteppingDelta_local, pDefault_local, pCapsFlags_local);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Current value and flags for one property, through two pinned out ints.
        /// </summary>
        internal static HRESULT Get(this IAMVideoProcAmp.Interface This, int Property, out int lValue, out int Flags)
        {
            fixed (int* Flags_local = &Flags)
            {
                fixed (int* lValue_local = &lValue)
                {
                    return This.Get(Property, lValue_local, Flags_local);
                }
            }
        }
    }
}
namespace Windows.Win32
{
    using global::System;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.IO;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using Windows.Win32.Foundation;
    using Windows.Win32.System.Com;
    using IRunningObjectTable = Windows.Win32.System.Com.IRunningObjectTable;
    using IStream = Windows.Win32.System.Com.IStream;
    /// <summary>
    /// Span-based wrappers for ISequentialStream. The span supplies both the buffer pointer and the
    /// byte count.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal static unsafe class System_Com_ISequentialStream_Extensions
    {
        // https://learn.microsoft.com/windows/win32/api/objidl/nf-objidl-isequentialstream-read
        [OverloadResolutionPriority(1)]
        internal static HRESULT Read(this ISequentialStream.Interface This, Span<byte> pv, out uint pcbRead)
        {
            // Pins the count first and then the buffer. Either order works, since both only need
            // to stay fixed until Read returns.
            fixed (uint* pcbRead_local = &pcbRead)
            {
                // An empty span pins to a null pointer, and its length of 0 is sent as the count.
                fixed (byte* pv_local = &pv.GetPinnableReference())
                {
                    // The span's length is the number of bytes asked for. pcbRead reports how many
                    // were actually read, which can be fewer.
                    return This.Read(pv_local, (uint)pv.Length, pcbRead_local);
                }
            }
        }
        // https://learn.microsoft.com/windows/win32/api/objidl/nf-objidl-isequentialstream-read
        internal static HRESULT Read(this ISequentialStream.Interface This, Span<byte> pv)
        {
            // This overload does not return a count.
            fixed (byte* pv_local = &pv.GetPinnableReference())
            {
                // The count pointer is null, so the caller cannot tell how many bytes arrived.
                return This.Read(pv_local, (uint)pv.Length, null);
            }
        }
        // https://learn.microsoft.com/windows/win32/api/objidl/nf-objidl-isequentialstream-write
        [OverloadResolutionPriority(1)]
        internal static HRESULT Write(this ISequentialStream.Interface This, ReadOnlySpan<byte> pv, out uint pcbWritten)
        {
            // pcbWritten receives the number of bytes the stream took from the span.
            fixed (uint* pcbWritten_local = &pcbWritten)
            {
                fixed (byte* pv_local = &pv.GetPinnableReference())
                {
                    // The full span length is offered to the stream.
                    return This.Write(pv_local, (uint)pv.Length, pcbWritten_local);
                }
            }
        }
        // https://learn.microsoft.com/windows/win32/api/objidl/nf-objidl-isequentialstream-write
        internal static HRESULT Write(this ISequentialStream.Interface This, ReadOnlySpan<byte> pv)
        {
            // An empty span pins to null with a count of 0.
            fixed (byte* pv_local = &pv.GetPinnableReference())
            {
                // The count pointer is null, so the bytes written are not reported.
                return This.Write(pv_local, (uint)pv.Length, null);
            }
        }
    }
    /// <summary>
    /// IStream wrappers: the same span-based Read and Write as ISequentialStream, plus Seek, CopyTo
    /// and Stat with out results.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal static unsafe class System_Com_IStream_Extensions
    {
        // https://learn.microsoft.com/windows/win32/api/objidl/nf-objidl-isequentialstream-read
        [OverloadResolutionPriority(1)]
        internal static HRESULT Read(this IStream.Interface This, Span<byte> pv, out uint pcbRead)
        {
            // Pins the read count and the buffer for the native read.
            fixed (uint* pcbRead_local = &pcbRead)
            {
                fixed (byte* pv_local = &pv.GetPinnableReference())
                {
                    // The span's length is the request; pcbRead receives the number of bytes
                    // actually read.
                    return This.Read(pv_local, (uint)pv.Length, pcbRead_local);
                }
            }
        }
        // https://learn.microsoft.com/windows/win32/api/objidl/nf-objidl-isequentialstream-read
        internal static HRESULT Read(this IStream.Interface This, Span<byte> pv)
        {
            fixed (byte* pv_local = &pv.GetPinnableReference())
            {
                // The count pointer is null, so the number of bytes read is not returned.
                return This.Read(pv_local, (uint)pv.Length, null);
            }
        }
        // https://learn.microsoft.com/windows/win32/api/objidl/nf-objidl-isequentialstream-write
        [OverloadResolutionPriority(1)]
        internal static HRESULT Write(this IStream.Interface This, ReadOnlySpan<byte> pv, out uint pcbWritten)
        {
            fixed (uint* pcbWritten_local = &pcbWritten)
            {
                fixed (byte* pv_local = &pv.GetPinnableReference())
                {
                    // pcbWritten receives the number of bytes the stream took.
                    return This.Write(pv_local, (uint)pv.Length, pcbWritten_local);
                }
            }
        }
        // https://learn.microsoft.com/windows/win32/api/objidl/nf-objidl-isequentialstream-write
        internal static HRESULT Write(this IStream.Interface This, ReadOnlySpan<byte> pv)
        {
            fixed (byte* pv_local = &pv.GetPinnableReference())
            {
                // The count pointer is null, so the number written is not returned.
                return This.Write(pv_local, (uint)pv.Length, null);
            }
        }
        // https://learn.microsoft.com/windows/win32/api/objidl/nf-objidl-istream-seek
        internal static HRESULT Seek(this IStream.Interface This, long dlibMove, SeekOrigin dwOrigin, out ulong plibNewPosition)
        {
            // Pins the position slot so Seek can write the new position into it.
            fixed (ulong* plibNewPosition_local = &plibNewPosition)
            {
                // dlibMove is signed, so a negative value moves back from the chosen origin.
                return This.Seek(dlibMove, dwOrigin, plibNewPosition_local);
            }
        }
        // https://learn.microsoft.com/windows/win32/api/objidl/nf-objidl-istream-seek
        [OverloadResolutionPriority(1)]
        internal static HRESULT Seek(this IStream.Interface This, long dlibMove, SeekOrigin dwOrigin)
        {
            // The position pointer is null, so the seek happens but the new position is not
            // returned.
            return This.Seek(dlibMove, dwOrigin, null);
        }
        // https://learn.microsoft.com/windows/win32/api/objidl/nf-objidl-istream-copyto
        internal static HRESULT CopyTo(this IStream.Interface This, IStream* pstm, ulong cb, out ulong pcbRead, out ulong pcbWritten)
        {
            // Both counters are pinned and filled by the native copy of up to cb bytes into pstm.
            fixed (ulong* pcbWritten_local = &pcbWritten)
            {
                fixed (ulong* pcbRead_local = &pcbRead)
                {
                    return This.CopyTo(pstm, cb, pcbRead_local, pcbWritten_local);
                }
            }
        }
        // https://learn.microsoft.com/windows/win32/api/objidl/nf-objidl-istream-copyto
        internal static HRESULT CopyTo(this IStream.Interface This, IStream* pstm, ulong cb)
        {
            // Both count pointers are null, so neither count is returned.
            return This.CopyTo(pstm, cb, null, null);
        }
        // https://learn.microsoft.com/windows/win32/api/objidl/nf-objidl-istream-stat
        internal static HRESULT Stat(this IStream.Interface This, out STATSTG pstatstg, uint grfStatFlag)
        {
            // Pins the caller's STATSTG so Stat fills it in place; grfStatFlag passes through
            // unchanged.
            fixed (STATSTG* pstatstg_local = &pstatstg)
            {
                return This.Stat(pstatstg_local, grfStatFlag);
            }
        }
    }
}
namespace Windows.Win32
{
    using global::System;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using Windows.Win32.Foundation;
    using Windows.Win32.Media.DirectShow;
    using Windows.Win32.System.Com;
    using IMoniker = Windows.Win32.System.Com.IMoniker;
    using IRunningObjectTable = Windows.Win32.System.Com.IRunningObjectTable;
    /// <summary>
    /// Running-object-table wrappers that use in and out values in place of pointers.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal static unsafe class System_Com_IRunningObjectTable_Extensions
    {
        // https://learn.microsoft.com/windows/win32/api/objidl/nf-objidl-irunningobjecttable-register
        internal static HRESULT Register(this IRunningObjectTable.Interface This, ROT_FLAGS grfFlags, IUnknown* punkObject, IMoniker* pmkObjectName, out uint pdwRegister)
        {
            // pdwRegister receives the registration value that NoteChangeTime takes as dwRegister.
            fixed (uint* pdwRegister_local = &pdwRegister)
            {
                return This.Register(grfFlags, punkObject, pmkObjectName, pdwRegister_local);
            }
        }
        // https://learn.microsoft.com/windows/win32/api/objidl/nf-objidl-irunningobjecttable-notechangetime
        internal static HRESULT NoteChangeTime(this IRunningObjectTable.Interface This, uint dwRegister, in global::System.Runtime.InteropServices.ComTypes.FILETIME pfiletime)
        {
            // The in reference is pinned so the native call reads the FILETIME value without it
            // being moved.
            fixed (global::System.Runtime.InteropServices.ComTypes.FILETIME* pfiletime_local = &pfiletime)
            {
                return This.NoteChangeTime(dwRegister, pfiletime_local);
            }
        }
        // https://learn.microsoft.com/windows/win32/api/objidl/nf-objidl-irunningobjecttable-gettimeoflastchange
        internal static HRESULT GetTimeOfLastChange(this IRunningObjectTable.Interface This, IMoniker* pmkObjectName, out global::System.Runtime.InteropServices.ComTypes.FILETIME pfiletime)
        {
            // Pins the out FILETIME so the time of last change is written into it.
            fixed (global::System.Runtime.InteropServices.ComTypes.FILETIME* pfiletime_local = &pfiletime)
            {
                return This.GetTimeOfLastChange(pmkObjectName, pfiletime_local);
            }
        }
    }
    /// <summary>
    /// Fetches strings from an enumerator into a span supplied by the caller.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal static unsafe class System_Com_IEnumString_Extensions
    {
        // https://learn.microsoft.com/windows/win32/api/objidl/nf-objidl-ienumstring-next
        [OverloadResolutionPriority(1)]
        internal static HRESULT Next(this IEnumString.Interface This, Span<PWSTR> rgelt, out uint pceltFetched)
        {
            // Pins the fetched count and the span's first element.
            fixed (uint* pceltFetched_local = &pceltFetched)
            {
                fixed (PWSTR* rgelt_local = &rgelt.GetPinnableReference())
                {
                    // The span's length is the number of strings requested; pceltFetched tells how
                    // many entries were filled.
                    return This.Next((uint)rgelt.Length, rgelt_local, pceltFetched_local);
                }
            }
        }
        // https://learn.microsoft.com/windows/win32/api/objidl/nf-objidl-ienumstring-next
        internal static HRESULT Next(this IEnumString.Interface This, Span<PWSTR> rgelt)
        {
            // An empty span pins to null and requests 0 strings.
            fixed (PWSTR* rgelt_local = &rgelt.GetPinnableReference())
            {
                // The fetched-count pointer is null, so the number of strings returned is not
                // reported.
                return This.Next((uint)rgelt.Length, rgelt_local, null);
            }
        }
    }
    /// <summary>
    /// Bind-context option wrappers that pass BIND_OPTS by reference.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal static unsafe class System_Com_IBindCtx_Extensions
    {
        // https://learn.microsoft.com/windows/win32/api/objidl/nf-objidl-ibindctx-setbindoptions
        internal static HRESULT SetBindOptions(this IBindCtx.Interface This, in BIND_OPTS pbindopts)
        {
            // The struct is passed by in because SetBindOptions only reads it.
            fixed (BIND_OPTS* pbindopts_local = &pbindopts)
            {
                return This.SetBindOptions(pbindopts_local);
            }
        }
        // https://learn.microsoft.com/windows/win32/api/objidl/nf-objidl-ibindctx-getbindoptions
        internal static HRESULT GetBindOptions(this IBindCtx.Interface This, ref BIND_OPTS pbindopts)
        {
            // The struct is passed by ref because the same BIND_OPTS is both sent to the native
            // call and filled by it.
            fixed (BIND_OPTS* pbindopts_local = &pbindopts)
            {
                return This.GetBindOptions(pbindopts_local);
            }
        }
    }
    /// <summary>
    /// Writes the object's class id into the out Guid.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal static unsafe class System_Com_IPersist_Extensions
    {
        // https://learn.microsoft.com/windows/win32/api/objidlbase/nf-objidlbase-ipersist-getclassid
        internal static HRESULT GetClassID(this IPersist.Interface This, out Guid pClassID)
        {
            // Pins the Guid so the native call writes its 16 bytes in place.
            fixed (Guid* pClassID_local = &pClassID)
            {
                return This.GetClassID(pClassID_local);
            }
        }
    }
    /// <summary>
    /// IPersistStream wrappers for the class id and the size report.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal static unsafe class System_Com_IPersistStream_Extensions
    {
        // https://learn.microsoft.com/windows/win32/api/objidlbase/nf-objidlbase-ipersist-getclassid
        internal static HRESULT GetClassID(this IPersistStream.Interface This, out Guid pClassID)
        {
            // Class id is written into the pinned out Guid.
            fixed (Guid* pClassID_local = &pClassID)
            {
                return This.GetClassID(pClassID_local);
            }
        }
        // https://learn.microsoft.com/windows/win32/api/objidlbase/nf-objidlbase-ipersiststream-getsizemax
        internal static HRESULT GetSizeMax(this IPersistStream.Interface This, out ulong pcbSize)
        {
            // The size the native method reports is written into the pinned out ulong.
            fixed (ulong* pcbSize_local = &pcbSize)
            {
                return This.GetSizeMax(pcbSize_local);
            }
        }
    }
    /// <summary>
    /// IMoniker wrappers. GetClassID and GetSizeMax repeat the inherited members so they can be
    /// called on a moniker directly.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal static unsafe class System_Com_IMoniker_Extensions
    {
        // https://learn.microsoft.com/windows/win32/api/objidlbase/nf-objidlbase-ipersist-getclassid
        internal static HRESULT GetClassID(this IMoniker.Interface This, out Guid pClassID)
        {
            // Class id is written into the pinned out Guid.
            fixed (Guid* pClassID_local = &pClassID)
            {
                return This.GetClassID(pClassID_local);
            }
        }
        // https://learn.microsoft.com/windows/win32/api/objidlbase/nf-objidlbase-ipersiststream-getsizemax
        internal static HRESULT GetSizeMax(this IMoniker.Interface This, out ulong pcbSize)
        {
            fixed (ulong* pcbSize_local = &pcbSize)
            {
                // Size report is written into the pinned out ulong.
                return This.GetSizeMax(pcbSize_local);
            }
        }
        // https://learn.microsoft.com/windows/win32/api/objidlbase/nf-objidlbase-imoniker-bindtoobject
        internal static HRESULT BindToObject(this IMoniker.Interface This, IBindCtx* pbc, [Optional] IMoniker* pmkToLeft, in Guid riidResult, out void* ppvResult)
        {
            // Pins the result slot and the requested interface id. ppvResult receives an untyped
            // pointer that the caller must treat as the interface named by riidResult.
            fixed (void** ppvResult_local = &ppvResult)
            {
                fixed (Guid* riidResult_local = &riidResult)
                {
                    // pbc and pmkToLeft are already pointers and pass through unchanged; pmkToLeft
                    // may be null, as its Optional mark says.
                    return This.BindToObject(pbc, pmkToLeft, riidResult_local, ppvResult_local);
                }
            }
        }
        // https://learn.microsoft.com/windows/win32/api/objidlbase/nf-objidlbase-imoniker-bindtostorage
        internal static HRESULT BindToStorage(this IMoniker.Interface This, IBindCtx* pbc, [Optional] IMoniker* pmkToLeft, in Guid riid, out void* ppvObj)
        {
            // Same pinning as BindToObject, here for storage rather than an object.
            fixed (void** ppvObj_local = &ppvObj)
            {
                fixed (Guid* riid_local = &riid)
                {
                    // ppvObj receives an untyped pointer matching riid.
                    return This.BindToStorage(pbc, pmkToLeft, riid_local, ppvObj_local);
                }
            }
        }
        // https://learn.microsoft.com/windows/win32/api/objidlbase/nf-objidlbase-imoniker-hash
        internal static HRESULT Hash(this IMoniker.Interface This, out uint pdwHash)
        {
            // Writes the moniker's hash value into the out uint.
            fixed (uint* pdwHash_local = &pdwHash)
            {
                return This.Hash(pdwHash_local);
            }
        }
        // https://learn.microsoft.com/windows/win32/api/objidlbase/nf-objidlbase-imoniker-gettimeoflastchange
        internal static HRESULT GetTimeOfLastChange(this IMoniker.Interface This, IBindCtx* pbc, IMoniker* pmkToLeft, out global::System.Runtime.InteropServices.ComTypes.FILETIME pFileTime)
        {
            // Pins the out FILETIME for the last change time; pbc and pmkToLeft pass through as
            // given.
            fixed (global::System.Runtime.InteropServices.ComTypes.FILETIME* pFileTime_local = &pFileTime)
            {
                return This.GetTimeOfLastChange(pbc, pmkToLeft, pFileTime_local);
            }
        }
        // https://learn.microsoft.com/windows/win32/api/objidlbase/nf-objidlbase-imoniker-getdisplayname
        internal static HRESULT GetDisplayName(this IMoniker.Interface This, IBindCtx* pbc, IMoniker* pmkToLeft, out PWSTR ppszDisplayName)
        {
            // The out PWSTR receives a pointer to text produced by the native side. This wrapper
            // neither copies nor frees that text.
            fixed (PWSTR* ppszDisplayName_local = &ppszDisplayName)
            {
                return This.GetDisplayName(pbc, pmkToLeft, ppszDisplayName_local);
            }
        }
        // https://learn.microsoft.com/windows/win32/api/objidlbase/nf-objidlbase-imoniker-parsedisplayname
        internal static HRESULT ParseDisplayName(this IMoniker.Interface This, IBindCtx* pbc, IMoniker* pmkToLeft, PWSTR pszDisplayName, out uint pchEaten, IMoniker** ppmkOut)
        {
            // Only the eaten count is pinned; ppmkOut is already a pointer to the caller's output
            // slot.
            fixed (uint* pchEaten_local = &pchEaten)
            {
                return This.ParseDisplayName(pbc, pmkToLeft, pszDisplayName, pchEaten_local, ppmkOut);
            }
        }
        // https://learn.microsoft.com/windows/win32/api/objidlbase/nf-objidlbase-imoniker-issystemmoniker
        internal static HRESULT IsSystemMoniker(this IMoniker.Interface This, out uint pdwMksys)
        {
            // pdwMksys receives the value that tells which system moniker kind this is.
            fixed (uint* pdwMksys_local = &pdwMksys)
            {
                return This.IsSystemMoniker(pdwMksys_local);
            }
        }
    }
    /// <summary>
    /// IEnumMoniker wrappers with and without a fetched count.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal static unsafe class System_Com_IEnumMoniker_Extensions
    {
        // https://learn.microsoft.com/windows/win32/api/objidlbase/nf-objidlbase-ienummoniker-next
        internal static HRESULT Next(this IEnumMoniker.Interface This, uint celt, IMoniker** rgelt, out uint pceltFetched)
        {
            // pceltFetched reports how many monikers were written into rgelt, which must have room
            // for celt entries.
            fixed (uint* pceltFetched_local = &pceltFetched)
            {
                return This.Next(celt, rgelt, pceltFetched_local);
            }
        }
        // https://learn.microsoft.com/windows/win32/api/objidlbase/nf-objidlbase-ienummoniker-next
        [OverloadResolutionPriority(1)]
        internal static HRESULT Next(this IEnumMoniker.Interface This, uint celt, IMoniker** rgelt)
        {
            // The count pointer is null, so the number of monikers returned is not reported.
            return This.Next(celt, rgelt, null);
        }
    }
    /// <summary>
    /// Wrapper that lets the device-class id be passed by in.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal static unsafe class Media_DirectShow_ICreateDevEnum_Extensions
    {
        internal static HRESULT CreateClassEnumerator(this ICreateDevEnum.Interface This, in Guid clsidDeviceClass, IEnumMoniker** ppEnumMoniker, uint dwFlags)
        {
            // Pins the class id. The native call writes a moniker enumerator for that class to
            // ppEnumMoniker, and dwFlags passes unchanged.
            fixed (Guid* clsidDeviceClass_local = &clsidDeviceClass)
            {
                return This.CreateClassEnumerator(clsidDeviceClass_local, ppEnumMoniker, dwFlags);
            }
        }
    }
    /// <summary>
    /// ITypeComp wrapper that returns the bind kind and result through out values.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal static unsafe class System_Com_ITypeComp_Extensions
    {
        // https://learn.microsoft.com/windows/win32/api/oaidl/nf-oaidl-itypecomp-bind
        internal static HRESULT Bind(this ITypeComp.Interface This, PWSTR szName, uint lHashVal, ushort wFlags, ITypeInfo** ppTInfo, out DESCKIND pDescKind, out BINDPTR pBindPtr)
        {
            // Pins both outputs so the native bind can write them.
            fixed (BINDPTR* pBindPtr_local = &pBindPtr)
            {
                fixed (DESCKIND* pDescKind_local = &pDescKind)
                {
                    // pDescKind tells which member of the pBindPtr union the bind filled, so
                    // pBindPtr must be read according to it.
                    return This.Bind(szName, lHashVal, wFlags, ppTInfo, pDescKind_local, pBindPtr_local);
                }
            }
        }
    }
}
