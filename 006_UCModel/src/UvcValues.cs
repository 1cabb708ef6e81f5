namespace UC.Model
{
    /// <summary>
    /// UVC 属性值范围。
    /// </summary>
    public sealed class UvcValues
    {
        /// <summary>
        /// This is the range without type or support flags. Values start at zero and are kept as
        /// given with no range check.
        /// </summary>
        public UvcValues() { }

        /// <summary>
        /// 获取或设置最大值。
        /// </summary>
        public int MaxValue { get; set; }

        /// <summary>
        /// 获取或设置最小值。
        /// </summary>
        public int MinValue { get; set; }

        /// <summary>
        /// 获取或设置步进值。
        /// </summary>
        public int Step { get; set; }

        /// <summary>
        /// 获取或设置当前值。
        /// </summary>
        public int CurrentValue { get; set; }

        /// <summary>
        /// 获取或设置默认值。
        /// </summary>
        public int DefaultValue { get; set; }

        /// <summary>
        /// 获取对象的字符串表示形式。
        /// </summary>
        /// <returns>表示当前对象的字符串。</returns>
        public override string ToString()
        {
            // The fields print in the same order as in UvcPropertyValues.
            return $"Max={MaxValue}, Min={MinValue}, Step={Step}, Current={CurrentValue}, Default={DefaultValue}";
        }
    }
}
