using UC.Model;

namespace UC.Core;

/// <summary>
/// 外设变更事件参数
/// </summary>
public class DeviceChangedEventArgs(
    string deviceToken,
    UcDeviceModel deviceModel,
    UcChangeType changeType
) : EventArgs
{
    /// <summary>
    /// 外设对象
    /// </summary>
    public string DeviceToken { get; } = deviceToken;

    /// <summary>
    /// 外设类型
    /// </summary>
    public UcDeviceModel DeviceModel { get; } = deviceModel;

    /// <summary>
    /// 变更类型
    /// </summary>
    public UcChangeType ChangeType { get; } = changeType;
}
