namespace UC.InfoCollection.Models;

/// <summary>
/// MCU 版本資訊
/// </summary>
public record McuVersionInfo
{
    /// <summary>
    /// MCU 版本
    /// </summary>
    public string McuVersion { get; init; } = null!;

    /// <summary>
    /// MCU Boot Loader 版本
    /// </summary>
    public string McuBootLoaderVersion { get; init; } = null!;

    /// <summary>
    /// Firmware.6911 版本
    /// </summary>
    public string Firmware6911Version { get; init; } = null!;
}
