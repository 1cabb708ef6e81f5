// Stand-in for the Core Audio part of the Vanara.PInvoke.CoreAudio package, which NuGet does not serve
// here: the COM interop declarations of the Windows audio endpoint API (MMDevAPI) that UC.CoreAudio
// calls, written from their callers. On Windows they bind to the real COM objects; elsewhere creating
// MMDeviceEnumerator fails.
using System;
using System.Runtime.InteropServices;
using static Vanara.PInvoke.Ole32;
using static Vanara.PInvoke.PropSys;

namespace Vanara.PInvoke;

public static partial class CoreAudio
{
    public enum EDataFlow
    {
        eRender,
        eCapture,
        eAll,
        EDataFlow_enum_count,
    }

    public enum ERole
    {
        eConsole,
        eMultimedia,
        eCommunications,
        ERole_enum_count,
    }

    [Flags]
    public enum DEVICE_STATE : uint
    {
        DEVICE_STATE_ACTIVE = 0x1,
        DEVICE_STATE_DISABLED = 0x2,
        DEVICE_STATE_NOTPRESENT = 0x4,
        DEVICE_STATE_UNPLUGGED = 0x8,
        DEVICE_STATEMASK_ALL = 0xF,
    }

    /// <summary>The system's audio endpoint enumerator; cast an instance to <see cref="IMMDeviceEnumerator"/>.</summary>
    [ComImport, Guid("BCDE0395-E52F-467C-8E3D-C4579291692E"), ClassInterface(ClassInterfaceType.None)]
    public class MMDeviceEnumerator
    {
    }

    [ComImport, Guid("A95664D2-9614-4F35-A746-DE8DB63617E6"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMMDeviceEnumerator
    {
        IMMDeviceCollection? EnumAudioEndpoints(EDataFlow dataFlow, DEVICE_STATE dwStateMask);

        IMMDevice? GetDefaultAudioEndpoint(EDataFlow dataFlow, ERole role);

        IMMDevice? GetDevice([MarshalAs(UnmanagedType.LPWStr)] string pwstrId);

        void RegisterEndpointNotificationCallback(IMMNotificationClient pClient);

        void UnregisterEndpointNotificationCallback(IMMNotificationClient pClient);
    }

    [ComImport, Guid("0BD7A1BE-7A1A-44DB-8397-CC5392387B5E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMMDeviceCollection
    {
        uint GetCount();

        [PreserveSig]
        HRESULT Item(uint nDevice, out IMMDevice? ppDevice);
    }

    [ComImport, Guid("D666063F-1587-4E43-81F1-B948E807363F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMMDevice
    {
        void Activate(in Guid iid, uint dwClsCtx, IntPtr pActivationParams, [MarshalAs(UnmanagedType.IUnknown)] out object ppInterface);

        IPropertyStore? OpenPropertyStore(STGM stgmAccess);

        /// <summary>The endpoint id; the marshaller frees the native string.</summary>
        [return: MarshalAs(UnmanagedType.LPWStr)]
        string GetId();

        DEVICE_STATE GetState();
    }

    [ComImport, Guid("1BE09788-6894-4089-8586-9A2A6C265AC5"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMMEndpoint
    {
        EDataFlow GetDataFlow();
    }

    /// <summary>The callbacks of endpoint changes; implemented by the caller.</summary>
    [ComImport, Guid("7991EEC9-7E89-4D85-8390-6C703CEC60C0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMMNotificationClient
    {
        [PreserveSig]
        HRESULT OnDeviceStateChanged([MarshalAs(UnmanagedType.LPWStr)] string pwstrDeviceId, DEVICE_STATE dwNewState);

        [PreserveSig]
        HRESULT OnDeviceAdded([MarshalAs(UnmanagedType.LPWStr)] string pwstrDeviceId);

        [PreserveSig]
        HRESULT OnDeviceRemoved([MarshalAs(UnmanagedType.LPWStr)] string pwstrDeviceId);

        [PreserveSig]
        HRESULT OnDefaultDeviceChanged(EDataFlow flow, ERole role, [MarshalAs(UnmanagedType.LPWStr)] string pwstrDefaultDeviceId);

        [PreserveSig]
        HRESULT OnPropertyValueChanged([MarshalAs(UnmanagedType.LPWStr)] string pwstrDeviceId, PROPERTYKEY key);
    }

    /// <summary>Volume and mute of one endpoint. Every slot up to GetMute is declared, in vtable order.</summary>
    [ComImport, Guid("5CDF2C82-841E-4546-9722-0CF74078229A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAudioEndpointVolume
    {
        void RegisterControlChangeNotify(IAudioEndpointVolumeCallback pNotify);

        void UnregisterControlChangeNotify(IAudioEndpointVolumeCallback pNotify);

        uint GetChannelCount();

        void SetMasterVolumeLevel(float fLevelDB, in Guid pguidEventContext = default);

        void SetMasterVolumeLevelScalar(float fLevel, in Guid pguidEventContext = default);

        float GetMasterVolumeLevel();

        float GetMasterVolumeLevelScalar();

        void SetChannelVolumeLevel(uint nChannel, float fLevelDB, in Guid pguidEventContext = default);

        void SetChannelVolumeLevelScalar(uint nChannel, float fLevel, in Guid pguidEventContext = default);

        float GetChannelVolumeLevel(uint nChannel);

        float GetChannelVolumeLevelScalar(uint nChannel);

        void SetMute([MarshalAs(UnmanagedType.Bool)] bool bMute, in Guid pguidEventContext = default);

        [return: MarshalAs(UnmanagedType.Bool)]
        bool GetMute();
    }

    /// <summary>The callback of volume changes; implemented by the caller.</summary>
    [ComImport, Guid("657804FA-D6AD-4496-8A60-352752AF4F89"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAudioEndpointVolumeCallback
    {
        /// <summary><paramref name="pNotify"/> points to an <see cref="AUDIO_VOLUME_NOTIFICATION_DATA"/>, valid only during the call.</summary>
        [PreserveSig]
        HRESULT OnNotify(IntPtr pNotify);
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct AUDIO_VOLUME_NOTIFICATION_DATA
    {
        public Guid guidEventContext;

        [MarshalAs(UnmanagedType.Bool)]
        public bool bMuted;

        public float fMasterVolume;

        public uint nChannels;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public float[] afChannelVolumes;
    }

    /// <summary>Activates the interface <typeparamref name="T"/> (a COM interface type) on the endpoint.</summary>
    public static T Activate<T>(this IMMDevice device) where T : class
    {
        const uint CLSCTX_ALL = 0x17;
        device.Activate(typeof(T).GUID, CLSCTX_ALL, IntPtr.Zero, out object activated);
        return (T)activated;
    }
}
