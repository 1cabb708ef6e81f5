using System;

namespace UC.Model
{
    /// <summary>
    /// 表示设备连接信息
    /// </summary>
    public sealed class DeviceConnectionInfo
    {
        /// <summary>
        /// 获取或设置设备连接类型
        /// </summary>
        public DeviceConnectionType DeviceType { get; set; }

        /// <summary>
        /// 获取或设置设备型号
        /// </summary>
        public UcDeviceModel DeviceModel { get; set; }

        /// <summary>
        /// 获取或设置设备名称
        /// </summary>
        public String DeviceName { get; set; } = String.Empty;

        /// <summary>
        /// 获取或设置设备是否已连接
        /// </summary>
        public Boolean IsConnected { get; set; }
    }
}
