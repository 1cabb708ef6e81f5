namespace UC.Model.Sytazo
{
    /// <summary>
    /// SYTAZO 图像风格。
    /// </summary>
    public enum SytazoImageStyle : int
    {
        /// <summary>
        /// 自然。
        /// </summary>
        Normal = 0,

        /// <summary>
        /// 鲜艳。
        /// </summary>
        Vivid = 1,

        /// <summary>
        /// 超清。
        /// </summary>
        HighResolution = 2,

        /// <summary>
        /// 智能HDR。
        /// </summary>
        SmartHDR = 3,

        /// <summary>
        /// 专业自定义调节。
        /// </summary>
        Professional = 7
    }
}
