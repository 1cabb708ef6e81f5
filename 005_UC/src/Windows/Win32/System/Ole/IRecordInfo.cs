/*
 * Defines the IRecordInfo COM interface for use in both directions. Managed code holding a native
 * IRecordInfo uses the priority-1 instance overloads; these pin out, in and string arguments and
 * pass their addresses to the pointer-taking overload of the same name. Native callers reaching a
 * managed implementation enter through the private UnmanagedCallersOnly statics. These recover the
 * managed object behind pThis with ComHelpers.UnwrapCCW and forward the call to Interface. Both
 * the Interface method order and the Vtbl field order follow the native slot order, with
 * IUnknown's three slots first, so neither may be reordered on its own.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Windows.Win32.Foundation;

using Windows.Win32.System.Com;
using Windows.Win32.System.Variant;

// ReSharper disable CheckNamespace
namespace Windows.Win32.System.Ole;
// ReSharper restore CheckNamespace

[global::System.Runtime.InteropServices.Guid(
    "0000002F-0000-0000-C000-000000000046")]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal unsafe partial struct IRecordInfo : IVTable<IRecordInfo, IRecordInfo.Vtbl>, IVTable, IComIID
{
    /// <summary>
    /// The vtable pointer is the first field, so an IRecordInfo* has the layout of a native COM
    /// interface pointer whose first word points at the slots described by Vtbl.
    /// </summary>
    private void** lpVtbl;

    /// <summary>
    /// Pins riid and ppvObject for the duration of the call. The priority attribute makes the
    /// compiler choose this overload over the pointer overload when both would bind. The interface
    /// pointer written through ppvObject is left exactly as the callee set it.
    /// </summary>
    [OverloadResolutionPriority(1)]
    internal HRESULT QueryInterface(
        in global::System.Guid riid, 
        out void* ppvObject)
    {
        fixed (void** ppvObjectLocal = &ppvObject)
        {
            fixed (global::System.Guid* riidLocal = &riid)
            {
                return this.QueryInterface(
                    riidLocal,
                    ppvObjectLocal);
            }
        }
    }

    /// <summary>
    /// Native entry for RecordInit. The whole body sits inside try, so a failure in UnwrapCCW or in
    /// the implementation becomes an HRESULT. An exception must not leave an UnmanagedCallersOnly
    /// method, so it is caught and its HResult is returned. If unwrapping fails, that HRESULT is
    /// returned and the implementation is never reached. Every HRESULT-returning entry below
    /// follows this same pattern.
    /// </summary>
    [UnmanagedCallersOnly(
        CallConvs=[
            typeof(CallConvStdcall)])]
    private static HRESULT RecordInit(
        IRecordInfo* pThis, 
        void* pvNew)
    {
        try
        {
            var hr=ComHelpers.UnwrapCCW<IRecordInfo, IRecordInfo.Interface>(
                pThis, 
                out var @this);
            
            if (hr.Failed)
                return hr;
            
            return @this.RecordInit(
                pvNew);
        }
        catch (global::System.Exception e)
        {
            return (HRESULT)e.HResult;
        }
    }
    
    /// <summary>
    /// Native entry for RecordClear. pvExisting is passed straight through, so the record memory is
    /// interpreted by the implementation, not by this stub.
    /// </summary>
    [UnmanagedCallersOnly(
        CallConvs=[
            typeof(CallConvStdcall)])]
    private static HRESULT RecordClear(
        IRecordInfo* pThis, 
        void* pvExisting)
    {
        try
        {
            var hr=ComHelpers.UnwrapCCW<IRecordInfo, IRecordInfo.Interface>(
                pThis, 
                out var @this);
            
            if (hr.Failed)
                return hr;
            
            return @this.RecordClear(
                pvExisting);
        }
        catch (global::System.Exception e)
        {
            return (HRESULT)e.HResult;
        }
    }
    
    /// <summary>
    /// Native entry for RecordCopy. The two record pointers keep their order, pvExisting first and
    /// pvNew second, matching the RecordCopy_6 slot signature.
    /// </summary>
    [UnmanagedCallersOnly(
        CallConvs=[
            typeof(CallConvStdcall)])]
    private static HRESULT RecordCopy(
        IRecordInfo* pThis, 
        void* pvExisting, 
        void* pvNew)
    {
        try
        {
            var hr=ComHelpers.UnwrapCCW<IRecordInfo, IRecordInfo.Interface>(
                pThis, 
                out var @this);
            
            if (hr.Failed)
                return hr;
            
            return @this.RecordCopy(
                pvExisting, 
                pvNew);
        }
        catch (global::System.Exception e)
        {
            return (HRESULT)e.HResult;
        }
    }
    
    /// <summary>
    /// Pins pguid so the native side writes the GUID directly into the caller's variable.
    /// </summary>
    [OverloadResolutionPriority(1)]
    internal HRESULT GetGuid(
        out global::System.Guid pguid)
    {
        fixed (global::System.Guid* pguidLocal = &pguid)
        {
            return this.GetGuid(
                pguidLocal);
        }
    }

    /// <summary>
    /// Native entry for GetGuid. The implementation receives the caller's raw Guid* and is
    /// responsible for writing through it.
    /// </summary>
    [UnmanagedCallersOnly(
        CallConvs=[
            typeof(CallConvStdcall)])]
    private static HRESULT GetGuid(
        IRecordInfo* pThis, 
        global::System.Guid* pguid)
    {
        try
        {
            var hr=ComHelpers.UnwrapCCW<IRecordInfo, IRecordInfo.Interface>(
                pThis, 
                out var @this);
            
            if (hr.Failed)
                return hr;
            
            return @this.GetGuid(
                pguid);
        }
        catch (global::System.Exception e)
        {
            return (HRESULT)e.HResult;
        }
    }
    
    /// <summary>
    /// Receives the BSTR into a local and wraps it in a SysFreeStringSafeHandle created with
    /// ownsHandle true. Disposing or finalizing the handle therefore frees the string, so the
    /// caller must not also free the raw BSTR.
    /// </summary>
    [OverloadResolutionPriority(1)]
    internal HRESULT GetName(
        out SysFreeStringSafeHandle pbstrName)
    {
        BSTR pbstrNameLocal;

        var hr=this.GetName(
            &pbstrNameLocal);

        pbstrName=new SysFreeStringSafeHandle(
            (nint)pbstrNameLocal,
            true);

        return hr;
    }

    /// <summary>
    /// Native entry for GetName. The BSTR* is forwarded unchanged, so allocating the string written
    /// through it is left to the implementation.
    /// </summary>
    [UnmanagedCallersOnly(
        CallConvs=[
            typeof(CallConvStdcall)])]
    private static HRESULT GetName(
        IRecordInfo* pThis, 
        BSTR* pbstrName)
    {
        try
        {
            var hr=ComHelpers.UnwrapCCW<IRecordInfo, IRecordInfo.Interface>(
                pThis, 
                out var @this);
            
            if (hr.Failed)
                return hr;
            
            return @this.GetName(
                pbstrName);
        }
        catch (global::System.Exception e)
        {
            return (HRESULT)e.HResult;
        }
    }
    
    /// <summary>
    /// Pins pcbSize so the size reported by the callee lands directly in the caller's uint.
    /// </summary>
    [OverloadResolutionPriority(1)]
    internal HRESULT GetSize(
        out uint pcbSize)
    {
        fixed (uint* pcbSizeLocal = &pcbSize)
        {
            return this.GetSize(
                pcbSizeLocal);
        }
    }

    /// <summary>
    /// Native entry for GetSize. It forwards the caller's uint* unchanged.
    /// </summary>
    [UnmanagedCallersOnly(
        CallConvs=[
            typeof(CallConvStdcall)])]
    private static HRESULT GetSize(
        IRecordInfo* pThis, 
        uint* pcbSize)
    {
        try
        {
            var hr=ComHelpers.UnwrapCCW<IRecordInfo, IRecordInfo.Interface>(
                pThis, 
                out var @this);
            
            if (hr.Failed)
                return hr;
            
            return @this.GetSize(
                pcbSize);
        }
        catch (global::System.Exception e)
        {
            return (HRESULT)e.HResult;
        }
    }
    
    /// <summary>
    /// Native entry for GetTypeInfo. ppTypeInfo is forwarded as a raw ITypeInfo**, so whatever
    /// interface pointer the implementation stores there reaches the native caller with no
    /// reference-count handling in this stub.
    /// </summary>
    [UnmanagedCallersOnly(
        CallConvs=[
            typeof(CallConvStdcall)])]
    private static HRESULT GetTypeInfo(
        IRecordInfo* pThis, 
        ITypeInfo** ppTypeInfo)
    {
        try
        {
            var hr=ComHelpers.UnwrapCCW<IRecordInfo, IRecordInfo.Interface>(
                pThis, 
                out var @this);
            
            if (hr.Failed)
                return hr;
            
            return @this.GetTypeInfo(
                ppTypeInfo);
        }
        catch (global::System.Exception e)
        {
            return (HRESULT)e.HResult;
        }
    }
    
    /// <summary>
    /// Pins the output VARIANT and the field name for the call. fixed on a .NET string yields a
    /// pointer to null-terminated UTF-16 text, and a null szFieldName is passed as a null PCWSTR.
    /// These pointers are valid only inside the fixed blocks, so the callee must not keep them
    /// after returning.
    /// </summary>
    [OverloadResolutionPriority(1)]
    internal HRESULT GetField(
        void* pvData, 
        string szFieldName, 
        out VARIANT pvarField)
    {
        fixed (VARIANT* pvarFieldLocal = &pvarField)
        {
            fixed (char* szFieldNameLocal = szFieldName)
            {
                return this.GetField(
                    pvData, 
                    (PCWSTR)szFieldNameLocal, 
                    pvarFieldLocal);
            }
        }
    }

    /// <summary>
    /// Native entry for GetField. pvData, the field name and the VARIANT* are forwarded unchanged
    /// and in slot order.
    /// </summary>
    [UnmanagedCallersOnly(
        CallConvs=[
            typeof(CallConvStdcall)])]
    private static HRESULT GetField(
        IRecordInfo* pThis, 
        void* pvData, 
        PCWSTR szFieldName,
        VARIANT* pvarField)
    {
        try
        {
            var hr=ComHelpers.UnwrapCCW<IRecordInfo, IRecordInfo.Interface>(
                pThis, 
                out var @this);
            
            if (hr.Failed)
                return hr;
            
            return @this.GetField(
                pvData, 
                szFieldName, 
                pvarField);
        }
        catch (global::System.Exception e)
        {
            return (HRESULT)e.HResult;
        }
    }
    
    /// <summary>
    /// Uses the same pinning as GetField plus a third fixed block for ppvDataCArray. All three pins
    /// are nested, so every pointer stays valid until the single native call returns.
    /// </summary>
    [OverloadResolutionPriority(1)]
    internal HRESULT GetFieldNoCopy(
        void* pvData, 
        string szFieldName,
        out VARIANT pvarField,
        out void* ppvDataCArray)
    {
        fixed (void** ppvDataCArrayLocal = &ppvDataCArray)
        {
            fixed (VARIANT* pvarFieldLocal = &pvarField)
            {
                fixed (char* szFieldNameLocal = szFieldName)
                {
                    return this.GetFieldNoCopy(
                        pvData, 
                        (PCWSTR)szFieldNameLocal, 
                        pvarFieldLocal,
                        ppvDataCArrayLocal);
                }
            }
        }
    }

    /// <summary>
    /// Native entry for GetFieldNoCopy. The extra void** argument is passed through without being
    /// read or initialized here.
    /// </summary>
    [UnmanagedCallersOnly(
        CallConvs=[
            typeof(CallConvStdcall)])]
    private static HRESULT GetFieldNoCopy(
        IRecordInfo* pThis, 
        void* pvData, 
        PCWSTR szFieldName,
        VARIANT* pvarField,
        void** ppvDataCArray)
    {
        try
        {
            var hr=ComHelpers.UnwrapCCW<IRecordInfo, IRecordInfo.Interface>(
                pThis, 
                out var @this);
            
            if (hr.Failed)
                return hr;
            
            return @this.GetFieldNoCopy(
                pvData, 
                szFieldName, 
                pvarField,
                ppvDataCArray);
        }
        catch (global::System.Exception e)
        {
            return (HRESULT)e.HResult;
        }
    }
    
    /// <summary>
    /// pvarField is an in parameter but is passed on as a mutable VARIANT*, so the callee works on
    /// the caller's own storage rather than a copy. wFlags is forwarded without any validation.
    /// </summary>
    [OverloadResolutionPriority(1)]
    internal HRESULT PutField(
        uint wFlags, 
        void* pvData, 
        string szFieldName,
        in VARIANT pvarField)
    {
        fixed (VARIANT* pvarFieldLocal = &pvarField)
        {
            fixed (char* szFieldNameLocal = szFieldName)
            {
                return this.PutField(
                    wFlags, 
                    pvData, 
                    (PCWSTR)szFieldNameLocal, 
                    pvarFieldLocal);
            }
        }
    }

    /// <summary>
    /// Native entry for PutField. wFlags reaches the implementation exactly as the native caller
    /// supplied it.
    /// </summary>
    [UnmanagedCallersOnly(
        CallConvs=[
            typeof(CallConvStdcall)])]
    private static HRESULT PutField(
        IRecordInfo* pThis, 
        uint wFlags, 
        void* pvData, 
        PCWSTR szFieldName,
        VARIANT* pvarField)
    {
        try
        {
            var hr=ComHelpers.UnwrapCCW<IRecordInfo, IRecordInfo.Interface>(
                pThis, 
                out var @this);
            
            if (hr.Failed)
                return hr;
            
            return @this.PutField(
                wFlags, 
                pvData, 
                szFieldName, 
                pvarField);
        }
        catch (global::System.Exception e)
        {
            return (HRESULT)e.HResult;
        }
    }
    
    /// <summary>
    /// Pins its arguments the same way as PutField. The two wrappers differ only in which
    /// pointer-taking method they forward to.
    /// </summary>
    [OverloadResolutionPriority(1)]
    internal HRESULT PutFieldNoCopy(
        uint wFlags, 
        void* pvData, 
        string szFieldName,
        in VARIANT pvarField)
    {
        fixed (VARIANT* pvarFieldLocal = &pvarField)
        {
            fixed (char* szFieldNameLocal = szFieldName)
            {
                return this.PutFieldNoCopy(
                    wFlags, 
                    pvData, 
                    (PCWSTR)szFieldNameLocal, 
                    pvarFieldLocal);
            }
        }
    }

    /// <summary>
    /// Native entry for PutFieldNoCopy. It forwards exactly as PutField does, but to the NoCopy
    /// implementation method.
    /// </summary>
    [UnmanagedCallersOnly(
        CallConvs=[
            typeof(CallConvStdcall)])]
    private static HRESULT PutFieldNoCopy(
        IRecordInfo* pThis, 
        uint wFlags, 
        void* pvData, 
        PCWSTR szFieldName, 
        VARIANT* pvarField)
    {
        try
        {
            var hr=ComHelpers.UnwrapCCW<IRecordInfo, IRecordInfo.Interface>(
                pThis, 
                out var @this);
            
            if (hr.Failed)
                return hr;
            
            return @this.PutFieldNoCopy(
                wFlags, 
                pvData, 
                szFieldName, 
                pvarField);
        }
        catch (global::System.Exception e)
        {
            return (HRESULT)e.HResult;
        }
    }
    
    /// <summary>
    /// Pins pcNames for reading and writing, and pins the span's first element as the name array.
    /// The span's length is not passed on, so pcNames must not exceed rgBstrNames.Length or the
    /// callee may write past the span. An empty span pins as a null pointer.
    /// </summary>
    [OverloadResolutionPriority(1)]
    internal HRESULT GetFieldNames(
        ref uint pcNames,
        global::System.Span<BSTR> rgBstrNames)
    {
        fixed (BSTR* rgBstrNamesLocal = rgBstrNames)
        {
            fixed (uint* pcNamesLocal = &pcNames)
            {
                return this.GetFieldNames(
                    pcNamesLocal,
                    rgBstrNamesLocal);
            }
        }
    }

    /// <summary>
    /// Native entry for GetFieldNames. The count pointer and the array pointer are forwarded
    /// together, unchanged.
    /// </summary>
    [UnmanagedCallersOnly(
        CallConvs=[
            typeof(CallConvStdcall)])]
    private static HRESULT GetFieldNames(
        IRecordInfo* pThis, 
        uint* pcNames, 
        BSTR* rgBstrNames)
    {
        try
        {
            var hr=ComHelpers.UnwrapCCW<IRecordInfo, IRecordInfo.Interface>(
                pThis, 
                out var @this);
            
            if (hr.Failed)
                return hr;
            
            return @this.GetFieldNames(
                pcNames,
                rgBstrNames);
        }
        catch (global::System.Exception e)
        {
            return (HRESULT)e.HResult;
        }
    }
    
    /// <summary>
    /// Native entry for IsMatchingType. This slot returns BOOL, so there is no HRESULT to report a
    /// failure. ThrowOnFailure turns an unwrap failure into an exception, and any exception ends
    /// the process through Environment.FailFast. The trailing throw only satisfies the compiler's
    /// rule that every path returns or throws, because FailFast does not return.
    /// </summary>
    [UnmanagedCallersOnly(
        CallConvs=[
            typeof(CallConvStdcall)])]
    private static BOOL IsMatchingType(
        IRecordInfo* pThis, 
        IRecordInfo* pRecordInfo)
    {
        try
        {
            var hr=ComHelpers.UnwrapCCW<IRecordInfo, IRecordInfo.Interface>(
                pThis, 
                out var @this);
            
            hr.ThrowOnFailure();

            return @this.IsMatchingType(
                pRecordInfo);
        }
        
        catch (global::System.Exception e)
        {
            global::System.Environment.FailFast(
                "COM object threw an exception from a non-HRESULT returning method.",
                e);
            
            throw;
        }
    }
    
    /// <summary>
    /// Native entry for RecordCreate, which returns the record pointer directly. A void* result
    /// cannot carry an HRESULT, so failures take the same FailFast path as IsMatchingType.
    /// </summary>
    [UnmanagedCallersOnly(
        CallConvs=[
            typeof(CallConvStdcall)])]
    private static void* RecordCreate(
        IRecordInfo* pThis)
    {
        try
        {
            var hr=ComHelpers.UnwrapCCW<IRecordInfo, IRecordInfo.Interface>(
                pThis, 
                out var @this);
            
            hr.ThrowOnFailure();

            return @this.RecordCreate();
        }
        catch (global::System.Exception e)
        {
            global::System.Environment.FailFast(
                "COM object threw an exception from a non-HRESULT returning method.",
                e);
            
            throw;
        }
    }
    
    /// <summary>
    /// Pins ppvDest so the destination pointer produced by the callee is written straight into the
    /// caller's variable. pvSource is passed exactly as given.
    /// </summary>
    [OverloadResolutionPriority(1)]
    internal HRESULT RecordCreateCopy(
                       void* pvSource,
        out void* ppvDest)
    {
        fixed (void** ppvDestLocal = &ppvDest)
        {
            return this.RecordCreateCopy(
                pvSource, 
                ppvDestLocal);
        }
    }

    /// <summary>
    /// Native entry for RecordCreateCopy. The source pointer and the destination slot are forwarded
    /// in order.
    /// </summary>
    [UnmanagedCallersOnly(
        CallConvs=[
            typeof(CallConvStdcall)])]
    private static HRESULT RecordCreateCopy(
        IRecordInfo* pThis, 
        void* pvSource,
        void** ppvDest)
    {
        try
        {
            var hr=ComHelpers.UnwrapCCW<IRecordInfo, IRecordInfo.Interface>(
                pThis, 
                out var @this);
            
            if (hr.Failed)
                return hr;
            
            return @this.RecordCreateCopy(
                pvSource, 
                ppvDest);
        }
        catch (global::System.Exception e)
        {
            return (HRESULT)e.HResult;
        }
    }
    
    /// <summary>
    /// Native entry for RecordDestroy. As with every HRESULT entry, an exception thrown while
    /// handling pvRecord becomes its HResult instead of crossing into native code.
    /// </summary>
    [UnmanagedCallersOnly(
        CallConvs=[
            typeof(CallConvStdcall)])]
    private static HRESULT RecordDestroy(
        IRecordInfo* pThis, 
        void* pvRecord)
    {
        try
        {
            var hr=ComHelpers.UnwrapCCW<IRecordInfo, IRecordInfo.Interface>(
                pThis, 
                out var @this);
            
            if (hr.Failed)
                return hr;
            
            return @this.RecordDestroy(
                pvRecord);
        }
        catch (global::System.Exception e)
        {
            return (HRESULT)e.HResult;
        }
    }

    /// <summary>
    /// Holds the same GUID as the Guid attribute on the struct and on Interface, built from its
    /// numeric parts. All three must stay identical.
    /// </summary>
    internal static readonly global::System.Guid IID_Guid=new global::System.Guid(
        0x0000002F, 0x0000, 0x0000, 0xC0, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x46);

    /// <summary>
    /// With ComImport and InterfaceIsIUnknown, the runtime places these methods after
    /// QueryInterface, AddRef and Release. Their declaration order must therefore match slots 4 to
    /// 19 of Vtbl.
    /// </summary>
    [ComImport]
    [global::System.Runtime.InteropServices.Guid(
        "0000002F-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface Interface
    {
        /// <summary>
        /// PreserveSig keeps the native HRESULT as the return value instead of having the runtime
        /// convert failures into exceptions. Every method in this interface carries it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT RecordInit(
            void* pvNew);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT RecordClear(
            void* pvExisting);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT RecordCopy(
            void* pvExisting, 
            void* pvNew);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT GetGuid(
            global::System.Guid* pguid);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT GetName(
            BSTR* pbstrName);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT GetSize(
            uint* pcbSize);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT GetTypeInfo(
            ITypeInfo** ppTypeInfo);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT GetField(
            void* pvData, 
            PCWSTR szFieldName, 
            VARIANT* pvarField);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT GetFieldNoCopy(
            void* pvData, 
            PCWSTR szFieldName,
            VARIANT* pvarField,
            void** ppvDataCArray);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT PutField(
            uint wFlags, 
            void* pvData, 
            PCWSTR szFieldName,
            VARIANT* pvarField);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT PutFieldNoCopy(
            uint wFlags, 
            void* pvData, 
            PCWSTR szFieldName,
            VARIANT* pvarField);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT GetFieldNames(
            uint* pcNames,
            BSTR* rgBstrNames);

        /// <summary>
        /// Returns BOOL rather than HRESULT, which is why its native entry cannot report failure
        /// and uses FailFast instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        BOOL IsMatchingType(
            IRecordInfo* pRecordInfo);

        /// <summary>
        /// Returns the record pointer itself, with no HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void* RecordCreate();

        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT RecordCreateCopy(
            void* pvSource,
            void** ppvDest);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT RecordDestroy(
            void* pvRecord);
    }

    /// <summary>
    /// Function-pointer layout of the native vtable. The numeric suffix of each field is its
    /// one-based slot position, and the first three fields repeat IUnknown's slots, so no field may
    /// be inserted or reordered.
    /// </summary>
    internal struct Vtbl
    {
        internal delegate* unmanaged[Stdcall]<IRecordInfo*, global::System.Guid*, void**, HRESULT> QueryInterface_1;

        internal delegate* unmanaged[Stdcall]<IRecordInfo*, uint> AddRef_2;

        internal delegate* unmanaged[Stdcall]<IRecordInfo*, uint> Release_3;

        internal delegate* unmanaged[Stdcall]<IRecordInfo*, void*, HRESULT> RecordInit_4;

        internal delegate* unmanaged[Stdcall]<IRecordInfo*, void*, HRESULT> RecordClear_5;

        internal delegate* unmanaged[Stdcall]<IRecordInfo*, void*, void*, HRESULT> RecordCopy_6;

        internal delegate* unmanaged[Stdcall]<IRecordInfo*, global::System.Guid*, HRESULT> GetGuid_7;

        internal delegate* unmanaged[Stdcall]<IRecordInfo*, BSTR*, HRESULT> GetName_8;

        internal delegate* unmanaged[Stdcall]<IRecordInfo*, uint*, HRESULT> GetSize_9;

        internal delegate* unmanaged[Stdcall]<IRecordInfo*, ITypeInfo**, HRESULT> GetTypeInfo_10;

        internal delegate* unmanaged[Stdcall]<IRecordInfo*, void*, PCWSTR, VARIANT*, HRESULT> GetField_11;

        internal delegate* unmanaged[Stdcall]<IRecordInfo*, void*, PCWSTR, VARIANT*, void**, HRESULT> GetFieldNoCopy_12;

        internal delegate* unmanaged[Stdcall]<IRecordInfo*, uint, void*, PCWSTR, VARIANT*, HRESULT> PutField_13;

        internal delegate* unmanaged[Stdcall]<IRecordInfo*, uint, void*, PCWSTR, VARIANT*, HRESULT> PutFieldNoCopy_14;

        internal delegate* unmanaged[Stdcall]<IRecordInfo*, uint*, BSTR*, HRESULT> GetFieldNames_15;

        /// <summary>
        /// This slot and the next are the only ones without an HRESULT result, matching
        /// IsMatchingType and RecordCreate in Interface.
        /// </summary>
        internal delegate* unmanaged[Stdcall]<IRecordInfo*, IRecordInfo*, BOOL> IsMatchingType_16;

        internal delegate* unmanaged[Stdcall]<IRecordInfo*, void*> RecordCreate_17;

        internal delegate* unmanaged[Stdcall]<IRecordInfo*, void*, void**, HRESULT> RecordCreateCopy_18;

        internal delegate* unmanaged[Stdcall]<IRecordInfo*, void*, HRESULT> RecordDestroy_19;
    }
}
