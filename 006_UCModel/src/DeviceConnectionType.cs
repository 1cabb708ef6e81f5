namespace UC.Model
{
    /// <summary>
    /// 表示设备连接类型
    /// </summary>
    public enum DeviceConnectionType : int
    {
        /// <summary>
        /// USB 连接
        /// </summary>
        Usb = 0,

        /// <summary>
        /// 以太网连接
        /// </summary>
        Ethernet = 1,

        /// <summary>
        /// 无线连接
        /// </summary>
        Wireless = 2,

        /// <summary>
        /// 显示连接
        /// </summary>
        Display = 3
    }
}
