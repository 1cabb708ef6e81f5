using System.Collections.Generic;

namespace UC.InfoCollection.Models;

/// <summary>
/// 系統電源選項
/// </summary>
public record PowerPlan
{
    /// <summary>
    /// 設定名稱
    /// </summary>
    public required string ElementName { get; init; }

    /// <summary>
    /// 設定描述
    /// </summary>
    public required string Description { get; init; }

    /// <summary>
    /// 是否為目前使用的電源設定
    /// </summary>
    public required bool IsActive { get; init; }

    /// <summary>
    /// 電源設定資料
    /// </summary>
    public required List<PowerSettingData> SettingData { get; init; }
}
