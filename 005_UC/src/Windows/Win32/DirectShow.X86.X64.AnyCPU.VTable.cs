// Hand-written in the shape the CsWin32 generator gives these types (the generator is not served
// here): the other halves of the filter-graph interfaces in DirectShow.X86.X64.AnyCPU.cs (the calls
// through their vtables that its wrappers make, PopulateVTable, the interface IDs) and FILTER_STATE.
using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using Windows.Win32.Foundation;

namespace Windows.Win32.Media.DirectShow;

internal unsafe partial struct IEnumFilters
{
    internal HRESULT QueryInterface(Guid* riid, void** ppvObject)
        => ((delegate* unmanaged[Stdcall]<IEnumFilters*, Guid*, void**, HRESULT>)lpVtbl[0])((IEnumFilters*)Unsafe.AsPointer(ref this), riid, ppvObject);

    internal HRESULT Next(uint cFilters, IBaseFilter** ppFilter, uint* pcFetched)
        => ((delegate* unmanaged[Stdcall]<IEnumFilters*, uint, IBaseFilter**, uint*, HRESULT>)lpVtbl[3])((IEnumFilters*)Unsafe.AsPointer(ref this), cFilters, ppFilter, pcFetched);

    static void IVTable<IEnumFilters, Vtbl>.PopulateVTable(Vtbl* vtable)
    {
        vtable->Next_4 = &Next;
        vtable->Skip_5 = &Skip;
        vtable->Reset_6 = &Reset;
        vtable->Clone_7 = &Clone;
    }

    static ref readonly Guid IComIID.Guid => ref IID_Guid;
}

internal unsafe partial struct IFilterGraph
{
    internal HRESULT QueryInterface(Guid* riid, void** ppvObject)
        => ((delegate* unmanaged[Stdcall]<IFilterGraph*, Guid*, void**, HRESULT>)lpVtbl[0])((IFilterGraph*)Unsafe.AsPointer(ref this), riid, ppvObject);

    internal HRESULT AddFilter(IBaseFilter* pFilter, PCWSTR pName)
        => ((delegate* unmanaged[Stdcall]<IFilterGraph*, IBaseFilter*, PCWSTR, HRESULT>)lpVtbl[3])((IFilterGraph*)Unsafe.AsPointer(ref this), pFilter, pName);

    internal HRESULT FindFilterByName(PCWSTR pName, IBaseFilter** ppFilter)
        => ((delegate* unmanaged[Stdcall]<IFilterGraph*, PCWSTR, IBaseFilter**, HRESULT>)lpVtbl[6])((IFilterGraph*)Unsafe.AsPointer(ref this), pName, ppFilter);

    static void IVTable<IFilterGraph, Vtbl>.PopulateVTable(Vtbl* vtable)
    {
        vtable->AddFilter_4 = &AddFilter;
        vtable->RemoveFilter_5 = &RemoveFilter;
        vtable->EnumFilters_6 = &EnumFilters;
        vtable->FindFilterByName_7 = &FindFilterByName;
        vtable->ConnectDirect_8 = &ConnectDirect;
        vtable->Reconnect_9 = &Reconnect;
        vtable->Disconnect_10 = &Disconnect;
        vtable->SetDefaultSyncSource_11 = &SetDefaultSyncSource;
    }

    static ref readonly Guid IComIID.Guid => ref IID_Guid;
}

internal unsafe partial struct IMediaFilter
{
    internal HRESULT QueryInterface(Guid* riid, void** ppvObject)
        => ((delegate* unmanaged[Stdcall]<IMediaFilter*, Guid*, void**, HRESULT>)lpVtbl[0])((IMediaFilter*)Unsafe.AsPointer(ref this), riid, ppvObject);

    internal HRESULT GetClassID(Guid* pClassID)
        => ((delegate* unmanaged[Stdcall]<IMediaFilter*, Guid*, HRESULT>)lpVtbl[3])((IMediaFilter*)Unsafe.AsPointer(ref this), pClassID);

    internal HRESULT GetState(uint dwMilliSecsTimeout, FILTER_STATE* State)
        => ((delegate* unmanaged[Stdcall]<IMediaFilter*, uint, FILTER_STATE*, HRESULT>)lpVtbl[7])((IMediaFilter*)Unsafe.AsPointer(ref this), dwMilliSecsTimeout, State);

    static void IVTable<IMediaFilter, Vtbl>.PopulateVTable(Vtbl* vtable)
    {
        vtable->GetClassID_4 = &GetClassID;
        vtable->Stop_5 = &Stop;
        vtable->Pause_6 = &Pause;
        vtable->Run_7 = &Run;
        vtable->GetState_8 = &GetState;
        vtable->SetSyncSource_9 = &SetSyncSource;
        vtable->GetSyncSource_10 = &GetSyncSource;
    }

    static ref readonly Guid IComIID.Guid => ref IID_Guid;
}

/// <summary>The run state of a filter (a 32-bit enum); no code here names its values, so none are listed.</summary>
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal enum FILTER_STATE
{
}
