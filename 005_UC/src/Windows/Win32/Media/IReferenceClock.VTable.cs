// Hand-written in the shape the CsWin32 generator gives this type (the generator is not served
// here): the other half of IReferenceClock.cs (the calls through its vtable that its wrappers make,
// PopulateVTable, the interface ID).
using System;
using System.Runtime.CompilerServices;
using Windows.Win32.Foundation;

namespace Windows.Win32.Media;

internal unsafe partial struct IReferenceClock
{
    internal HRESULT QueryInterface(Guid* riid, void** ppvObject)
        => ((delegate* unmanaged[Stdcall]<IReferenceClock*, Guid*, void**, HRESULT>)lpVtbl[0])((IReferenceClock*)Unsafe.AsPointer(ref this), riid, ppvObject);

    internal HRESULT GetTime(long* pTime)
        => ((delegate* unmanaged[Stdcall]<IReferenceClock*, long*, HRESULT>)lpVtbl[3])((IReferenceClock*)Unsafe.AsPointer(ref this), pTime);

    internal HRESULT AdviseTime(long baseTime, long streamTime, HANDLE hEvent, nuint* pdwAdviseCookie)
        => ((delegate* unmanaged[Stdcall]<IReferenceClock*, long, long, HANDLE, nuint*, HRESULT>)lpVtbl[4])((IReferenceClock*)Unsafe.AsPointer(ref this), baseTime, streamTime, hEvent, pdwAdviseCookie);

    internal HRESULT AdvisePeriodic(long startTime, long periodTime, HANDLE hSemaphore, nuint* pdwAdviseCookie)
        => ((delegate* unmanaged[Stdcall]<IReferenceClock*, long, long, HANDLE, nuint*, HRESULT>)lpVtbl[5])((IReferenceClock*)Unsafe.AsPointer(ref this), startTime, periodTime, hSemaphore, pdwAdviseCookie);

    static void IVTable<IReferenceClock, Vtbl>.PopulateVTable(Vtbl* vtable)
    {
        vtable->GetTime_4 = &GetTime;
        vtable->AdviseTime_5 = &AdviseTime;
        vtable->AdvisePeriodic_6 = &AdvisePeriodic;
        vtable->Unadvise_7 = &Unadvise;
    }

    static ref readonly Guid IComIID.Guid => ref IID_Guid;
}
