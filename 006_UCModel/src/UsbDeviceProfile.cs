namespace UC.Model
{
    /// <summary>
    /// 表示 USB 设备配置信息。
    /// </summary>
    public sealed class UsbDeviceProfile
    {
        /// <summary>
        /// VendorId and ProductId are ushort, so 0 to 65535. IsCamera and IsAudio are independent,
        /// and both may be true for one device.
        /// </summary>
        public UsbDeviceProfile() { }

        /// <summary>
        /// 获取或设置 USB 厂商 ID。
        /// </summary>
        public ushort VendorId { get; set; }

        /// <summary>
        /// 获取或设置 USB 产品 ID。
        /// </summary>
        public ushort ProductId { get; set; }

        /// <summary>
        /// 获取或设置产品名称。
        /// </summary>
        public string ProductName { get; set; } = string.Empty;

        /// <summary>
        /// 获取或设置是否为视频设备。
        /// </summary>
        public bool IsCamera { get; set; }

        /// <summary>
        /// 获取或设置是否为音频设备。
        /// </summary>
        public bool IsAudio { get; set; }

        /// <summary>
        /// 获取或设置设备型号。
        /// </summary>
        public UcDeviceModel DeviceModel { get; set; }

        /// <summary>
        /// 获取或设置设备制造商。
        /// </summary>
        public UcManufacturer Manufacturer { get; set; }
    }
}
