namespace Align.Tools.Core;

/// <summary>
/// Windows property names used in AQS device queries.
/// </summary>
public static class Constants
{
    public static class System
    {
        public static class Devices
        {
            public const string InterfaceEnabled = "System.Devices.InterfaceEnabled";
            public const string InterfaceClassGuid = "System.Devices.InterfaceClassGuid";
            public const string DeviceInstanceId = "System.Devices.DeviceInstanceId";
            public const string ContainerId = "System.Devices.ContainerId";

            /// <summary>
            /// The AQS literal for a true boolean property.
            /// </summary>
            public const string BoolTrueValue = "System.StructuredQueryType.Boolean#True";
        }

        public static class DeviceInterface
        {
            public static class Hid
            {
                public const string UsagePage = "System.DeviceInterface.Hid.UsagePage";
                public const string UsageId = "System.DeviceInterface.Hid.UsageId";
            }
        }
    }
}
