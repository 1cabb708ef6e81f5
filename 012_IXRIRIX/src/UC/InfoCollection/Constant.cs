namespace UC.InfoCollection
{
    /// <summary>
    /// 信息上报通常
    /// </summary>
    internal static class Constant
    {
        /// <summary>
        /// 音频设备
        /// </summary>
        public const string AudioDeviceType = "Audio";
        /// <summary>
        /// 视频设备
        /// </summary>
        public const string VideoDeviceType = "Video";
        /// <summary>
        /// 通用型
        /// </summary>
        public const string Mc33cProductName = "DM30";
    }
}
