using UC.Model;

namespace UC.Core;

/// <summary>
/// Each implementation owns ids starting with DeviceIdPrefix; DeviceManager routes calls by that
/// prefix.
/// </summary>
public interface IUcDeviceService
{
    /// <summary>
    /// ID值前缀
    /// </summary>
    string DeviceIdPrefix { get; }

    /// <summary>
    /// 当设备变更时触发
    /// </summary>
    event EventHandler<DeviceChangedEventArgs>? DeviceChanged;

    /// <summary>
    /// 获取设备列表
    /// </summary>
    IReadOnlyCollection<UcDeviceInfo> GetDeviceInfos();

    /// <summary>
    /// 导出设备日志
    /// </summary>
    /// <param name="deviceId">设备唯一名称/路径序列号/SerialNumber/DeviceInstanceId</param>
    /// <param name="logPath">导出路径</param>
    /// <param name="progress">设置进度</param>
    /// <param name="token">取消任务</param>
    Task ExportDeviceLogAsync(string deviceId, string logPath,
        IProgress<double> progress,
        CancellationToken token = default);

    /// <summary>
    /// 获取序列码
    /// </summary>
    Task<string?> GetSerialNumberAsync(string deviceId);

    /// <summary>
    /// 获取设备固件信息
    /// </summary>
    Task<IReadOnlyCollection<UcFirmwareInfo>> GetFirmwareInfosAsync(string deviceId);

    /// <summary>
    /// 固件升级
    /// </summary>
    /// <param name="deviceId">设备唯一名称/路径/序列号/DeviceInstanceId</param>
    /// <param name="firmwareType">固件类型</param>
    /// <param name="firmwareFilePath">固件文件路径</param>
    /// <param name="progress">设置进度</param>
    /// <param name="token">取消任务</param>
    public Task UpgradeFirmwareAsync(string deviceId, UcFirmwareType firmwareType,
        string firmwareFilePath, IProgress<double> progress,
        CancellationToken token = default)
        => throw new NotSupportedException("This device(`" + deviceId + "`) does not support this feature");
}
