// Hand-written in the shape the CsWin32 generator gives these types (the generator is not served
// here): the other halves of IPin and IEnumPins in DirectShowNative.cs (the calls through their
// vtables that its wrappers make, PopulateVTable, the interface IDs), PIN_INFO and PIN_DIRECTION.
using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using Windows.Win32.Foundation;
using Windows.Win32.Media.MediaFoundation;

namespace Windows.Win32.Media.DirectShow;

internal unsafe partial struct IPin
{
    internal HRESULT QueryInterface(Guid* riid, void** ppvObject)
        => ((delegate* unmanaged[Stdcall]<IPin*, Guid*, void**, HRESULT>)lpVtbl[0])((IPin*)Unsafe.AsPointer(ref this), riid, ppvObject);

    internal HRESULT ReceiveConnection(IPin* pConnector, AM_MEDIA_TYPE* pmt)
        => ((delegate* unmanaged[Stdcall]<IPin*, IPin*, AM_MEDIA_TYPE*, HRESULT>)lpVtbl[4])((IPin*)Unsafe.AsPointer(ref this), pConnector, pmt);

    internal HRESULT ConnectionMediaType(AM_MEDIA_TYPE* pmt)
        => ((delegate* unmanaged[Stdcall]<IPin*, AM_MEDIA_TYPE*, HRESULT>)lpVtbl[7])((IPin*)Unsafe.AsPointer(ref this), pmt);

    internal HRESULT QueryPinInfo(PIN_INFO* pInfo)
        => ((delegate* unmanaged[Stdcall]<IPin*, PIN_INFO*, HRESULT>)lpVtbl[8])((IPin*)Unsafe.AsPointer(ref this), pInfo);

    internal HRESULT QueryDirection(PIN_DIRECTION* pPinDir)
        => ((delegate* unmanaged[Stdcall]<IPin*, PIN_DIRECTION*, HRESULT>)lpVtbl[9])((IPin*)Unsafe.AsPointer(ref this), pPinDir);

    internal HRESULT QueryId(PWSTR* Id)
        => ((delegate* unmanaged[Stdcall]<IPin*, PWSTR*, HRESULT>)lpVtbl[10])((IPin*)Unsafe.AsPointer(ref this), Id);

    internal HRESULT QueryAccept(AM_MEDIA_TYPE* pmt)
        => ((delegate* unmanaged[Stdcall]<IPin*, AM_MEDIA_TYPE*, HRESULT>)lpVtbl[11])((IPin*)Unsafe.AsPointer(ref this), pmt);

    internal HRESULT QueryInternalConnections(IPin** apPin, uint* nPin)
        => ((delegate* unmanaged[Stdcall]<IPin*, IPin**, uint*, HRESULT>)lpVtbl[13])((IPin*)Unsafe.AsPointer(ref this), apPin, nPin);

    static void IVTable<IPin, Vtbl>.PopulateVTable(Vtbl* vtable)
    {
        vtable->Connect_4 = &Connect;
        vtable->ReceiveConnection_5 = &ReceiveConnection;
        vtable->Disconnect_6 = &Disconnect;
        vtable->ConnectedTo_7 = &ConnectedTo;
        vtable->ConnectionMediaType_8 = &ConnectionMediaType;
        vtable->QueryPinInfo_9 = &QueryPinInfo;
        vtable->QueryDirection_10 = &QueryDirection;
        vtable->QueryId_11 = &QueryId;
        vtable->QueryAccept_12 = &QueryAccept;
        vtable->EnumMediaTypes_13 = &EnumMediaTypes;
        vtable->QueryInternalConnections_14 = &QueryInternalConnections;
        vtable->EndOfStream_15 = &EndOfStream;
        vtable->BeginFlush_16 = &BeginFlush;
        vtable->EndFlush_17 = &EndFlush;
        vtable->NewSegment_18 = &NewSegment;
    }

    static ref readonly Guid IComIID.Guid => ref IID_Guid;
}

internal unsafe partial struct IEnumPins
{
    internal HRESULT QueryInterface(Guid* riid, void** ppvObject)
        => ((delegate* unmanaged[Stdcall]<IEnumPins*, Guid*, void**, HRESULT>)lpVtbl[0])((IEnumPins*)Unsafe.AsPointer(ref this), riid, ppvObject);

    internal HRESULT Next(uint cPins, IPin** ppPins, uint* pcFetched)
        => ((delegate* unmanaged[Stdcall]<IEnumPins*, uint, IPin**, uint*, HRESULT>)lpVtbl[3])((IEnumPins*)Unsafe.AsPointer(ref this), cPins, ppPins, pcFetched);

    static void IVTable<IEnumPins, Vtbl>.PopulateVTable(Vtbl* vtable)
    {
        vtable->Next_4 = &Next;
        vtable->Skip_5 = &Skip;
        vtable->Reset_6 = &Reset;
        vtable->Clone_7 = &Clone;
    }

    static ref readonly Guid IComIID.Guid => ref IID_Guid;
}

/// <summary>What IPin.QueryPinInfo fills in: the owning filter (AddRef'd), the direction and the pin's name.</summary>
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal unsafe partial struct PIN_INFO
{
    internal IBaseFilter* pFilter;
    internal PIN_DIRECTION dir;
    internal __char_128 achName;
}

/// <summary>The direction of a pin (a 32-bit enum); no code here names its values, so none are listed.</summary>
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal enum PIN_DIRECTION
{
}
