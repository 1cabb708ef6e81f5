namespace Windows;

/// <summary>
/// Device property names as AQS queries and DeviceInformation properties take them.
/// </summary>
internal static class Properties
{
    internal const string System_Devices_Present = "System.Devices.Present";
    internal const string System_Devices_ClassGuid = "System.Devices.ClassGuid";
    internal const string System_Devices_DeviceInstanceId = "System.Devices.DeviceInstanceId";
    internal const string System_Devices_ContainerId = "System.Devices.ContainerId";
}
