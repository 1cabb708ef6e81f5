// Stand-in for LibJabra, the wrapper of the native Jabra device library (libjabra), which NuGet does not serve.
// No Jabra device is attached here: the library starts, reports its first scan as done, lists no devices, and
// answers every device call with JABRA_DEVICE_UNKNOWN.
using System.Runtime.InteropServices;

public static class LibJabra
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void FirstScanForDevicesDoneFunc();

    public enum Jabra_ReturnCode
    {
        JABRA_OK = 0,
        JABRA_DEVICE_UNKNOWN = 1,
        JABRA_NOT_INITIALIZED = 2,
    }

    public enum Jabra_VideoMode
    {
        FullScreen = 0,
        IntelligentZoom = 1,
        ActiveSpeaker = 2,
    }

    public enum Jabra_PTZPreset
    {
        Preset1 = 0,
        Preset2 = 1,
        Preset3 = 2,
    }

    public sealed class JabraDevice(ushort deviceId, string serialNumber)
    {
        public ushort DeviceID { get; } = deviceId;

        public string SerialNumber { get; } = serialNumber;
    }

    private static string? s_appId;
    private static bool s_initialized;

    public static void Jabra_SetAppID(string appId) => s_appId = appId;

    public static bool Jabra_InitializeV2(FirstScanForDevicesDoneFunc firstScanDone, IntPtr attachedFunc, IntPtr removedFunc,
        IntPtr buttonFunc, IntPtr buttonDataFunc, bool nonJabraDevices, IntPtr config)
    {
        if (string.IsNullOrEmpty(s_appId))
        {
            return false;
        }

        s_initialized = true;
        firstScanDone();
        return true;
    }

    public static IEnumerable<JabraDevice> GetAttachedJabraDevices() => [];

    private static Jabra_ReturnCode DeviceCall(ushort deviceId)
        => s_initialized ? Jabra_ReturnCode.JABRA_DEVICE_UNKNOWN : Jabra_ReturnCode.JABRA_NOT_INITIALIZED;

    public static Jabra_ReturnCode Jabra_GetVideoMode(ushort deviceId, out Jabra_VideoMode mode)
    {
        mode = default;
        return DeviceCall(deviceId);
    }

    public static Jabra_ReturnCode Jabra_SetVideoMode(ushort deviceId, Jabra_VideoMode mode) => DeviceCall(deviceId);

    public static Jabra_ReturnCode Jabra_GetIntelligentZoomLatency(ushort deviceId, out int latency)
    {
        latency = 0;
        return DeviceCall(deviceId);
    }

    public static Jabra_ReturnCode Jabra_SetIntelligentZoomLatency(ushort deviceId, int latency) => DeviceCall(deviceId);

    public static Jabra_ReturnCode Jabra_IsCameraStreaming(ushort deviceId, ref bool isStreaming) => DeviceCall(deviceId);

    public static Jabra_ReturnCode Jabra_ApplyPTZPreset(ushort deviceId, Jabra_PTZPreset preset) => DeviceCall(deviceId);

    public static Jabra_ReturnCode Jabra_StorePTZPreset(ushort deviceId, Jabra_PTZPreset preset) => DeviceCall(deviceId);
}
