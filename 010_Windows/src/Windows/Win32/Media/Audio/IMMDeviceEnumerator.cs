using System;
using System.Runtime.CompilerServices;
using Windows.Win32.Foundation;

namespace Windows.Win32.Media.Audio
{
    [global::System.Runtime.InteropServices.Guid("A95664D2-9614-4F35-A746-DE8DB63617E6")]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows6.0.6000")]
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
    internal unsafe partial struct IMMDeviceEnumerator
    {
        private void** lpVtbl;

        internal uint Release() => ((Vtbl*)lpVtbl)->Release_3((IMMDeviceEnumerator*)Unsafe.AsPointer(ref this));

        internal HRESULT EnumAudioEndpoints(EDataFlow dataFlow, DEVICE_STATE dwStateMask, IMMDeviceCollection** ppDevices) => ((Vtbl*)lpVtbl)->EnumAudioEndpoints_4((IMMDeviceEnumerator*)Unsafe.AsPointer(ref this), dataFlow, dwStateMask, ppDevices);

        internal HRESULT GetDefaultAudioEndpoint(EDataFlow dataFlow, ERole role, IMMDevice** ppEndpoint) => ((Vtbl*)lpVtbl)->GetDefaultAudioEndpoint_5((IMMDeviceEnumerator*)Unsafe.AsPointer(ref this), dataFlow, role, ppEndpoint);

        internal HRESULT GetDevice(PCWSTR pwstrId, IMMDevice** ppDevice) => ((Vtbl*)lpVtbl)->GetDevice_6((IMMDeviceEnumerator*)Unsafe.AsPointer(ref this), pwstrId, ppDevice);

        /// <inheritdoc cref="GetDevice(PCWSTR, IMMDevice**)"/>
        [OverloadResolutionPriority(1)]
        internal HRESULT GetDevice(string pwstrId, IMMDevice** ppDevice)
        {
            fixed (char* pwstrIdLocal = pwstrId)
            {
                return this.GetDevice(pwstrIdLocal, ppDevice);
            }
        }

        internal HRESULT RegisterEndpointNotificationCallback(IMMNotificationClient* pClient) => ((Vtbl*)lpVtbl)->RegisterEndpointNotificationCallback_7((IMMDeviceEnumerator*)Unsafe.AsPointer(ref this), pClient);

        internal static readonly Guid IID_Guid = new Guid(0xA95664D2, 0x9614, 0x4F35, 0xA7, 0x46, 0xDE, 0x8D, 0xB6, 0x36, 0x17, 0xE6);

        internal struct Vtbl
        {
            internal delegate* unmanaged[Stdcall]<IMMDeviceEnumerator*, Guid*, void**, HRESULT> QueryInterface_1;

            internal delegate* unmanaged[Stdcall]<IMMDeviceEnumerator*, uint> AddRef_2;

            internal delegate* unmanaged[Stdcall]<IMMDeviceEnumerator*, uint> Release_3;

            internal delegate* unmanaged[Stdcall]<IMMDeviceEnumerator*, EDataFlow, DEVICE_STATE, IMMDeviceCollection**, HRESULT> EnumAudioEndpoints_4;

            internal delegate* unmanaged[Stdcall]<IMMDeviceEnumerator*, EDataFlow, ERole, IMMDevice**, HRESULT> GetDefaultAudioEndpoint_5;

            internal delegate* unmanaged[Stdcall]<IMMDeviceEnumerator*, PCWSTR, IMMDevice**, HRESULT> GetDevice_6;

            internal delegate* unmanaged[Stdcall]<IMMDeviceEnumerator*, IMMNotificationClient*, HRESULT> RegisterEndpointNotificationCallback_7;

            internal delegate* unmanaged[Stdcall]<IMMDeviceEnumerator*, IMMNotificationClient*, HRESULT> UnregisterEndpointNotificationCallback_8;
        }
    }
}
