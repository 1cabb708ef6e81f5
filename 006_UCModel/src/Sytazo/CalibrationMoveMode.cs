namespace UC.Model.Sytazo
{
    /// <summary>
    /// 表示校准移动模式
    /// </summary>
    public enum CalibrationMoveMode : int
    {
        /// <summary>
        /// 向上
        /// </summary>
        Up = 0,

        /// <summary>
        /// 向下
        /// </summary>
        Down = 1,

        /// <summary>
        /// 向左
        /// </summary>
        Left = 2,

        /// <summary>
        /// 向右
        /// </summary>
        Right = 3,

        /// <summary>
        /// 停止
        /// </summary>
        Stop = 4
    }
}
