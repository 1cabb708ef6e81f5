namespace UC.Model.Sytazo
{
    /// <summary>
    /// 表示缩放模式
    /// </summary>
    public enum ZoomMode : int
    {
        /// <summary>
        /// 放大
        /// </summary>
        In = 0,

        /// <summary>
        /// 缩小
        /// </summary>
        Out = 1,

        /// <summary>
        /// 重置
        /// </summary>
        Reset = -1
    }
}
