using Windows.Devices.Enumeration;

namespace UC.Core.Sytazo;

/// <summary>
/// Base of the Sytazo audio services. The audio settings of IAudioDeviceService keep their
/// defaults; a service overrides the HID path and device lookups it has.
/// </summary>
internal abstract class SytazoAudioDeviceServiceBase : SytazoDeviceServiceBase, IAudioDeviceService
{
    public virtual Task<string> GetUacToolHidDevicePathAsync(string deviceId)
        => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    public virtual Task<string> GetUacCtrlHidDevicePathAsync(string deviceId)
        => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Null means the device has no audio function to report.
    /// </summary>
    public virtual Task<DeviceInformation?> GetAudioDeviceInformationAsync(string deviceId)
        => Task.FromResult<DeviceInformation?>(null);
}
