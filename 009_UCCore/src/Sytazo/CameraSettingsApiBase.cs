/*
 * Declares three optional-feature interfaces whose members all have default bodies, so a device
 * service can implement an interface and override only what its hardware supports. Any member left
 * as it is throws NotSupportedException naming the device id. The one exception is the probe for
 * automatic HDMI switching, which reports false so callers can check before using the other two
 * members.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace UC.Core.Sytazo;

public interface IMotionSensorSettings
{
    /// <summary>
    /// These default bodies are not async, so the exception is raised at the call itself rather
    /// than stored in a returned faulted task. Default interface members are reachable only through
    /// a reference typed as the interface.
    /// </summary>
    Task<bool> IsMotionSensorEnabledAsync(string deviceId) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    Task EnableMotionSensorAsync(string deviceId, bool enable) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    Task<IReadOnlyCollection<string>> GetSupportedSensitivityLevelsAsync(string deviceId) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    Task<string> GetMotionSensorSensitivityAsync(string deviceId) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    Task SetMotionSensorSensitivityAsync(string deviceId, string sensitivity) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
}

public interface IChannelSwitchSettings
{
    Task<bool> CanConfigureAutoHdmiSwitchAsync(string deviceId) => Task.FromResult(false);

    Task<bool> IsAutoHdmiSwitchEnabledAsync(string deviceId) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    Task EnableAutoHdmiSwitchAsync(string deviceId, bool enable) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
}

public interface IIngestSettings
{
    Task<UC.Model.Ingest.IngestStatus> GetIngestStatusAsync(string deviceId) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    Task<bool> SwitchIngestAsync(string deviceId, UC.Model.Ingest.IngestType type) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
}
