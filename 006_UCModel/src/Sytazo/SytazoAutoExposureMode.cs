namespace UC.Model.Sytazo
{
    /// <summary>
    /// 自动曝光模式。
    /// </summary>
    public enum SytazoAutoExposureMode
    {
        /// <summary>
        /// 自动曝光。
        /// </summary>
        Auto,

        /// <summary>
        /// 手动曝光。
        /// </summary>
        Manual,
    }
}
