using System;

namespace UC.Model
{
    /// <summary>
    /// UVC 值标志。
    /// </summary>
    [Flags]
    public enum UvcValueFlags : int
    {
        /// <summary>
        /// 当前值。
        /// </summary>
        CurrentValue = 1 << 0,

        /// <summary>
        /// 最小值。
        /// </summary>
        MinValue = 1 << 1,

        /// <summary>
        /// 最大值。
        /// </summary>
        MaxValue = 1 << 2,

        /// <summary>
        /// 步进值。
        /// </summary>
        Step = 1 << 3,

        /// <summary>
        /// 默认值。
        /// </summary>
        DefaultValue = 1 << 4,

        /// <summary>
        /// 所有值。
        /// </summary>
        All = CurrentValue | MinValue | MaxValue | Step | DefaultValue
    }
}
