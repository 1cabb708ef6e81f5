namespace UC.Model
{
    /// <summary>
    /// 表示 UC 设备信息。
    /// </summary>
    public sealed class UcDeviceInfo
    {
        public string DeviceId { get; set; } = string.Empty;

        public string DeviceName { get; set; } = string.Empty;

        public string FirmwareVersion { get; set; } = string.Empty;

        public UcDeviceType DeviceType { get; set; }

        public UcDeviceModel DeviceModel { get; set; }

        public UcDeviceFeature DeviceFeature { get; set; }

        public UcManufacturer Manufacturer { get; set; }

        public bool CanLog { get; set; }
    }
}
