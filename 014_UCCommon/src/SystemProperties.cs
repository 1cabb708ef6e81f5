namespace UC.Common;

/// <summary>Windows property names for AQS device queries and DeviceInformation properties.</summary>
public static class SystemProperties
{
    public static class System
    {
        public static class Devices
        {
            public const string Children = "System.Devices.Children";
            public const string ClassGuid = "System.Devices.ClassGuid";
            public const string ContainerId = "System.Devices.ContainerId";
            public const string DeviceInstanceId = "System.Devices.DeviceInstanceId";
            public const string InterfaceClassGuid = "System.Devices.InterfaceClassGuid";
            public const string InterfaceEnabled = "System.Devices.InterfaceEnabled";
            public const string Present = "System.Devices.Present";
        }
    }
}
