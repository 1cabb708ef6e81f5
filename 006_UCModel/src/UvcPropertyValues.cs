namespace UC.Model
{
    /// <summary>
    /// UVC 属性值范围和状态。
    /// </summary>
    public sealed class UvcPropertyValues
    {
        /// <summary>
        /// All values default to zero and the flags to false. Nothing here checks that MinValue
        /// &lt;= CurrentValue &lt;= MaxValue or that Step is positive, so a reported range is kept
        /// exactly as given.
        /// </summary>
        public UvcPropertyValues() { }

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
        /// 获取或设置属性类型。
        /// </summary>
        public UvcPropertyType PropertyType { get; set; }

        /// <summary>
        /// 获取或设置属性是否受支持。
        /// </summary>
        public bool IsPropertySupported { get; set; }

        /// <summary>
        /// 获取或设置是否支持自动设置。
        /// </summary>
        public bool IsAutoSetSupported { get; set; }

        /// <summary>
        /// 获取或设置是否支持手动设置。
        /// </summary>
        public bool IsManualSetSupported { get; set; }

        /// <summary>
        /// 获取或设置当前是否自动设置。
        /// </summary>
        public bool IsCurrentAutoSet { get; set; }

        /// <summary>
        /// 获取对象的字符串表示形式。
        /// </summary>
        /// <returns>表示当前对象的字符串。</returns>
        public override string ToString()
        {
            // Every field is printed, including the support flags, so the whole reported state
            // shows in one log line.
            return $"Max={MaxValue}, Min={MinValue}, Step={Step}, Current={CurrentValue}, Default={DefaultValue}, Type={PropertyType}, Supported={IsPropertySupported}, AutoSetSupported={IsAutoSetSupported}, ManualSetSupported={IsManualSetSupported}, CurrentAutoSet={IsCurrentAutoSet}";
        }
    }
}
