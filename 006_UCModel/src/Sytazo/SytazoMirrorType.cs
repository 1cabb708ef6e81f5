namespace UC.Model.Sytazo
{
    /// <summary>
    /// 定义镜像类型枚举
    /// </summary>
    public enum SytazoMirrorType : int
    {
        /// <summary>
        /// 水平垂直镜像
        /// </summary>
        HorizontalVertical = 0,
        /// <summary>
        /// 水平镜像
        /// </summary>
        Horizontal = 1,
        /// <summary>
        /// 垂直镜像
        /// </summary>
        Vertical = 2,
        /// <summary>
        /// 无镜像
        /// </summary>
        None = 3
    }
}
