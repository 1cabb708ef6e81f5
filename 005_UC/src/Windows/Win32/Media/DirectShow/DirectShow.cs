using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Windows.Win32.Foundation;
using Windows.Win32.Media.MediaFoundation;
using Windows.Win32.System.Com;

namespace Windows.Win32.Media.DirectShow {

    [Guid("C6E13370-30AC-11D0-A18C-00A0C9118956")]
    [SupportedOSPlatform("windows5.0")]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal unsafe partial struct IAMCameraControl : IVTable<IAMCameraControl, IAMCameraControl.Vtbl>, IVTable, IComIID {
        private void** lpVtbl;

        [OverloadResolutionPriority(1)]
        internal HRESULT QueryInterface(in Guid riid, out void* ppvObject) {
            fixed (void** ppvObject2 = &ppvObject)
            fixed (Guid* riid2 = &riid)
            return QueryInterface(riid2, ppvObject2);
        }

        [OverloadResolutionPriority(1)]
        internal HRESULT GetRange(int Property, out int pMin, out int pMax, out int pSteppingDelta, out int pDefault, out int pCapsFlags) {
            fixed (int* pMin2 = &pMin)
            fixed (int* pMax2 = &pMax)
            fixed (int* pSteppingDelta2 = &pSteppingDelta)
            fixed (int* pDefault2 = &pDefault)
            fixed (int* pCapsFlags2 = &pCapsFlags)
            return GetRange(Property, pMin2, pMax2, pSteppingDelta2, pDefault2, pCapsFlags2);
        }

        [UnmanagedCallersOnly(CallConvs = [typeof(CallConvStdcall)])]
        private static HRESULT GetRange(IAMCameraControl* pThis, int Property, int* pMin, int* pMax, int* pSteppingDelta, int* pDefault, int* pCapsFlags) {
            try {
                var __hr = ComHelpers.UnwrapCCW<IAMCameraControl, Interface>(pThis, out var __ccw);
                if (__hr.Failed) return __hr;
                return __ccw.GetRange(Property, pMin, pMax, pSteppingDelta, pDefault, pCapsFlags);
            }
            catch(Exception __exception) {
                return (HRESULT)__exception.HResult;
            }
        }

        [UnmanagedCallersOnly(CallConvs = [typeof(CallConvStdcall)])]
        private static HRESULT Set(IAMCameraControl* pThis, int Property, int lValue, int Flags) {
            try {
                var __hr = ComHelpers.UnwrapCCW<IAMCameraControl, Interface>(pThis, out var __ccw);
                if (__hr.Failed) return __hr;
                return __ccw.Set(Property, lValue, Flags);
            }
            catch(Exception __exception) {
                return (HRESULT)__exception.HResult;
            }
        }

        [OverloadResolutionPriority(1)]
        internal HRESULT Get(int Property, out int lValue, out int Flags) {
            fixed (int* lValue2 = &lValue)
            fixed (int* Flags2 = &Flags)
            return Get(Property, lValue2, Flags2);
        }

        [UnmanagedCallersOnly(CallConvs = [typeof(CallConvStdcall)])]
        private static HRESULT Get(IAMCameraControl* pThis, int Property, int* lValue, int* Flags) {
            try {
                var __hr = ComHelpers.UnwrapCCW<IAMCameraControl, Interface>(pThis, out var __ccw);
                if (__hr.Failed) return __hr;
                return __ccw.Get(Property, lValue, Flags);
            }
            catch(Exception __exception) {
                return (HRESULT)__exception.HResult;
            }
        }
        internal static readonly Guid IID_Guid = new(3336647536u, 12460, 4560, 161, 140, 0, 160, 201, 17, 137, 86);

        [ComImport]
        [Guid("C6E13370-30AC-11D0-A18C-00A0C9118956")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [SupportedOSPlatform("windows5.0")]
        internal interface Interface {
            [PreserveSig]
            HRESULT GetRange(int Property, int* pMin, int* pMax, int* pSteppingDelta, int* pDefault, int* pCapsFlags);

            [PreserveSig]
            HRESULT Set(int Property, int lValue, int Flags);

            [PreserveSig]
            HRESULT Get(int Property, int* lValue, int* Flags);
        }

        internal struct Vtbl {
            internal delegate* unmanaged[Stdcall]<IAMCameraControl*, Guid*, void**, HRESULT> QueryInterface_1;
            internal delegate* unmanaged[Stdcall]<IAMCameraControl*, uint> AddRef_2;
            internal delegate* unmanaged[Stdcall]<IAMCameraControl*, uint> Release_3;
            internal delegate* unmanaged[Stdcall]<IAMCameraControl*, int, int*, int*, int*, int*, int*, HRESULT> GetRange_4;
            internal delegate* unmanaged[Stdcall]<IAMCameraControl*, int, int, int, HRESULT> Set_5;
            internal delegate* unmanaged[Stdcall]<IAMCameraControl*, int, int*, int*, HRESULT> Get_6;
        }

        internal HRESULT QueryInterface<T>(out T* ppv) where T : unmanaged {
            var __guid = typeof(T).GUID;
            void* __ppv = null;
            var __hr = this.QueryInterface(&__guid, &__ppv);
            ppv = __hr.Succeeded ? (T*)__ppv : null;
            return __hr;
        }
    }
}
namespace Windows.Win32.Media.DirectShow {

    [Guid("C6E13360-30AC-11D0-A18C-00A0C9118956")]
    [SupportedOSPlatform("windows5.0")]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal unsafe partial struct IAMVideoProcAmp : IVTable<IAMVideoProcAmp, IAMVideoProcAmp.Vtbl>, IVTable, IComIID {
        private void** lpVtbl;

        [OverloadResolutionPriority(1)]
        internal HRESULT QueryInterface(in Guid riid, out void* ppvObject) {
            fixed (void** ppvObject2 = &ppvObject)
            fixed (Guid* riid2 = &riid)
            return QueryInterface(riid2, ppvObject2);
        }

        [OverloadResolutionPriority(1)]
        internal HRESULT GetRange(int Property, out int pMin, out int pMax, out int pSteppingDelta, out int pDefault, out int pCapsFlags) {
            fixed (int* pMin2 = &pMin)
            fixed (int* pMax2 = &pMax)
            fixed (int* pSteppingDelta2 = &pSteppingDelta)
            fixed (int* pDefault2 = &pDefault)
            fixed (int* pCapsFlags2 = &pCapsFlags)
            return GetRange(Property, pMin2, pMax2, pSteppingDelta2, pDefault2, pCapsFlags2);
        }

        [UnmanagedCallersOnly(CallConvs = [typeof(CallConvStdcall)])]
        private static HRESULT GetRange(IAMVideoProcAmp* pThis, int Property, int* pMin, int* pMax, int* pSteppingDelta, int* pDefault, int* pCapsFlags) {
            try {
                var __hr = ComHelpers.UnwrapCCW<IAMVideoProcAmp, Interface>(pThis, out var __ccw);
                if (__hr.Failed) return __hr;
                return __ccw.GetRange(Property, pMin, pMax, pSteppingDelta, pDefault, pCapsFlags);
            }
            catch(Exception __exception) {
                return (HRESULT)__exception.HResult;
            }
        }

        [UnmanagedCallersOnly(CallConvs = [typeof(CallConvStdcall)])]
        private static HRESULT Set(IAMVideoProcAmp* pThis, int Property, int lValue, int Flags) {
            try {
                var __hr = ComHelpers.UnwrapCCW<IAMVideoProcAmp, Interface>(pThis, out var __ccw);
                if (__hr.Failed) return __hr;
                return __ccw.Set(Property, lValue, Flags);
            }
            catch(Exception __exception) {
                return (HRESULT)__exception.HResult;
            }
        }

        [OverloadResolutionPriority(1)]
        internal HRESULT Get(int Property, out int lValue, out int Flags) {
            fixed (int* lValue2 = &lValue)
            fixed (int* Flags2 = &Flags)
            return Get(Property, lValue2, Flags2);
        }

        [UnmanagedCallersOnly(CallConvs = [typeof(CallConvStdcall)])]
        private static HRESULT Get(IAMVideoProcAmp* pThis, int Property, int* lValue, int* Flags) {
            try {
                var __hr = ComHelpers.UnwrapCCW<IAMVideoProcAmp, Interface>(pThis, out var __ccw);
                if (__hr.Failed) return __hr;
                return __ccw.Get(Property, lValue, Flags);
            }
            catch(Exception __exception) {
                return (HRESULT)__exception.HResult;
            }
        }
        internal static readonly Guid IID_Guid = new(3336647520u, 12460, 4560, 161, 140, 0, 160, 201, 17, 137, 86);

        [ComImport]
        [Guid("C6E13360-30AC-11D0-A18C-00A0C9118956")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [SupportedOSPlatform("windows5.0")]
        internal interface Interface {
            [PreserveSig]
            HRESULT GetRange(int Property, int* pMin, int* pMax, int* pSteppingDelta, int* pDefault, int* pCapsFlags);

            [PreserveSig]
            HRESULT Set(int Property, int lValue, int Flags);

            [PreserveSig]
            HRESULT Get(int Property, int* lValue, int* Flags);
        }

        internal struct Vtbl {
            internal delegate* unmanaged[Stdcall]<IAMVideoProcAmp*, Guid*, void**, HRESULT> QueryInterface_1;
            internal delegate* unmanaged[Stdcall]<IAMVideoProcAmp*, uint> AddRef_2;
            internal delegate* unmanaged[Stdcall]<IAMVideoProcAmp*, uint> Release_3;
            internal delegate* unmanaged[Stdcall]<IAMVideoProcAmp*, int, int*, int*, int*, int*, int*, HRESULT> GetRange_4;
            internal delegate* unmanaged[Stdcall]<IAMVideoProcAmp*, int, int, int, HRESULT> Set_5;
            internal delegate* unmanaged[Stdcall]<IAMVideoProcAmp*, int, int*, int*, HRESULT> Get_6;
        }

        internal HRESULT QueryInterface<T>(out T* ppv) where T : unmanaged {
            var __guid = typeof(T).GUID;
            void* __ppv = null;
            var __hr = this.QueryInterface(&__guid, &__ppv);
            ppv = __hr.Succeeded ? (T*)__ppv : null;
            return __hr;
        }
    }
}
namespace Windows.Win32.Media.DirectShow {

    [Guid("29840822-5B84-11D0-BD3B-00A0C911CE86")]
    [SupportedOSPlatform("windows5.0")]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal unsafe partial struct ICreateDevEnum : IVTable<ICreateDevEnum, ICreateDevEnum.Vtbl>, IVTable, IComIID {
        private void** lpVtbl;

        [OverloadResolutionPriority(1)]
        internal HRESULT QueryInterface(in Guid riid, out void* ppvObject) {
            fixed (void** ppvObject2 = &ppvObject)
            fixed (Guid* riid2 = &riid)
            return QueryInterface(riid2, ppvObject2);
        }

        [OverloadResolutionPriority(1)]
        internal HRESULT CreateClassEnumerator(in Guid clsidDeviceClass, IEnumMoniker** ppEnumMoniker, uint dwFlags) {
            fixed (Guid* clsidDeviceClass2 = &clsidDeviceClass)
            return CreateClassEnumerator(clsidDeviceClass2, ppEnumMoniker, dwFlags);
        }

        [UnmanagedCallersOnly(CallConvs = [typeof(CallConvStdcall)])]
        private static HRESULT CreateClassEnumerator(ICreateDevEnum* pThis, Guid* clsidDeviceClass, IEnumMoniker** ppEnumMoniker, uint dwFlags) {
            try {
                var __hr = ComHelpers.UnwrapCCW<ICreateDevEnum, Interface>(pThis, out var __ccw);
                if (__hr.Failed) return __hr;
                return __ccw.CreateClassEnumerator(clsidDeviceClass, ppEnumMoniker, dwFlags);
            }
            catch(Exception __exception) {
                return (HRESULT)__exception.HResult;
            }
        }
        internal static readonly Guid IID_Guid = new(696518690, 23428, 4560, 189, 59, 0, 160, 201, 17, 206, 134);

        [ComImport]
        [Guid("29840822-5B84-11D0-BD3B-00A0C911CE86")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [SupportedOSPlatform("windows5.0")]
        internal interface Interface {
            [PreserveSig]
            HRESULT CreateClassEnumerator(Guid* clsidDeviceClass, IEnumMoniker** ppEnumMoniker, uint dwFlags);
        }

        internal struct Vtbl {
            internal delegate* unmanaged[Stdcall]<ICreateDevEnum*, Guid*, void**, HRESULT> QueryInterface_1;
            internal delegate* unmanaged[Stdcall]<ICreateDevEnum*, uint> AddRef_2;
            internal delegate* unmanaged[Stdcall]<ICreateDevEnum*, uint> Release_3;
            internal delegate* unmanaged[Stdcall]<ICreateDevEnum*, Guid*, IEnumMoniker**, uint, HRESULT> CreateClassEnumerator_4;
        }

        internal HRESULT QueryInterface<T>(out T* ppv) where T : unmanaged {
            var __guid = typeof(T).GUID;
            void* __ppv = null;
            var __hr = this.QueryInterface(&__guid, &__ppv);
            ppv = __hr.Succeeded ? (T*)__ppv : null;
            return __hr;
        }
    }
}
namespace Windows.Win32.Media.DirectShow {

    [Guid("89C31040-846B-11CE-97D3-00AA0055595A")]
    [SupportedOSPlatform("windows5.0")]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal unsafe partial struct IEnumMediaTypes : IVTable<IEnumMediaTypes, IEnumMediaTypes.Vtbl>, IVTable, IComIID {
        private void** lpVtbl;

        [OverloadResolutionPriority(1)]
        internal HRESULT QueryInterface(in Guid riid, out void* ppvObject) {
            fixed (void** ppvObject2 = &ppvObject)
            fixed (Guid* riid2 = &riid)
            return QueryInterface(riid2, ppvObject2);
        }

        [OverloadResolutionPriority(1)]
        internal HRESULT Next(uint cMediaTypes, AM_MEDIA_TYPE** ppMediaTypes, out uint pcFetched) {
            fixed (uint* pcFetched2 = &pcFetched)
            return Next(cMediaTypes, ppMediaTypes, pcFetched2);
        }

        internal HRESULT Next(uint cMediaTypes, AM_MEDIA_TYPE** ppMediaTypes) {
            var __result = Next(cMediaTypes, ppMediaTypes, null);

            return __result;
        }

        [UnmanagedCallersOnly(CallConvs = [typeof(CallConvStdcall)])]
        private static HRESULT Next(IEnumMediaTypes* pThis, uint cMediaTypes, AM_MEDIA_TYPE** ppMediaTypes, [Optional] uint* pcFetched) {
            try {
                var __hr = ComHelpers.UnwrapCCW<IEnumMediaTypes, Interface>(pThis, out var __ccw);
                if (__hr.Failed) return __hr;
                return __ccw.Next(cMediaTypes, ppMediaTypes, pcFetched);
            }
            catch(Exception __exception) {
                return (HRESULT)__exception.HResult;
            }
        }

        [UnmanagedCallersOnly(CallConvs = [typeof(CallConvStdcall)])]
        private static HRESULT Skip(IEnumMediaTypes* pThis, uint cMediaTypes) {
            try {
                var __hr = ComHelpers.UnwrapCCW<IEnumMediaTypes, Interface>(pThis, out var __ccw);
                if (__hr.Failed) return __hr;
                return __ccw.Skip(cMediaTypes);
            }
            catch(Exception __exception) {
                return (HRESULT)__exception.HResult;
            }
        }

        [UnmanagedCallersOnly(CallConvs = [typeof(CallConvStdcall)])]
        private static HRESULT Reset(IEnumMediaTypes* pThis) {
            try {
                var __hr = ComHelpers.UnwrapCCW<IEnumMediaTypes, Interface>(pThis, out var __ccw);
                if (__hr.Failed) return __hr;
                return __ccw.Reset();
            }
            catch(Exception __exception) {
                return (HRESULT)__exception.HResult;
            }
        }

        [UnmanagedCallersOnly(CallConvs = [typeof(CallConvStdcall)])]
        private static HRESULT Clone(IEnumMediaTypes* pThis, IEnumMediaTypes** ppEnum) {
            try {
                var __hr = ComHelpers.UnwrapCCW<IEnumMediaTypes, Interface>(pThis, out var __ccw);
                if (__hr.Failed) return __hr;
                return __ccw.Clone(ppEnum);
            }
            catch(Exception __exception) {
                return (HRESULT)__exception.HResult;
            }
        }
        internal static readonly Guid IID_Guid = new(2311262272u, 33899, 4558, 151, 211, 0, 170, 0, 85, 89, 90);

        [ComImport]
        [Guid("89C31040-846B-11CE-97D3-00AA0055595A")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [SupportedOSPlatform("windows5.0")]
        internal interface Interface {
            [PreserveSig]
            HRESULT Next(uint cMediaTypes, AM_MEDIA_TYPE** ppMediaTypes, [Optional] uint* pcFetched);

            [PreserveSig]
            HRESULT Skip(uint cMediaTypes);

            [PreserveSig]
            HRESULT Reset();

            [PreserveSig]
            HRESULT Clone(IEnumMediaTypes** ppEnum);
        }

        internal struct Vtbl {
            internal delegate* unmanaged[Stdcall]<IEnumMediaTypes*, Guid*, void**, HRESULT> QueryInterface_1;
            internal delegate* unmanaged[Stdcall]<IEnumMediaTypes*, uint> AddRef_2;
            internal delegate* unmanaged[Stdcall]<IEnumMediaTypes*, uint> Release_3;
            internal delegate* unmanaged[Stdcall]<IEnumMediaTypes*, uint, AM_MEDIA_TYPE**, uint*, HRESULT> Next_4;
            internal delegate* unmanaged[Stdcall]<IEnumMediaTypes*, uint, HRESULT> Skip_5;
            internal delegate* unmanaged[Stdcall]<IEnumMediaTypes*, HRESULT> Reset_6;
            internal delegate* unmanaged[Stdcall]<IEnumMediaTypes*, IEnumMediaTypes**, HRESULT> Clone_7;
        }

        internal HRESULT QueryInterface<T>(out T* ppv) where T : unmanaged {
            var __guid = typeof(T).GUID;
            void* __ppv = null;
            var __hr = this.QueryInterface(&__guid, &__ppv);
            ppv = __hr.Succeeded ? (T*)__ppv : null;
            return __hr;
        }
    }
}
