namespace UC.Model
{
    /// <summary>
    /// UVC 属性类型。
    /// </summary>
    public enum UvcPropertyType : int
    {
        /// <summary>
        /// 未知属性类型。
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// 视频亮度。
        /// </summary>
        VideoProcAmpBrightness = 1,

        /// <summary>
        /// 视频对比度。
        /// </summary>
        VideoProcAmpContrast = 2,

        /// <summary>
        /// 视频色调。
        /// </summary>
        VideoProcAmpHue = 3,

        /// <summary>
        /// 视频饱和度。
        /// </summary>
        VideoProcAmpSaturation = 4,

        /// <summary>
        /// 视频锐度。
        /// </summary>
        VideoProcAmpSharpness = 5,

        /// <summary>
        /// 视频伽马。
        /// </summary>
        VideoProcAmpGamma = 6,

        /// <summary>
        /// 视频色彩启用。
        /// </summary>
        VideoProcAmpColorEnable = 7,

        /// <summary>
        /// 视频白平衡。
        /// </summary>
        VideoProcAmpWhiteBalance = 8,

        /// <summary>
        /// 视频背光补偿。
        /// </summary>
        VideoProcAmpBacklightCompensation = 9,

        /// <summary>
        /// 视频增益。
        /// </summary>
        VideoProcAmpGain = 10,

        /// <summary>
        /// 视频电源线频率。
        /// </summary>
        VideoProcAmpPowerlineFrequency = 11,

        /// <summary>
        /// 摄像头平移。
        /// </summary>
        CameraControlPan = 12,

        /// <summary>
        /// 摄像头倾斜。
        /// </summary>
        CameraControlTilt = 13,

        /// <summary>
        /// 摄像头滚动。
        /// </summary>
        CameraControlRoll = 14,

        /// <summary>
        /// 摄像头变焦。
        /// </summary>
        CameraControlZoom = 15,

        /// <summary>
        /// 摄像头曝光。
        /// </summary>
        CameraControlExposure = 16,

        /// <summary>
        /// 摄像头光圈。
        /// </summary>
        CameraControlIris = 17,

        /// <summary>
        /// 摄像头对焦。
        /// </summary>
        CameraControlFocus = 18
    }
}
