namespace UC.Model.Sytazo
{
    /// <summary>
    /// SYTAZO 摄像头模式。
    /// </summary>
    public enum SytazoCameraMode : int
    {
        /// <summary>
        /// 手动模式。
        /// </summary>
        Manual = 0,

        /// <summary>
        /// 自动构图。
        /// </summary>
        AutoFraming = 1,

        /// <summary>
        /// 扬声器模式。
        /// </summary>
        Speaker = 2,

        /// <summary>
        /// 扬声器构图。
        /// </summary>
        SpeakerFraming = 3,

        /// <summary>
        /// 人像模式。
        /// </summary>
        Portrait = 4,

        /// <summary>
        /// 人像构图。
        /// </summary>
        PortraitFraming = 5,

        /// <summary>
        /// 扬声器+人像。
        /// </summary>
        SpeakerPortrait = 6,

        /// <summary>
        /// 扬声器+人像构图。
        /// </summary>
        SpeakerPortraitFraming = 7,

        /// <summary>
        /// 智能画廊智能对焦。
        /// </summary>
        SmartGalleryIntelligentFocus = 8,

        /// <summary>
        /// 讨论模式。
        /// </summary>
        Discussion = 16,

        /// <summary>
        /// 全景模式。
        /// </summary>
        Panorama = 32,

        /// <summary>
        /// 多焦点模式。
        /// </summary>
        MultiFocus = 64,

        /// <summary>
        /// 智能画廊。
        /// </summary>
        SmartGather = 128,
    }
}
