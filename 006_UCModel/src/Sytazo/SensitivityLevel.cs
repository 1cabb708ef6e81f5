namespace UC.Model.Sytazo
{
    /// <summary>
    /// 定义灵敏度等级枚举
    /// </summary>
    public enum SensitivityLevel : int
    {
        /// <summary>
        /// 低等级
        /// </summary>
        Low = 0,
        /// <summary>
        /// 中等级
        /// </summary>
        Medium = 1,
        /// <summary>
        /// 高等级
        /// </summary>
        High = 2
    }
}
