namespace UC.Core;

/// <summary>
/// 外设更新类型
/// </summary>
public enum UcChangeType
{
    /// <summary>
    /// 插入
    /// </summary>
    Added,

    /// <summary>
    /// 拔出
    /// </summary>
    Removed
}
