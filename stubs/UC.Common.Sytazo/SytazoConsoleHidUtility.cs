// Stand-in for UC.Common.Sytazo.SytazoConsoleHidUtility, the HID control of the Sytazo console box (device protocol
// not here). No protocol bytes: a request answers from the device path's SytazoDeviceState, or with defaultValue
// when the device has nothing to answer. DeviceProperties holds the Windows device property names of its queries.
namespace UC.Common.Sytazo;

public static class SytazoConsoleHidUtility
{
    public static Task<T> HidControlRequestAsync<T>(string path, byte reqCmd, byte reqSubCmd, byte respCmd, byte respSubCmd,
        Func<ReadOnlyMemory<byte>, T> parse, T defaultValue)
    {
        var data = SytazoDeviceState.Of(path).Request(reqCmd, reqSubCmd, null);
        return Task.FromResult(data.IsEmpty ? defaultValue : parse(data));
    }

    /// <summary>Windows device property names (AQS) used to find the console's interfaces.</summary>
    public static class DeviceProperties
    {
        public const string EnabledSystemPropertyName = "System.Devices.InterfaceEnabled";
        public const string InterfaceClassGuidSystemPropertyName = "System.Devices.InterfaceClassGuid";
        public const string DeviceInstanceIdSystemPropertyName = "System.Devices.DeviceInstanceId";
        public const string ContainerIdSystemPropertyName = "System.Devices.ContainerId";
        public const string InstanceIdSystemPropertyName = "System.Devices.DeviceInstanceId";
        public const string BooleanTrueString = "System.StructuredQueryType.Boolean#True";
        public const string HidUsagePageProperty = "System.DeviceInterface.Hid.UsagePage";
        public const string HidUsageIdProperty = "System.DeviceInterface.Hid.UsageId";
    }
}
