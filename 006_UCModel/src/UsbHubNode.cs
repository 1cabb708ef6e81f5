using System;
using System.Collections.Generic;

namespace UC.Model
{
    /// <summary>
    /// 表示 USB 集线器节点
    /// </summary>
    public sealed class UsbHubNode
    {
        /// <summary>
        /// 集线器的符号链接名
        /// </summary>
        public String SymbolLinkName { get; set; } = String.Empty;

        /// <summary>
        /// 集线器的端口列表
        /// </summary>
        public List<UsbPortNode> Ports { get; set; } = new List<UsbPortNode>();
    }
}
