namespace UC.Model.Sytazo
{
    /// <summary>
    /// 自动白平衡模式。
    /// </summary>
    public enum SytazoAutoWhiteBalanceMode
    {
        /// <summary>
        /// 手动白平衡。
        /// </summary>
        Manual,

        /// <summary>
        /// 自动白平衡。
        /// </summary>
        Auto,

        /// <summary>
        /// 单次白平衡。
        /// </summary>
        OneKey,
    }
}
