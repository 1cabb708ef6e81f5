using Windows.Devices.Enumeration;

namespace UC.Core.Sytazo;

/// <summary>
/// Base of the Sytazo devices that are a camera and an audio device in one (video bars).
/// </summary>
internal abstract class SytazoCompositeDeviceServiceBase : SytazoVideoDeviceServiceBase, IAudioDeviceService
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
