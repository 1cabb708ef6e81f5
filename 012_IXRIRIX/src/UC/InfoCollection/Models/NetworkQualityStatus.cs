namespace UC.InfoCollection.Models;

/// <summary>
/// 網路品質狀態
/// </summary>
public record NetworkQualityStatus
{
    /// <summary>
    /// 延遲(毫秒)
    /// </summary>
    public double RttMs { get; init; }

    /// <summary>
    /// 抖動(毫秒)
    /// </summary>
    public double JitterMs { get; init; }

    /// <summary>
    /// 封包遺失率(%)
    /// </summary>
    public double PacketLossPercent { get; init; }
}
