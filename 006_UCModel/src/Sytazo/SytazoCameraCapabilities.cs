using System;

namespace UC.Model.Sytazo
{
    /// <summary>
    /// SYTAZO 摄像头能力标志。
    /// </summary>
    [Flags]
    public enum SytazoCameraCapabilities : int
    {
        /// <summary>
        /// HDR。
        /// </summary>
        HDR = 1 << 0,

        /// <summary>
        /// PIP（画中画）。
        /// </summary>
        PIP = 1 << 1,

        /// <summary>
        /// 自动构图。
        /// </summary>
        AutoFraming = 1 << 2,

        /// <summary>
        /// 手动 PTZ。
        /// </summary>
        ManualPtz = 1 << 3,

        /// <summary>
        /// 扬声器。
        /// </summary>
        Speaker = 1 << 4,

        /// <summary>
        /// 人像。
        /// </summary>
        Portrait = 1 << 5,

        /// <summary>
        /// 畸变矫正。
        /// </summary>
        DistortionCorrection = 1 << 6,

        /// <summary>
        /// PTZ 电机。
        /// </summary>
        PtzMotor = 1 << 7,

        /// <summary>
        /// 翻转电机。
        /// </summary>
        FlipMotor = 1 << 8,

        /// <summary>
        /// 黑屏输出。
        /// </summary>
        BlackScreenOutput = 1 << 9,

        /// <summary>
        /// 芯片温度。
        /// </summary>
        ChipTemperature = 1 << 10,

        /// <summary>
        /// SYTAZO 降噪。
        /// </summary>
        SytazoNoiseReduction = 1 << 11,

        /// <summary>
        /// SYTAZO 图像风格。
        /// </summary>
        SytazoImageStyle = 1 << 12,

        /// <summary>
        /// SYTAZO 图像颜色。
        /// </summary>
        SytazoImageColor = 1 << 13,

        /// <summary>
        /// WDR。
        /// </summary>
        WDR = 1 << 14,

        /// <summary>
        /// 讨论模式。
        /// </summary>
        Discussion = 1 << 15,

        /// <summary>
        /// 智能画廊智能对焦。
        /// </summary>
        SmartGalleryIntelligentFocus = 1 << 16,

        /// <summary>
        /// 设置码率。
        /// </summary>
        SetBitrate = 1 << 17,

        /// <summary>
        /// 强制 I 帧。
        /// </summary>
        ForceIFrame = 1 << 18,

        /// <summary>
        /// 设置 IDR 间隔。
        /// </summary>
        SetIDRInterval = 1 << 19,

        /// <summary>
        /// AI 超分辨率。
        /// </summary>
        AiSuperResolution = 1 << 20,

        /// <summary>
        /// 多焦点模式。
        /// </summary>
        MultiFocus = 1 << 21,

        /// <summary>
        /// 智能画廊。
        /// </summary>
        SmartGather = 1 << 22,

        /// <summary>
        /// 视频围栏。
        /// </summary>
        VideoFence = 1 << 23,

        /// <summary>
        /// 传感器温度。
        /// </summary>
        SensorTemperature = 1 << 24,

        /// <summary>
        /// AI 灵敏度。
        /// </summary>
        AiSensitivity = 1 << 25,

        /// <summary>
        /// 教育课堂观察。
        /// </summary>
        EducationClassroomObservation = 1 << 26,

        /// <summary>
        /// 超高分辨率。
        /// </summary>
        UltraResolution = 1 << 27,

        /// <summary>
        /// BYOD 网络流。
        /// </summary>
        ByodNetworkStreaming = 1 << 28,

        /// <summary>
        /// PTZ 校准。
        /// </summary>
        PtzCalibration = 1 << 29,
    }
}
