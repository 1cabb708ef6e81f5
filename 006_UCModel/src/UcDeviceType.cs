namespace UC.Model
{
    /// <summary>
    /// UC 设备类型。
    /// </summary>
    public enum UcDeviceType : int
    {
        /// <summary>
        /// 未知设备类型。
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// 普通摄像头。
        /// </summary>
        WebCamera = 1,

        /// <summary>
        /// 球机摄像头。
        /// </summary>
        PtzCamera = 2,

        /// <summary>
        /// 扬声器拾音器。
        /// </summary>
        SpeakerPhone = 3,

        /// <summary>
        /// 智慧视频会议系统核心部件。
        /// </summary>
        Console = 4,

        /// <summary>
        /// 视频会议系统一体机。
        /// </summary>
        VideoBar = 5,

        /// <summary>
        /// 交互式平板。
        /// </summary>
        Ifp = 6,

        /// <summary>
        /// 音频扩展配件（扩展麦克风）。
        /// </summary>
        AudioAcc = 7,
    }
}
