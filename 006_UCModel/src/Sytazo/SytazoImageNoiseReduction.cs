namespace UC.Model.Sytazo
{
    /// <summary>
    /// SYTAZO 图像降噪等级。
    /// </summary>
    public enum SytazoImageNoiseReduction : int
    {
        /// <summary>
        /// 低。
        /// </summary>
        Low = 0,

        /// <summary>
        /// 中。
        /// </summary>
        Medium = 1,

        /// <summary>
        /// 高。
        /// </summary>
        High = 2,
    }
}
