using System;

namespace UC.Model
{
    /// <summary>
    /// 表示 USB 集线器的端口信息
    /// </summary>
    public sealed class UsbPortNode
    {
        /// <summary>
        /// 端口号（从 1 开始）
        /// </summary>
        public UInt32 PortNumber { get; set; }

        /// <summary>
        /// 指示该端口是否映射到 TypeC 端口
        /// </summary>
        public Boolean IsTypeC { get; set; }

        /// <summary>
        /// TypeC 端口所在的集线器符号链接名
        /// </summary>
        public String CompanionHubSymbolLinkName { get; set; } = String.Empty;

        /// <summary>
        /// TypeC 端口号
        /// </summary>
        public UInt16 CompanionPortIndex { get; set; }

        /// <summary>
        /// 0 或者 1 个设备节点
        /// </summary>
        public UsbDeviceNode? Device { get; set; }

        /// <summary>
        /// 集线器的 USB 集线器节点
        /// </summary>
        public UsbHubNode? ChildHub { get; set; }
    }
}
