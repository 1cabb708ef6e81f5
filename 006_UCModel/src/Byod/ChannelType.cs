namespace UC.Model.Byod
{
    /// <summary>
    /// 定义通道类型枚举
    /// </summary>
    public enum ChannelType : int
    {
        /// <summary>
        /// 无类型
        /// </summary>
        None = 0,
        /// <summary>
        /// Type-C
        /// </summary>
        Ingest = 1,
        /// <summary>
        /// Miracast
        /// </summary>
        Miracast = 2,
        /// <summary>
        /// Airplay
        /// </summary>
        Airplay = 3,
        /// <summary>
        /// Type-B
        /// </summary>
        UsbIn = 4,
        /// <summary>
        /// 无线轻触
        /// </summary>
        WirelessDongle = 5,
        /// <summary>
        /// PC音频
        /// </summary>
        PC = -1,
    }
}
