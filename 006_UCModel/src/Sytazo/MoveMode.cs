namespace UC.Model.Sytazo
{
    /// <summary>
    /// 定义云台移动模式枚举
    /// </summary>
    public enum MoveMode : int
    {
        /// <summary>
        /// 向上移动
        /// </summary>
        Up = 0,
        /// <summary>
        /// 向下移动
        /// </summary>
        Down = 1,
        /// <summary>
        /// 向左移动
        /// </summary>
        Left = 2,
        /// <summary>
        /// 向右移动
        /// </summary>
        Right = 3,
        /// <summary>
        /// 重置位置
        /// </summary>
        Reset = -1
    }
}
