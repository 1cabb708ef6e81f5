/*
 * Lets a device service expose audio features mostly through default interface methods, so an
 * implementer must supply only GetAudioDeviceInformationAsync. GetAudioDeviceInfoAsync builds a
 * UcAudioDeviceInfo from that device entry: its id and name, its endpoint children, and its audio,
 * capture and render interface paths found by a Windows device query. AudioFence support defaults
 * to false and availability to true. Every other feature throws NotSupportedException unless an
 * implementer overrides it.
 */
using Windows.Devices.Enumeration;
using UC.Common;
using UC.Model;
using UC.Model.Sytazo;

namespace UC.Core;

public interface IAudioDeviceService
{
    /// <summary>
    /// 获取音频设备信息
    /// </summary>
    async Task<UcAudioDeviceInfo> GetAudioDeviceInfoAsync(string deviceId)
    {
        // A null result becomes a KeyNotFoundException naming the id. The returned entry's Id is
        // then used as the device instance id for VID/PID parsing and for the query below.
        var device = await GetAudioDeviceInformationAsync(deviceId)
            ?? throw new KeyNotFoundException(
                $"The device associated with `{deviceId}` does not have audio device");

        var info = new UcAudioDeviceInfo
        {
            InstanceId = device.Id,
            DeviceName = device.Name
        };

        (info.VendorId, info.ProductId) = DevUtility.ResolveVidAndPid(device.Id);

        // A null value, or one that is not a string array, counts as no children.
        foreach (var id in device.Properties["System.Devices.Children"] as string[]
                            ?? Array.Empty<string>())
        {
            // Replace is case-sensitive while StartsWith ignores case. For example,
            // SWD\MMDEVAPI\{0.0.1.00000000}.{x} becomes {0.0.1.00000000}.{x} and is stored as the
            // capture id. If several children match, the last one wins.
            var child = id.Replace("SWD\\MMDEVAPI\\", "");
            if (child.StartsWith("{0.0.1.00000000}", StringComparison.OrdinalIgnoreCase))
            {
                info.EndpointCaptureId = child;
            }
            else if (child.StartsWith("{0.0.0.00000000}", StringComparison.OrdinalIgnoreCase))
            {
                info.EndpointRenderId = child;
            }
        }

        // Format B yields the braced form, used both in the AQS string and in the Contains checks
        // below.
        var kscategoryAudio = DeviceGuids.KSCATEGORY_AUDIO.ToString("B");
        var kscategoryCapture = DeviceGuids.KSCATEGORY_CAPTURE.ToString("B");
        var kscategoryRender = DeviceGuids.KSCATEGORY_RENDER.ToString("B");
        // Selects enabled interfaces of any of the three classes that belong to this device
        // instance.
        var aqs = $"System.Devices.InterfaceEnabled:=System.StructuredQueryType.Boolean#True AND " +
            $"(System.Devices.InterfaceClassGuid:=\"{kscategoryAudio}\" OR " +
            $"System.Devices.InterfaceClassGuid:=\"{kscategoryCapture}\" OR " +
            $"System.Devices.InterfaceClassGuid:=\"{kscategoryRender}\") AND " +
            $"System.Devices.DeviceInstanceId:=\"{device.Id}\"";

        // Requests DeviceInterface entries with no extra properties; an empty result leaves all
        // three paths unset.
        var devices = await DeviceInformation.FindAllAsync(aqs, null, DeviceInformationKind.DeviceInterface);
        foreach (var temp in devices)
        {
            // Checked in the order audio, capture, render, so a path holding more than one GUID
            // takes the first. A later path of the same class overwrites an earlier one, and paths
            // not found stay unset.
            if (temp.Id.Contains(kscategoryAudio, StringComparison.OrdinalIgnoreCase))
            {
                info.AudioDevicePath = temp.Id;
            }
            else if (temp.Id.Contains(kscategoryCapture, StringComparison.OrdinalIgnoreCase))
            {
                info.CaptureDevicePath = temp.Id;
            }
            else if (temp.Id.Contains(kscategoryRender, StringComparison.OrdinalIgnoreCase))
            {
                info.RenderDevicePath = temp.Id;
            }
        }

        return info;
    }

    /// <summary>
    /// The only member without a body; returning null makes GetAudioDeviceInfoAsync throw.
    /// </summary>
    Task<DeviceInformation?> GetAudioDeviceInformationAsync(string deviceId);

    /// <summary>
    /// 检查 AudioFence 可用性
    /// </summary>
    Task<bool> IsAudioFenceSupportedAsync(string deviceId) => Task.FromResult(false);

    /// <summary>
    /// Defaults to true regardless of IsAudioFenceSupportedAsync; overriding one does not change
    /// the other.
    /// </summary>
    Task<bool> IsAudioFenceAvailableAsync(string deviceId) => Task.FromResult(true);

    /// <summary>
    /// 获取设备AudioFence是否开启
    /// </summary>
    Task<bool> IsAudioFenceEnabledAsync(string deviceId)
        => throw new NotSupportedException(
            $"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// 关闭设备AudioFence
    /// </summary>
    Task DisableAudioFenceAsync(string deviceId)
        => throw new NotSupportedException(
            $"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// 获取设备AudioFence范围
    /// </summary>
    /// <param name="deviceId">设备唯一名称/路径序列号/SerialNumber/DeviceInstanceId</param>
    /// <returns>AudioFence范围</returns>
    Task<AudioFenceAngleRange> GetAudioFenceAngleRangeAsync(string deviceId)
        => throw new NotSupportedException(
            $"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// 设置设备AudioFence范围
    /// </summary>
    /// <param name="deviceId">设备唯一名称/路径序列号/SerialNumber/DeviceInstanceId</param>
    /// <param name="angleRange">AudioFence范围</param>
    Task SetAudioFenceAngleRangeAsync(string deviceId, AudioFenceAngleRange angleRange)
        => throw new NotSupportedException(
            $"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// 获取设备音频降噪门限
    /// </summary>
    /// <param name="deviceId">设备唯一名称/路径序列号/SerialNumber/DeviceInstanceId</param>
    /// <returns>降噪门限</returns>
    Task<int> GetAudioNoiseReductionAsync(string deviceId)
        => throw new NotSupportedException(
            $"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// 设置设备音频降噪门限
    /// </summary>
    /// <param name="deviceId">设备唯一名称/路径序列号/SerialNumber/DeviceInstanceId</param>
    /// <param name="level">门限值</param>
    Task SetAudioNoiseReductionAsync(string deviceId, int level)
        => throw new NotSupportedException(
            $"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// 获取音频应用模式
    /// </summary>
    /// <param name="deviceId">设备唯一名称/路径序列号/SerialNumber/DeviceInstanceId</param>
    /// <returns>应用模式名称</returns>
    Task<string> GetAudioEqualizationModeAsync(string deviceId)
        => throw new NotSupportedException(
            $"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// 设置音频应用模式
    /// </summary>
    /// <param name="deviceId">设备唯一名称/路径序列号/SerialNumber/DeviceInstanceId</param>
    /// <param name="mode">应用模式名称</param>
    Task SetAudioEqualizationModeAsync(string deviceId, string mode)
        => throw new NotSupportedException(
            $"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// 开启AI声学调节
    /// </summary>
    Task StartAiEqualizationAsync(string deviceId)
        => throw new NotSupportedException(
            $"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// 关闭AI声学调节
    /// </summary>
    Task StopAiEqualizationAsync(string deviceId)
        => throw new NotSupportedException(
            $"This device(`{deviceId}`) does not support this feature");
}
