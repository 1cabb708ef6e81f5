namespace UC.InfoCollection.Models;

/// <summary>
/// 網卡介面卡資訊
/// </summary>
public record NetworkAdapterInfo
{
    /// <summary>
    /// 實體名稱
    /// </summary>
    public string Name { get; init; } = string.Empty;

    /// <summary>
    /// 網路介面名稱
    /// </summary>
    public string? NetConnectionId { get; init; }

    /// <summary>
    /// 網卡 GUID
    /// </summary>
    public string Guid { get; init; } = string.Empty;

    /// <summary>
    /// 網卡製造商及產品識別碼
    /// </summary>
    public string? DeviceId { get; init; }

    /// <summary>
    /// 驅動程式版本
    /// </summary>
    public string? DriverVersion { get; init; }
}
