/*
 * Provides a class attribute whose Order is the integer value of a UcDeviceServicePriority. It
 * also provides an abstract device service that raises DeviceChanged, maps ids to and from its
 * DeviceIdPrefix, and gives defaults for logs, serial numbers and firmware.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UC.Model;

namespace UC.Core;

[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
public sealed class UcDeviceServiceAttribute : Attribute
{
    public int Order { get; }

    public UcDeviceServiceAttribute(UcDeviceServicePriority priority = UcDeviceServicePriority.Default)
    {
        Order = (int)priority;
    }
}

abstract class UcDeviceServiceBase : IUcDeviceService
{
    public event EventHandler<DeviceChangedEventArgs> DeviceChanged;
    public abstract string DeviceIdPrefix { get; }

    public abstract IReadOnlyCollection<UcDeviceInfo> GetDeviceInfos();

    /// <summary>
    /// The null-conditional invoke makes raising an event with no subscribers a no-op; an override
    /// must call the base method for handlers to run.
    /// </summary>
    protected virtual void OnDeviceChanged(string deviceToken, UcDeviceModel deviceModel, UcChangeType changeType)
    {
        DeviceChanged?.Invoke(this, new DeviceChangedEventArgs(deviceToken, deviceModel, changeType));
    }

    protected string FakeDeviceId(string deviceId)
    {
        return $"{DeviceIdPrefix}{deviceId}";
    }

    /// <summary>
    /// Drops exactly DeviceIdPrefix.Length characters and assumes the prefix is present. With
    /// prefix "X-", "X-12" becomes "12"; an id shorter than the prefix throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    protected string RealDeviceId(string deviceId)
    {
        return deviceId[DeviceIdPrefix.Length..];
    }

    public virtual Task ExportDeviceLogAsync(string deviceId, string logPath, IProgress<double> progress,
        CancellationToken token = default)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    /// <summary>
    /// Returns an empty string and, below, an empty firmware list instead of throwing, unlike the
    /// log export and firmware upgrade methods.
    /// </summary>
    public virtual Task<string> GetSerialNumberAsync(string deviceId)
    {
        return Task.FromResult(string.Empty);
    }

    public virtual Task<IReadOnlyCollection<UcFirmwareInfo>> GetFirmwareInfosAsync(string deviceId)
    {
        return Task.FromResult<IReadOnlyCollection<UcFirmwareInfo>>(new List<UcFirmwareInfo>());
    }

    public virtual Task UpgradeFirmwareAsync(string deviceId, UcFirmwareType firmwareType, string firmwareFilePath,
        IProgress<double> progress, CancellationToken token = default)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }
}
