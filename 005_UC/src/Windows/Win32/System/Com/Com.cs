// Hand-written in the shape the CsWin32 generator gives these COM types (the generator is not
// served here). IUnknown, IErrorLog, IMoniker and IEnumMoniker get the calls through their vtables
// that the device enumeration in Uvc.PowerlineAndFilterAccess.cs makes; the other interfaces are
// declared as far as the extension classes in Win32Nomicode.cs name them. IDispatch gets the calls
// that the wrappers of IDispatch.cs make; SAFEARRAYBOUND, TYPEDESC, DISPPARAMS and their enums are
// the types that SAFEARRAY.cs, ARRAYDESC.cs and IDispatch.cs name.
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ComTypes = System.Runtime.InteropServices.ComTypes;
using Windows.Win32.Foundation;

namespace Windows.Win32.System.Com;

[Flags]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal enum CLSCTX : uint
{
    CLSCTX_INPROC_SERVER = 0x1,
}

internal unsafe partial struct IUnknown
{
    internal HRESULT QueryInterface(Guid* riid, void** ppvObject)
        => ((delegate* unmanaged[Stdcall]<IUnknown*, Guid*, void**, HRESULT>)lpVtbl[0])((IUnknown*)Unsafe.AsPointer(ref this), riid, ppvObject);

    internal uint AddRef()
        => ((delegate* unmanaged[Stdcall]<IUnknown*, uint>)lpVtbl[1])((IUnknown*)Unsafe.AsPointer(ref this));

    internal uint Release()
        => ((delegate* unmanaged[Stdcall]<IUnknown*, uint>)lpVtbl[2])((IUnknown*)Unsafe.AsPointer(ref this));

    static ref readonly Guid IComIID.Guid => ref IID_Guid;
}

internal unsafe partial struct IErrorLog
{
    internal HRESULT QueryInterface(Guid* riid, void** ppvObject)
        => ((delegate* unmanaged[Stdcall]<IErrorLog*, Guid*, void**, HRESULT>)lpVtbl[0])((IErrorLog*)Unsafe.AsPointer(ref this), riid, ppvObject);

    internal uint AddRef()
        => ((delegate* unmanaged[Stdcall]<IErrorLog*, uint>)lpVtbl[1])((IErrorLog*)Unsafe.AsPointer(ref this));

    internal uint Release()
        => ((delegate* unmanaged[Stdcall]<IErrorLog*, uint>)lpVtbl[2])((IErrorLog*)Unsafe.AsPointer(ref this));

    internal HRESULT AddError(PCWSTR pszPropName, EXCEPINFO* pExcepInfo)
        => ((delegate* unmanaged[Stdcall]<IErrorLog*, PCWSTR, EXCEPINFO*, HRESULT>)lpVtbl[3])((IErrorLog*)Unsafe.AsPointer(ref this), pszPropName, pExcepInfo);

    static void IVTable<IErrorLog, Vtbl>.PopulateVTable(Vtbl* vtable)
    {
        vtable->AddError_4 = &AddError;
    }

    static ref readonly Guid IComIID.Guid => ref IID_Guid;
}

/// <summary>The error an automation call reports.</summary>
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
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

/// <summary>A name for an object: here a device of a DirectShow category, bound to its filter or property bag.</summary>
[Guid("0000000F-0000-0000-C000-000000000046")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal unsafe partial struct IMoniker : IComIID
{
    private void** lpVtbl;

    internal static readonly Guid IID_Guid = new(0x0000000F, 0x0000, 0x0000, 0xC0, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x46);

    static ref readonly Guid IComIID.Guid => ref IID_Guid;

    internal HRESULT QueryInterface(Guid* riid, void** ppvObject)
        => ((delegate* unmanaged[Stdcall]<IMoniker*, Guid*, void**, HRESULT>)lpVtbl[0])((IMoniker*)Unsafe.AsPointer(ref this), riid, ppvObject);

    internal uint AddRef()
        => ((delegate* unmanaged[Stdcall]<IMoniker*, uint>)lpVtbl[1])((IMoniker*)Unsafe.AsPointer(ref this));

    internal uint Release()
        => ((delegate* unmanaged[Stdcall]<IMoniker*, uint>)lpVtbl[2])((IMoniker*)Unsafe.AsPointer(ref this));

    [OverloadResolutionPriority(1)]
    internal HRESULT BindToObject(IBindCtx* pbc, [Optional] IMoniker* pmkToLeft, in Guid riidResult, out void* ppvResult)
    {
        fixed (void** ppvResult2 = &ppvResult)
        fixed (Guid* riidResult2 = &riidResult)
        return BindToObject(pbc, pmkToLeft, riidResult2, ppvResult2);
    }

    /// <summary>Slot 8: after IUnknown (0-2), IPersist (3) and IPersistStream (4-7).</summary>
    internal HRESULT BindToObject(IBindCtx* pbc, [Optional] IMoniker* pmkToLeft, Guid* riidResult, void** ppvResult)
        => ((delegate* unmanaged[Stdcall]<IMoniker*, IBindCtx*, IMoniker*, Guid*, void**, HRESULT>)lpVtbl[8])((IMoniker*)Unsafe.AsPointer(ref this), pbc, pmkToLeft, riidResult, ppvResult);

    [OverloadResolutionPriority(1)]
    internal HRESULT BindToStorage(IBindCtx* pbc, [Optional] IMoniker* pmkToLeft, in Guid riid, out void* ppvObj)
    {
        fixed (void** ppvObj2 = &ppvObj)
        fixed (Guid* riid2 = &riid)
        return BindToStorage(pbc, pmkToLeft, riid2, ppvObj2);
    }

    internal HRESULT BindToStorage(IBindCtx* pbc, [Optional] IMoniker* pmkToLeft, Guid* riid, void** ppvObj)
        => ((delegate* unmanaged[Stdcall]<IMoniker*, IBindCtx*, IMoniker*, Guid*, void**, HRESULT>)lpVtbl[9])((IMoniker*)Unsafe.AsPointer(ref this), pbc, pmkToLeft, riid, ppvObj);

    [ComImport]
    [Guid("0000000F-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface Interface : IPersistStream.Interface
    {
        [PreserveSig]
        new HRESULT GetClassID(Guid* pClassID);

        [PreserveSig]
        new HRESULT IsDirty();

        [PreserveSig]
        new HRESULT Load(IStream* pStm);

        [PreserveSig]
        new HRESULT Save(IStream* pStm, BOOL fClearDirty);

        [PreserveSig]
        new HRESULT GetSizeMax(ulong* pcbSize);

        [PreserveSig]
        HRESULT BindToObject(IBindCtx* pbc, [Optional] IMoniker* pmkToLeft, Guid* riidResult, void** ppvResult);

        [PreserveSig]
        HRESULT BindToStorage(IBindCtx* pbc, [Optional] IMoniker* pmkToLeft, Guid* riid, void** ppvObj);

        [PreserveSig]
        HRESULT Reduce(IBindCtx* pbc, uint dwReduceHowFar, IMoniker** ppmkToLeft, IMoniker** ppmkReduced);

        [PreserveSig]
        HRESULT ComposeWith(IMoniker* pmkRight, BOOL fOnlyIfNotGeneric, IMoniker** ppmkComposite);

        [PreserveSig]
        HRESULT Enum(BOOL fForward, IEnumMoniker** ppenumMoniker);

        [PreserveSig]
        HRESULT IsEqual(IMoniker* pmkOtherMoniker);

        [PreserveSig]
        HRESULT Hash(uint* pdwHash);

        [PreserveSig]
        HRESULT IsRunning(IBindCtx* pbc, IMoniker* pmkToLeft, IMoniker* pmkNewlyRunning);

        [PreserveSig]
        HRESULT GetTimeOfLastChange(IBindCtx* pbc, IMoniker* pmkToLeft, ComTypes.FILETIME* pFileTime);

        [PreserveSig]
        HRESULT Inverse(IMoniker** ppmk);

        [PreserveSig]
        HRESULT CommonPrefixWith(IMoniker* pmkOther, IMoniker** ppmkPrefix);

        [PreserveSig]
        HRESULT RelativePathTo(IMoniker* pmkOther, IMoniker** ppmkRelPath);

        [PreserveSig]
        HRESULT GetDisplayName(IBindCtx* pbc, IMoniker* pmkToLeft, PWSTR* ppszDisplayName);

        [PreserveSig]
        HRESULT ParseDisplayName(IBindCtx* pbc, IMoniker* pmkToLeft, PWSTR pszDisplayName, uint* pchEaten, IMoniker** ppmkOut);

        [PreserveSig]
        HRESULT IsSystemMoniker(uint* pdwMksys);
    }
}

/// <summary>Walks a list of monikers, e.g. the devices of one category.</summary>
[Guid("00000102-0000-0000-C000-000000000046")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal unsafe partial struct IEnumMoniker : IComIID
{
    private void** lpVtbl;

    internal static readonly Guid IID_Guid = new(0x00000102, 0x0000, 0x0000, 0xC0, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x46);

    static ref readonly Guid IComIID.Guid => ref IID_Guid;

    internal HRESULT QueryInterface(Guid* riid, void** ppvObject)
        => ((delegate* unmanaged[Stdcall]<IEnumMoniker*, Guid*, void**, HRESULT>)lpVtbl[0])((IEnumMoniker*)Unsafe.AsPointer(ref this), riid, ppvObject);

    internal uint AddRef()
        => ((delegate* unmanaged[Stdcall]<IEnumMoniker*, uint>)lpVtbl[1])((IEnumMoniker*)Unsafe.AsPointer(ref this));

    internal uint Release()
        => ((delegate* unmanaged[Stdcall]<IEnumMoniker*, uint>)lpVtbl[2])((IEnumMoniker*)Unsafe.AsPointer(ref this));

    /// <summary>S_OK when celt monikers came back, S_FALSE when the list ran out first.</summary>
    internal HRESULT Next(uint celt, IMoniker** rgelt, [Optional] uint* pceltFetched)
        => ((delegate* unmanaged[Stdcall]<IEnumMoniker*, uint, IMoniker**, uint*, HRESULT>)lpVtbl[3])((IEnumMoniker*)Unsafe.AsPointer(ref this), celt, rgelt, pceltFetched);

    [ComImport]
    [Guid("00000102-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface Interface
    {
        [PreserveSig]
        HRESULT Next(uint celt, IMoniker** rgelt, [Optional] uint* pceltFetched);

        [PreserveSig]
        HRESULT Skip(uint celt);

        [PreserveSig]
        HRESULT Reset();

        [PreserveSig]
        HRESULT Clone(IEnumMoniker** ppenum);
    }
}

[Guid("0000000E-0000-0000-C000-000000000046")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal unsafe partial struct IBindCtx
{
    private void** lpVtbl;

    [ComImport]
    [Guid("0000000E-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface Interface
    {
        [PreserveSig]
        HRESULT RegisterObjectBound(IUnknown* punk);

        [PreserveSig]
        HRESULT RevokeObjectBound(IUnknown* punk);

        [PreserveSig]
        HRESULT ReleaseBoundObjects();

        [PreserveSig]
        HRESULT SetBindOptions(BIND_OPTS* pbindopts);

        [PreserveSig]
        HRESULT GetBindOptions(BIND_OPTS* pbindopts);

        [PreserveSig]
        HRESULT GetRunningObjectTable(IRunningObjectTable** pprot);

        [PreserveSig]
        HRESULT RegisterObjectParam(PWSTR pszKey, IUnknown* punk);

        [PreserveSig]
        HRESULT GetObjectParam(PWSTR pszKey, IUnknown** ppunk);

        [PreserveSig]
        HRESULT EnumObjectParam(IEnumString** ppenum);

        [PreserveSig]
        HRESULT RevokeObjectParam(PWSTR pszKey);
    }
}

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal partial struct BIND_OPTS
{
    internal uint cbStruct;
    internal uint grfFlags;
    internal uint grfMode;
    internal uint dwTickCountDeadline;
}

[Guid("0000010C-0000-0000-C000-000000000046")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal unsafe partial struct IPersist
{
    private void** lpVtbl;

    [ComImport]
    [Guid("0000010C-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface Interface
    {
        [PreserveSig]
        HRESULT GetClassID(Guid* pClassID);
    }
}

[Guid("00000109-0000-0000-C000-000000000046")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal unsafe partial struct IPersistStream
{
    private void** lpVtbl;

    [ComImport]
    [Guid("00000109-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface Interface : IPersist.Interface
    {
        [PreserveSig]
        new HRESULT GetClassID(Guid* pClassID);

        [PreserveSig]
        HRESULT IsDirty();

        [PreserveSig]
        HRESULT Load(IStream* pStm);

        [PreserveSig]
        HRESULT Save(IStream* pStm, BOOL fClearDirty);

        [PreserveSig]
        HRESULT GetSizeMax(ulong* pcbSize);
    }
}

[Guid("0C733A30-2A1C-11CE-ADE5-00AA0044773D")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal unsafe partial struct ISequentialStream
{
    private void** lpVtbl;

    [ComImport]
    [Guid("0C733A30-2A1C-11CE-ADE5-00AA0044773D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface Interface
    {
        [PreserveSig]
        HRESULT Read(void* pv, uint cb, [Optional] uint* pcbRead);

        [PreserveSig]
        HRESULT Write(void* pv, uint cb, [Optional] uint* pcbWritten);
    }
}

[Guid("0000000C-0000-0000-C000-000000000046")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal unsafe partial struct IStream
{
    private void** lpVtbl;

    [ComImport]
    [Guid("0000000C-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface Interface : ISequentialStream.Interface
    {
        [PreserveSig]
        new HRESULT Read(void* pv, uint cb, [Optional] uint* pcbRead);

        [PreserveSig]
        new HRESULT Write(void* pv, uint cb, [Optional] uint* pcbWritten);

        [PreserveSig]
        HRESULT Seek(long dlibMove, SeekOrigin dwOrigin, [Optional] ulong* plibNewPosition);

        [PreserveSig]
        HRESULT SetSize(ulong libNewSize);

        [PreserveSig]
        HRESULT CopyTo(IStream* pstm, ulong cb, [Optional] ulong* pcbRead, [Optional] ulong* pcbWritten);

        [PreserveSig]
        HRESULT Commit(uint grfCommitFlags);

        [PreserveSig]
        HRESULT Revert();

        [PreserveSig]
        HRESULT LockRegion(ulong libOffset, ulong cb, uint dwLockType);

        [PreserveSig]
        HRESULT UnlockRegion(ulong libOffset, ulong cb, uint dwLockType);

        [PreserveSig]
        HRESULT Stat(STATSTG* pstatstg, uint grfStatFlag);

        [PreserveSig]
        HRESULT Clone(IStream** ppstm);
    }
}

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal partial struct STATSTG
{
    internal PWSTR pwcsName;
    internal uint type;
    internal ulong cbSize;
    internal ComTypes.FILETIME mtime;
    internal ComTypes.FILETIME ctime;
    internal ComTypes.FILETIME atime;
    internal uint grfMode;
    internal uint grfLocksSupported;
    internal Guid clsid;
    internal uint grfStateBits;
    internal uint reserved;
}

[Guid("00000010-0000-0000-C000-000000000046")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal unsafe partial struct IRunningObjectTable
{
    private void** lpVtbl;

    [ComImport]
    [Guid("00000010-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface Interface
    {
        [PreserveSig]
        HRESULT Register(ROT_FLAGS grfFlags, IUnknown* punkObject, IMoniker* pmkObjectName, uint* pdwRegister);

        [PreserveSig]
        HRESULT Revoke(uint dwRegister);

        [PreserveSig]
        HRESULT IsRunning(IMoniker* pmkObjectName);

        [PreserveSig]
        HRESULT GetObject(IMoniker* pmkObjectName, IUnknown** ppunkObject);

        [PreserveSig]
        HRESULT NoteChangeTime(uint dwRegister, ComTypes.FILETIME* pfiletime);

        [PreserveSig]
        HRESULT GetTimeOfLastChange(IMoniker* pmkObjectName, ComTypes.FILETIME* pfiletime);

        [PreserveSig]
        HRESULT EnumRunning(IEnumMoniker** ppenumMoniker);
    }
}

[Flags]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal enum ROT_FLAGS : uint
{
    ROTFLAGS_REGISTRATIONKEEPSALIVE = 0x1,
    ROTFLAGS_ALLOWANYCLIENT = 0x2,
}

[Guid("00000101-0000-0000-C000-000000000046")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal unsafe partial struct IEnumString
{
    private void** lpVtbl;

    [ComImport]
    [Guid("00000101-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface Interface
    {
        [PreserveSig]
        HRESULT Next(uint celt, PWSTR* rgelt, [Optional] uint* pceltFetched);

        [PreserveSig]
        HRESULT Skip(uint celt);

        [PreserveSig]
        HRESULT Reset();

        [PreserveSig]
        HRESULT Clone(IEnumString** ppenum);
    }
}

[Guid("00020401-0000-0000-C000-000000000046")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal unsafe partial struct ITypeInfo
{
    private void** lpVtbl;
}

[Guid("00020403-0000-0000-C000-000000000046")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal unsafe partial struct ITypeComp
{
    private void** lpVtbl;

    [ComImport]
    [Guid("00020403-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface Interface
    {
        [PreserveSig]
        HRESULT Bind(PWSTR szName, uint lHashVal, ushort wFlags, ITypeInfo** ppTInfo, DESCKIND* pDescKind, BINDPTR* pBindPtr);

        [PreserveSig]
        HRESULT BindType(PWSTR szName, uint lHashVal, ITypeInfo** ppTInfo, ITypeComp** ppTComp);
    }
}

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal enum DESCKIND
{
    DESCKIND_NONE = 0,
    DESCKIND_FUNCDESC = 1,
    DESCKIND_VARDESC = 2,
    DESCKIND_TYPECOMP = 3,
    DESCKIND_IMPLICITAPPOBJ = 4,
    DESCKIND_MAX = 5,
}

/// <summary>What ITypeComp.Bind found, read as the member DESCKIND names (FUNCDESC* / VARDESC* kept untyped).</summary>
[StructLayout(LayoutKind.Explicit)]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal unsafe partial struct BINDPTR
{
    [FieldOffset(0)]
    internal void* lpfuncdesc;

    [FieldOffset(0)]
    internal void* lpvardesc;

    [FieldOffset(0)]
    internal ITypeComp* lptcomp;
}

internal unsafe partial struct IDispatch
{
    internal HRESULT QueryInterface(Guid* riid, void** ppvObject)
        => ((delegate* unmanaged[Stdcall]<IDispatch*, Guid*, void**, HRESULT>)lpVtbl[0])((IDispatch*)Unsafe.AsPointer(ref this), riid, ppvObject);

    internal HRESULT GetTypeInfoCount(uint* pctinfo)
        => ((delegate* unmanaged[Stdcall]<IDispatch*, uint*, HRESULT>)lpVtbl[3])((IDispatch*)Unsafe.AsPointer(ref this), pctinfo);

    internal HRESULT GetIDsOfNames(Guid* riid, PWSTR* rgszNames, uint cNames, uint lcid, int* rgDispId)
        => ((delegate* unmanaged[Stdcall]<IDispatch*, Guid*, PWSTR*, uint, uint, int*, HRESULT>)lpVtbl[5])((IDispatch*)Unsafe.AsPointer(ref this), riid, rgszNames, cNames, lcid, rgDispId);

    internal HRESULT Invoke(int dispIdMember, Guid* riid, uint lcid, DISPATCH_FLAGS wFlags, DISPPARAMS* pDispParams, Variant.VARIANT* pVarResult, EXCEPINFO* pExcepInfo, uint* puArgErr)
        => ((delegate* unmanaged[Stdcall]<IDispatch*, int, Guid*, uint, DISPATCH_FLAGS, DISPPARAMS*, Variant.VARIANT*, EXCEPINFO*, uint*, HRESULT>)lpVtbl[6])((IDispatch*)Unsafe.AsPointer(ref this), dispIdMember, riid, lcid, wFlags, pDispParams, pVarResult, pExcepInfo, puArgErr);

    static ref readonly Guid IComIID.Guid => ref IID_Guid;
}

/// <summary>What IDispatch.Invoke calls (WORD flags); no code here names the values, so none are listed.</summary>
[Flags]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal enum DISPATCH_FLAGS : ushort
{
}

/// <summary>The arguments of an IDispatch.Invoke call.</summary>
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal unsafe partial struct DISPPARAMS
{
    internal Variant.VARIANT* rgvarg;
    internal int* rgdispidNamedArgs;
    internal uint cArgs;
    internal uint cNamedArgs;
}

/// <summary>The feature flags of a SAFEARRAY (USHORT); no code here names the values, so none are listed.</summary>
[Flags]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal enum ADVANCED_FEATURE_FLAGS : ushort
{
}

/// <summary>The bounds of one dimension of a safe array.</summary>
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal partial struct SAFEARRAYBOUND
{
    internal uint cElements;
    internal int lLbound;
}

/// <summary>The type of an element (ARRAYDESC.tdescElem): vt and, by vt, a pointer or a type reference.</summary>
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal partial struct TYPEDESC
{
    internal _Anonymous_e__Union Anonymous;
    internal Variant.VARENUM vt;

    /// <summary>Only the pointer member, which sets the union's size; nothing here reads the union.</summary>
    [StructLayout(LayoutKind.Explicit)]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal unsafe partial struct _Anonymous_e__Union
    {
        [FieldOffset(0)]
        internal TYPEDESC* lptdesc;
    }
}
