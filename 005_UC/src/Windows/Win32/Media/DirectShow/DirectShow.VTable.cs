// Hand-written in the shape the CsWin32 generator gives these types (the generator is not served
// here): the calls through the vtables of the interfaces in DirectShow.cs, IBaseFilter as far as
// Uvc.PowerlineAndFilterAccess.cs and Media_DirectShow_IBaseFilter_Extensions.cs use it (with
// FILTER_INFO), and the DirectShow enums of camera control and video proc amp.
using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Windows.Win32.Foundation;
using Windows.Win32.Media.MediaFoundation;
using Windows.Win32.System.Com;

namespace Windows.Win32.Media.DirectShow;

internal unsafe partial struct IAMCameraControl
{
    internal HRESULT QueryInterface(Guid* riid, void** ppvObject)
        => ((delegate* unmanaged[Stdcall]<IAMCameraControl*, Guid*, void**, HRESULT>)lpVtbl[0])((IAMCameraControl*)Unsafe.AsPointer(ref this), riid, ppvObject);

    internal uint AddRef()
        => ((delegate* unmanaged[Stdcall]<IAMCameraControl*, uint>)lpVtbl[1])((IAMCameraControl*)Unsafe.AsPointer(ref this));

    internal uint Release()
        => ((delegate* unmanaged[Stdcall]<IAMCameraControl*, uint>)lpVtbl[2])((IAMCameraControl*)Unsafe.AsPointer(ref this));

    internal HRESULT GetRange(int Property, int* pMin, int* pMax, int* pSteppingDelta, int* pDefault, int* pCapsFlags)
        => ((delegate* unmanaged[Stdcall]<IAMCameraControl*, int, int*, int*, int*, int*, int*, HRESULT>)lpVtbl[3])((IAMCameraControl*)Unsafe.AsPointer(ref this), Property, pMin, pMax, pSteppingDelta, pDefault, pCapsFlags);

    internal HRESULT Set(int Property, int lValue, int Flags)
        => ((delegate* unmanaged[Stdcall]<IAMCameraControl*, int, int, int, HRESULT>)lpVtbl[4])((IAMCameraControl*)Unsafe.AsPointer(ref this), Property, lValue, Flags);

    internal HRESULT Get(int Property, int* lValue, int* Flags)
        => ((delegate* unmanaged[Stdcall]<IAMCameraControl*, int, int*, int*, HRESULT>)lpVtbl[5])((IAMCameraControl*)Unsafe.AsPointer(ref this), Property, lValue, Flags);

    static void IVTable<IAMCameraControl, Vtbl>.PopulateVTable(Vtbl* vtable)
    {
        vtable->GetRange_4 = &GetRange;
        vtable->Set_5 = &Set;
        vtable->Get_6 = &Get;
    }

    static ref readonly Guid IComIID.Guid => ref IID_Guid;
}

internal unsafe partial struct IAMVideoProcAmp
{
    internal HRESULT QueryInterface(Guid* riid, void** ppvObject)
        => ((delegate* unmanaged[Stdcall]<IAMVideoProcAmp*, Guid*, void**, HRESULT>)lpVtbl[0])((IAMVideoProcAmp*)Unsafe.AsPointer(ref this), riid, ppvObject);

    internal uint AddRef()
        => ((delegate* unmanaged[Stdcall]<IAMVideoProcAmp*, uint>)lpVtbl[1])((IAMVideoProcAmp*)Unsafe.AsPointer(ref this));

    internal uint Release()
        => ((delegate* unmanaged[Stdcall]<IAMVideoProcAmp*, uint>)lpVtbl[2])((IAMVideoProcAmp*)Unsafe.AsPointer(ref this));

    internal HRESULT GetRange(int Property, int* pMin, int* pMax, int* pSteppingDelta, int* pDefault, int* pCapsFlags)
        => ((delegate* unmanaged[Stdcall]<IAMVideoProcAmp*, int, int*, int*, int*, int*, int*, HRESULT>)lpVtbl[3])((IAMVideoProcAmp*)Unsafe.AsPointer(ref this), Property, pMin, pMax, pSteppingDelta, pDefault, pCapsFlags);

    internal HRESULT Set(int Property, int lValue, int Flags)
        => ((delegate* unmanaged[Stdcall]<IAMVideoProcAmp*, int, int, int, HRESULT>)lpVtbl[4])((IAMVideoProcAmp*)Unsafe.AsPointer(ref this), Property, lValue, Flags);

    internal HRESULT Get(int Property, int* lValue, int* Flags)
        => ((delegate* unmanaged[Stdcall]<IAMVideoProcAmp*, int, int*, int*, HRESULT>)lpVtbl[5])((IAMVideoProcAmp*)Unsafe.AsPointer(ref this), Property, lValue, Flags);

    static void IVTable<IAMVideoProcAmp, Vtbl>.PopulateVTable(Vtbl* vtable)
    {
        vtable->GetRange_4 = &GetRange;
        vtable->Set_5 = &Set;
        vtable->Get_6 = &Get;
    }

    static ref readonly Guid IComIID.Guid => ref IID_Guid;
}

internal unsafe partial struct ICreateDevEnum
{
    internal HRESULT QueryInterface(Guid* riid, void** ppvObject)
        => ((delegate* unmanaged[Stdcall]<ICreateDevEnum*, Guid*, void**, HRESULT>)lpVtbl[0])((ICreateDevEnum*)Unsafe.AsPointer(ref this), riid, ppvObject);

    internal uint AddRef()
        => ((delegate* unmanaged[Stdcall]<ICreateDevEnum*, uint>)lpVtbl[1])((ICreateDevEnum*)Unsafe.AsPointer(ref this));

    internal uint Release()
        => ((delegate* unmanaged[Stdcall]<ICreateDevEnum*, uint>)lpVtbl[2])((ICreateDevEnum*)Unsafe.AsPointer(ref this));

    /// <summary>S_FALSE with a null enumerator when the category holds no device.</summary>
    internal HRESULT CreateClassEnumerator(Guid* clsidDeviceClass, IEnumMoniker** ppEnumMoniker, uint dwFlags)
        => ((delegate* unmanaged[Stdcall]<ICreateDevEnum*, Guid*, IEnumMoniker**, uint, HRESULT>)lpVtbl[3])((ICreateDevEnum*)Unsafe.AsPointer(ref this), clsidDeviceClass, ppEnumMoniker, dwFlags);

    static void IVTable<ICreateDevEnum, Vtbl>.PopulateVTable(Vtbl* vtable)
    {
        vtable->CreateClassEnumerator_4 = &CreateClassEnumerator;
    }

    static ref readonly Guid IComIID.Guid => ref IID_Guid;
}

internal unsafe partial struct IEnumMediaTypes
{
    internal HRESULT QueryInterface(Guid* riid, void** ppvObject)
        => ((delegate* unmanaged[Stdcall]<IEnumMediaTypes*, Guid*, void**, HRESULT>)lpVtbl[0])((IEnumMediaTypes*)Unsafe.AsPointer(ref this), riid, ppvObject);

    internal uint AddRef()
        => ((delegate* unmanaged[Stdcall]<IEnumMediaTypes*, uint>)lpVtbl[1])((IEnumMediaTypes*)Unsafe.AsPointer(ref this));

    internal uint Release()
        => ((delegate* unmanaged[Stdcall]<IEnumMediaTypes*, uint>)lpVtbl[2])((IEnumMediaTypes*)Unsafe.AsPointer(ref this));

    internal HRESULT Next(uint cMediaTypes, AM_MEDIA_TYPE** ppMediaTypes, [Optional] uint* pcFetched)
        => ((delegate* unmanaged[Stdcall]<IEnumMediaTypes*, uint, AM_MEDIA_TYPE**, uint*, HRESULT>)lpVtbl[3])((IEnumMediaTypes*)Unsafe.AsPointer(ref this), cMediaTypes, ppMediaTypes, pcFetched);

    internal HRESULT Skip(uint cMediaTypes)
        => ((delegate* unmanaged[Stdcall]<IEnumMediaTypes*, uint, HRESULT>)lpVtbl[4])((IEnumMediaTypes*)Unsafe.AsPointer(ref this), cMediaTypes);

    internal HRESULT Reset()
        => ((delegate* unmanaged[Stdcall]<IEnumMediaTypes*, HRESULT>)lpVtbl[5])((IEnumMediaTypes*)Unsafe.AsPointer(ref this));

    internal HRESULT Clone(IEnumMediaTypes** ppEnum)
        => ((delegate* unmanaged[Stdcall]<IEnumMediaTypes*, IEnumMediaTypes**, HRESULT>)lpVtbl[6])((IEnumMediaTypes*)Unsafe.AsPointer(ref this), ppEnum);

    static void IVTable<IEnumMediaTypes, Vtbl>.PopulateVTable(Vtbl* vtable)
    {
        vtable->Next_4 = &Next;
        vtable->Skip_5 = &Skip;
        vtable->Reset_6 = &Reset;
        vtable->Clone_7 = &Clone;
    }

    static ref readonly Guid IComIID.Guid => ref IID_Guid;
}

/// <summary>A DirectShow filter; Uvc asks the bound capture filter for its camera interfaces.</summary>
[Guid("56A86895-0AD4-11CE-B03A-0020AF0BA770")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal unsafe partial struct IBaseFilter : IComIID
{
    private void** lpVtbl;

    internal static readonly Guid IID_Guid = new(0x56A86895, 0x0AD4, 0x11CE, 0xB0, 0x3A, 0x00, 0x20, 0xAF, 0x0B, 0xA7, 0x70);

    static ref readonly Guid IComIID.Guid => ref IID_Guid;

    [OverloadResolutionPriority(1)]
    internal HRESULT QueryInterface(in Guid riid, out void* ppvObject)
    {
        fixed (void** ppvObject2 = &ppvObject)
        fixed (Guid* riid2 = &riid)
        return QueryInterface(riid2, ppvObject2);
    }

    internal HRESULT QueryInterface(Guid* riid, void** ppvObject)
        => ((delegate* unmanaged[Stdcall]<IBaseFilter*, Guid*, void**, HRESULT>)lpVtbl[0])((IBaseFilter*)Unsafe.AsPointer(ref this), riid, ppvObject);

    internal uint AddRef()
        => ((delegate* unmanaged[Stdcall]<IBaseFilter*, uint>)lpVtbl[1])((IBaseFilter*)Unsafe.AsPointer(ref this));

    internal uint Release()
        => ((delegate* unmanaged[Stdcall]<IBaseFilter*, uint>)lpVtbl[2])((IBaseFilter*)Unsafe.AsPointer(ref this));

    /// <summary>
    /// The filter as a managed COM interface (Media_DirectShow_IBaseFilter_Extensions). A ComImport
    /// interface lays out only the methods it declares, so those of IPersist and IMediaFilter stand
    /// here again, in their slots, before IBaseFilter's own.
    /// </summary>
    [ComImport]
    [Guid("56A86895-0AD4-11CE-B03A-0020AF0BA770")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface Interface : IMediaFilter.Interface
    {
        [PreserveSig]
        new HRESULT GetClassID(Guid* pClassID);

        [PreserveSig]
        new HRESULT Stop();

        [PreserveSig]
        new HRESULT Pause();

        [PreserveSig]
        new HRESULT Run(long tStart);

        [PreserveSig]
        new HRESULT GetState(uint dwMilliSecsTimeout, FILTER_STATE* State);

        [PreserveSig]
        new HRESULT SetSyncSource([Optional] IReferenceClock* pClock);

        [PreserveSig]
        new HRESULT GetSyncSource(IReferenceClock** pClock);

        [PreserveSig]
        HRESULT EnumPins(IEnumPins** ppEnum);

        [PreserveSig]
        HRESULT FindPin(PCWSTR Id, IPin** ppPin);

        [PreserveSig]
        HRESULT QueryFilterInfo(FILTER_INFO* pInfo);

        [PreserveSig]
        HRESULT JoinFilterGraph([Optional] IFilterGraph* pGraph, [Optional] PCWSTR pName);

        [PreserveSig]
        HRESULT QueryVendorInfo(PWSTR* pVendorInfo);
    }
}

/// <summary>What IBaseFilter.QueryFilterInfo fills in: the filter's name and its graph (AddRef'd).</summary>
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal unsafe partial struct FILTER_INFO
{
    internal __char_128 achName;
    internal IFilterGraph* pGraph;
}

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal enum CameraControlProperty
{
    CameraControl_Pan = 0,
    CameraControl_Tilt = 1,
    CameraControl_Roll = 2,
    CameraControl_Zoom = 3,
    CameraControl_Exposure = 4,
    CameraControl_Iris = 5,
    CameraControl_Focus = 6,
}

[Flags]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal enum CameraControlFlags
{
    CameraControl_Flags_Auto = 1,
    CameraControl_Flags_Manual = 2,
}

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal enum VideoProcAmpProperty
{
    VideoProcAmp_Brightness = 0,
    VideoProcAmp_Contrast = 1,
    VideoProcAmp_Hue = 2,
    VideoProcAmp_Saturation = 3,
    VideoProcAmp_Sharpness = 4,
    VideoProcAmp_Gamma = 5,
    VideoProcAmp_ColorEnable = 6,
    VideoProcAmp_WhiteBalance = 7,
    VideoProcAmp_BacklightCompensation = 8,
    VideoProcAmp_Gain = 9,
}

[Flags]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal enum VideoProcAmpFlags
{
    VideoProcAmp_Flags_Auto = 1,
    VideoProcAmp_Flags_Manual = 2,
}
