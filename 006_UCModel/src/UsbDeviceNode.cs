using System;

namespace UC.Model
{
    /// <summary>
    /// 表示连接在 USB 端口上的设备节点
    /// </summary>
    public sealed class UsbDeviceNode
    {
        /// <summary>
        /// USB 厂商 ID
        /// </summary>
        public UInt16 VendorId { get; set; }

        /// <summary>
        /// USB 产品 ID
        /// </summary>
        public UInt16 ProductId { get; set; }

        /// <summary>
        /// 设备实例 ID
        /// </summary>
        public String InstanceId { get; set; } = String.Empty;
    }
}
