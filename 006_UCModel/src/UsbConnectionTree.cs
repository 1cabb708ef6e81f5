using System.Collections.Generic;

namespace UC.Model
{
    /// <summary>
    /// 表示 USB 连接树
    /// </summary>
    public sealed class UsbConnectionTree
    {
        /// <summary>
        /// 获取或设置根 USB 集线器节点列表
        /// </summary>
        public List<UsbHubNode> Roots { get; set; } = new List<UsbHubNode>();
    }
}
