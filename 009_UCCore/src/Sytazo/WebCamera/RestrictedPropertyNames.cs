namespace UC.Core.Sytazo.WebCamera;

/// <summary>
/// Device property names and values as AQS queries and DeviceInformation properties take them.
/// </summary>
internal static class RestrictedPropertyNames
{
    public const string DeviceInterfaceEnabled = "System.Devices.InterfaceEnabled";
    public const string DeviceInterfaceClassGuid = "System.Devices.InterfaceClassGuid";
    public const string DeviceInterfaceHidUsagePage = "System.DeviceInterface.Hid.UsagePage";
    public const string DeviceInstanceId = "System.Devices.DeviceInstanceId";
    public const string ContainerId = "System.Devices.ContainerId";
    public const string DevicePresent = "System.Devices.Present";
    public const string DeviceClassGuid = "System.Devices.ClassGuid";
    public const string DeviceChildren = "System.Devices.Children";
    public const string Boolean_True = "System.StructuredQueryType.Boolean#True";
}
