// Hand-written in the style of the CsWin32 output (the generator is not served here): the COM
// types the Byod interop names.
using global::System;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;
using Windows.Win32.Foundation;
using Windows.Win32.System.Variant;

namespace Windows.Win32.System.Com
{
    [Guid("00000000-0000-0000-C000-000000000046")]
    internal unsafe partial struct IUnknown
    {
        private void** lpVtbl;

        internal static readonly Guid IID_Guid = new Guid(0x00000000, 0x0000, 0x0000, 0xC0, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x46);

        internal HRESULT QueryInterface(Guid* riid, void** ppvObject) => ((delegate* unmanaged[Stdcall]<IUnknown*, Guid*, void**, HRESULT>)lpVtbl[0])((IUnknown*)Unsafe.AsPointer(ref this), riid, ppvObject);

        internal uint AddRef() => ((delegate* unmanaged[Stdcall]<IUnknown*, uint>)lpVtbl[1])((IUnknown*)Unsafe.AsPointer(ref this));

        internal uint Release() => ((delegate* unmanaged[Stdcall]<IUnknown*, uint>)lpVtbl[2])((IUnknown*)Unsafe.AsPointer(ref this));

        internal struct Vtbl
        {
            internal delegate* unmanaged[Stdcall]<IUnknown*, Guid*, void**, HRESULT> QueryInterface_1;
            internal delegate* unmanaged[Stdcall]<IUnknown*, uint> AddRef_2;
            internal delegate* unmanaged[Stdcall]<IUnknown*, uint> Release_3;
        }
    }

    [Guid("00020401-0000-0000-C000-000000000046")]
    internal unsafe partial struct ITypeInfo
    {
        private void** lpVtbl;
    }

    internal unsafe partial struct DISPPARAMS
    {
        internal VARIANT* rgvarg;
        internal int* rgdispidNamedArgs;
        internal uint cArgs;
        internal uint cNamedArgs;
    }

    internal unsafe partial struct EXCEPINFO
    {
        internal ushort wCode;
        internal ushort wReserved;
        internal BSTR bstrSource;
        internal BSTR bstrDescription;
        internal BSTR bstrHelpFile;
        internal uint dwHelpContext;
        internal void* pvReserved;
        internal delegate* unmanaged[Stdcall]<EXCEPINFO*, HRESULT> pfnDeferredFillIn;
        internal int scode;
    }

    [Flags]
    internal enum DISPATCH_FLAGS : ushort
    {
        DISPATCH_METHOD = 0x0001,
        DISPATCH_PROPERTYGET = 0x0002,
        DISPATCH_PROPERTYPUT = 0x0004,
        DISPATCH_PROPERTYPUTREF = 0x0008,
    }

    internal partial struct SAFEARRAYBOUND
    {
        internal uint cElements;
        internal int lLbound;
    }

    [Flags]
    internal enum ADVANCED_FEATURE_FLAGS : ushort
    {
        FADF_AUTO = 0x0001,
        FADF_STATIC = 0x0002,
        FADF_EMBEDDED = 0x0004,
        FADF_FIXEDSIZE = 0x0010,
        FADF_RECORD = 0x0020,
        FADF_HAVEIID = 0x0040,
        FADF_HAVEVARTYPE = 0x0080,
        FADF_BSTR = 0x0100,
        FADF_UNKNOWN = 0x0200,
        FADF_DISPATCH = 0x0400,
        FADF_VARIANT = 0x0800,
    }

    [Flags]
    internal enum CLSCTX : uint
    {
        CLSCTX_INPROC_SERVER = 0x00000001,
        CLSCTX_INPROC_HANDLER = 0x00000002,
        CLSCTX_LOCAL_SERVER = 0x00000004,
        CLSCTX_REMOTE_SERVER = 0x00000010,
        CLSCTX_SERVER = CLSCTX_INPROC_SERVER | CLSCTX_LOCAL_SERVER | CLSCTX_REMOTE_SERVER,
        CLSCTX_ALL = CLSCTX_SERVER | CLSCTX_INPROC_HANDLER,
    }
}

namespace Windows.Win32
{
    using Windows.Win32.System.Com;

    /// <summary>Exposes a vtbl for a native interface. Intended for use by code generators.</summary>
    internal unsafe interface IVTable
    {
        static virtual IUnknown.Vtbl* VTable => null;
    }

    /// <summary>Marks a COM struct whose vtable layout is <typeparamref name="TVTable"/>.</summary>
    internal unsafe interface IVTable<TComInterface, TVTable> : IVTable
        where TComInterface : unmanaged, IVTable<TComInterface, TVTable>
        where TVTable : unmanaged
    {
    }

    /// <summary>Marks a COM struct that carries its interface id in IID_Guid.</summary>
    internal interface IComIID
    {
    }

    internal static unsafe class ComHelpers
    {
        /// <summary>Gets the managed object behind a COM callable wrapper created by ComWrappers.</summary>
        internal static HRESULT UnwrapCCW<TThis, TInterface>(TThis* @this, out TInterface obj)
            where TThis : unmanaged
            where TInterface : class
        {
            obj = ComWrappers.ComInterfaceDispatch.GetInstance<TInterface>((ComWrappers.ComInterfaceDispatch*)@this);
            return obj is null ? (HRESULT)unchecked((int)0x80004002) : HRESULT.S_OK;
        }
    }

    /// <summary>A native array of a length kept elsewhere; only e0 is declared.</summary>
    internal struct VariableLengthInlineArray<T>
        where T : unmanaged
    {
        internal T e0;

        internal ref T this[int index]
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            [global::System.Diagnostics.CodeAnalysis.UnscopedRef]
            get => ref Unsafe.Add(ref this.e0, index);
        }
    }
}
