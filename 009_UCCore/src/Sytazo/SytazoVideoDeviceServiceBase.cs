/*
 * Each operation turns the caller's int or bool arguments into the camera utility's own types,
 * then hands back the utility's result either unchanged or cast to int or long for
 * IVideoDeviceService. Integers are narrowed to byte or short, or cast to a Sytazo enum, and no
 * range or membership check happens in this class. Every public operation is virtual, so a
 * subclass can replace any single one while inheriting the rest. The two tracing adjustments are
 * not supported and throw. Only the path lookup and the device-information query are left for
 * subclasses to provide.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UC.Model;
using UC.Model.Sytazo;

namespace UC.Core.Sytazo;

/// <summary>
/// Abstract base for the camera's video settings. Every operation resolves the device's HID path
/// from its id first and then sends one request through SytazoCameraHidUtility, so each call makes
/// its own round trip and nothing is cached between calls. Subclasses supply the path lookup and
/// the device information.
/// </summary>
internal abstract class SytazoVideoDeviceServiceBase : SytazoDeviceServiceBase, IVideoDeviceService
{
    /// <summary>
    /// The path lookup always runs before the camera request. If the subclass lookup throws,
    /// nothing is sent and its exception passes straight to the caller.
    /// </summary>
    public virtual async Task<int> GetCameraModeAsync(string deviceId)
    {
        // Only Item1 of the returned pair is read, here and in every method below. withFileHidPath
        // is never passed, so it keeps its default of false throughout.
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;

        // The enum is returned as its underlying number. SetCameraModeAsync and both AI
        // sensitivity methods expect that same number back.
        var mode = await UC.Common.Sytazo.SytazoCameraHidUtility.GetPtzModeAsync(devicePath);
        // The camera mode enum is cast to int for the interface. Callers must pass back the same
        // numbering to SetCameraModeAsync and to the AI sensitivity methods, which cast it back to
        // SytazoCameraMode.
        return (int)mode;
    }

    /// <summary>
    /// Any int converts to SytazoCameraMode, including numbers with no named member, because an
    /// enum cast does no check. What happens with such a number is decided by the utility and the
    /// camera.
    /// </summary>
    public virtual async Task SetCameraModeAsync(string deviceId, int mode)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.SetPtzModeAsync(devicePath, (SytazoCameraMode)mode);
    }

    /// <summary>
    /// The preset number is narrowed to byte. In the default unchecked context only the low 8 bits
    /// survive: 5 stays 5, 261 also becomes 5, and -1 becomes 255.
    /// </summary>
    public virtual async Task SetPresetPositionAsync(string deviceId, int preset)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.SetPresetPositionAsync(devicePath, (byte)preset);
    }

    /// <summary>
    /// The same byte narrowing as SetPresetPositionAsync applies, so storing, recalling and
    /// deleting with one int all address the same slot.
    /// </summary>
    public virtual async Task InvokePresetPositionAsync(string deviceId, int preset)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.InvokePresetPositionAsync(devicePath, (byte)preset);
    }

    /// <summary>
    /// Deleting uses the same byte narrowing, so a preset stored as 261 is deleted by passing 5.
    /// </summary>
    public virtual async Task DeletePresetPositionAsync(string deviceId, int preset)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.DeletePresetPositionAsync(devicePath, (byte)preset);
    }

    /// <summary>
    /// The int must use the numbering that GetCameraMirrorTypeAsync returns. Then a get followed by
    /// a set writes back the value that was read.
    /// </summary>
    public virtual async Task SetCameraMirrorTypeAsync(string deviceId, int mirrorType)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.SetMirrorTypeAsync(devicePath, (SytazoMirrorType)mirrorType);
    }

    public virtual async Task<int> GetCameraMirrorTypeAsync(string deviceId)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        var mirrortype = await UC.Common.Sytazo.SytazoCameraHidUtility.GetMirrorTypeAsync(devicePath);
        return (int)mirrortype;
    }

    /// <summary>
    /// The setter and the getter are separate requests, and no copy is kept here. A read right
    /// after a write returns whatever the camera reports at that moment.
    /// </summary>
    public virtual async Task EnableAiSuperResolutionAsync(string deviceId, bool enable)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.EnableAiSuperResolutionAsync(devicePath, enable);
    }

    public virtual async Task<bool> IsAiSuperResolutionEnabledAsync(string deviceId)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.IsAiSuperResolutionEnabledAsync(devicePath);
    }

    public virtual async Task EnableUacAsync(string deviceId, bool enable)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.EnableUacAsync(devicePath, enable);
    }

    public virtual async Task<bool> IsUacEnabledAsync(string deviceId)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.IsUacEnabledAsync(devicePath);
    }

    public virtual async Task EnablePtzAsync(string deviceId, bool enable)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.EnablePtzAsync(devicePath, enable);
    }

    public virtual async Task<bool> IsPtzEnabledAsync(string deviceId)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.IsPtzEnabledAsync(devicePath);
    }

    public virtual async Task<bool> IsPtzSupportedAsync(string deviceId)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.IsPtzSupportedAsync(devicePath);
    }

    /// <summary>
    /// White balance and the brightness, contrast, hue, saturation and sharpness setters below
    /// narrow the value to short, keeping the low 16 bits. For example, 40000 is sent as -25536 and
    /// 70000 as 4464.
    /// </summary>
    public virtual async Task SetWhiteBalanceValueAsync(string deviceId, int value)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.SetWhiteBalanceValueAsync(devicePath, (short)value);
    }

    /// <summary>
    /// The flags are forwarded untouched. How they shape the returned UvcValues is decided by the
    /// utility.
    /// </summary>
    public virtual async Task<UvcValues> GetWhiteBalanceValueAsync(string deviceId, UvcValueFlags flags)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.GetWhiteBalanceValueAsync(devicePath, flags);
    }

    /// <summary>
    /// Noise reduction comes back as the underlying number of its enum. SetImageNoiseReductionAsync
    /// casts that number back, so the two round-trip.
    /// </summary>
    public virtual async Task<int> GetImageNoiseReductionAsync(string deviceId)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        var mode = await UC.Common.Sytazo.SytazoCameraHidUtility.GetImageNoiseReductionAsync(devicePath);
        return (int)mode;
    }

    public virtual async Task SetImageNoiseReductionAsync(string deviceId, int value)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.SetImageNoiseReductionAsync(devicePath, (SytazoImageNoiseReduction)value);
    }

    /// <summary>
    /// The mode int is cast to SytazoAutoWhiteBalanceMode without a membership check. The matching
    /// getter returns UvcValues rather than a mode number.
    /// </summary>
    public virtual async Task SetAutoWhiteBalanceModeAsync(string deviceId, int mode)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.SetAutoWhiteBalanceModeAsync(devicePath, (SytazoAutoWhiteBalanceMode)mode);
    }

    public virtual async Task<UvcValues> GetAutoWhiteBalanceValuesAsync(string deviceId, UvcValueFlags flags)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.GetAutoWhiteBalanceValuesAsync(devicePath, flags);
    }

    public virtual async Task EnableInSensorRoomAsync(string deviceId, bool enable)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.EnableInSensorRoomAsync(devicePath, enable);
    }

    public virtual async Task<bool> IsInSensorRoomEnabledAsync(string deviceId)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.IsInSensorRoomEnabledAsync(devicePath);
    }

    public virtual async Task EnablePrivacyProtectionAsync(string deviceId, bool enable)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.EnablePrivacyProtectionAsync(devicePath, enable);
    }

    public virtual async Task<bool> IsPrivacyProtectionEnabledAsync(string deviceId)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.IsPrivacyProtectionEnabledAsync(devicePath);
    }

    /// <summary>
    /// Exposure mode follows the same pattern: an unchecked enum cast on set, and a UvcValues read
    /// on get, shaped by the flags.
    /// </summary>
    public virtual async Task SetAutoExposureModeAsync(string deviceId, int mode)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.SetAutoExposureModeAsync(devicePath, (SytazoAutoExposureMode)mode);
    }

    public virtual async Task<UvcValues> GetAutoExposureValuesAsync(string deviceId, UvcValueFlags flags)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.GetAutoExposureValuesAsync(devicePath, flags);
    }

    /// <summary>
    /// Unlike the other exposure setters, the compensation value goes through as a full int with no
    /// narrowing. A negative or large value reaches the utility intact.
    /// </summary>
    public virtual async Task SetAutoExposureCompensationAsync(string deviceId, int value)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.SetAutoExposureCompensationAsync(devicePath, value);
    }

    public virtual async Task<UvcValues> GetAutoExposureCompensationAsync(string deviceId, UvcValueFlags flags)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.GetAutoExposureCompensationAsync(devicePath, flags);
    }

    /// <summary>
    /// The limitation, shutter, aperture and gain setters narrow the value to byte. For example,
    /// 256 is sent as 0 and 300 as 44.
    /// </summary>
    public virtual async Task SetAutoExposureLimitationAsync(string deviceId, int value)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.SetAutoExposureLimitationAsync(devicePath, (byte)value);
    }

    public virtual async Task<UvcValues> GetAutoExposureLimitationAsync(string deviceId, UvcValueFlags flags)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.GetAutoExposureLimitationAsync(devicePath, flags);
    }

    /// <summary>
    /// Regional exposure mode is cast to SytazoRegionalExposureMode with no check that the number
    /// names a member.
    /// </summary>
    public virtual async Task SetAutoRegionalExposureModeAsync(string deviceId, int mode)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.SetAutoRegionalExposureModeAsync(devicePath, (SytazoRegionalExposureMode)mode);
    }

    public virtual async Task<UvcValues> GetAutoRegionalExposureValuesAsync(string deviceId, UvcValueFlags flags)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.GetAutoRegionalExposureValuesAsync(devicePath, flags);
    }

    public virtual async Task SetManualExposureShutterAsync(string deviceId, int value)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.SetManualExposureShutterAsync(devicePath, (byte)value);
    }

    public virtual async Task<UvcValues> GetManualExposureShutterAsync(string deviceId, UvcValueFlags flags)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.GetManualExposureShutterAsync(devicePath, flags);
    }

    public virtual async Task SetManualExposureApertureAsync(string deviceId, int value)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.SetManualExposureApertureAsync(devicePath, (byte)value);
    }

    public virtual async Task<UvcValues> GetManualExposureApertureAsync(string deviceId, UvcValueFlags flags)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.GetManualExposureApertureAsync(devicePath, flags);
    }

    public virtual async Task SetManualExposureGainAsync(string deviceId, int value)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.SetManualExposureGainAsync(devicePath, (byte)value);
    }

    public virtual async Task<UvcValues> GetManualExposureGainAsync(string deviceId, UvcValueFlags flags)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.GetManualExposureGainAsync(devicePath, flags);
    }

    /// <summary>
    /// The fence toggle and the fence measurement toggle below are independent requests. Turning
    /// one on or off sends nothing for the other.
    /// </summary>
    public virtual async Task EnableVideoFenceAsync(string deviceId, bool enable)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.EnableVideoFenceAsync(devicePath, enable);
    }

    public virtual async Task<bool> IsVideoFenceEnabledAsync(string deviceId)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.IsVideoFenceEnabledAsync(devicePath);
    }

    public virtual async Task EnableVideoFenceMeasureAsync(string deviceId, bool enable)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.EnableVideoFenceMeasureAsync(devicePath, enable);
    }

    public virtual async Task<bool> IsVideoFenceMeasureEnabledAsync(string deviceId)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.IsVideoFenceMeasureEnabledAsync(devicePath);
    }

    /// <summary>
    /// The collection comes back exactly as the utility returns it, with no filtering, copying or
    /// sorting here.
    /// </summary>
    public virtual async Task<IReadOnlyCollection<VideoFenceFaceInfo>> GetVideoFenceFacePositionsAsync(string deviceId)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.GetVideoFenceFacePositionsAsync(devicePath);
    }

    public virtual async Task SetVideoFenceAreaPointsAsync(string deviceId, IReadOnlyCollection<VideoFencePointInfo> points)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        // The point collection is handed over as given. Any limit on count or order is up to
        // SytazoCameraHidUtility and the device.
        await UC.Common.Sytazo.SytazoCameraHidUtility.SetVideoFenceAreaPointsAsync(devicePath, points);
    }

    /// <summary>
    /// These are the points the camera reports. They are not a local copy of what
    /// SetVideoFenceAreaPointsAsync last sent, so the two can differ if the device adjusts them.
    /// </summary>
    public virtual async Task<IReadOnlyCollection<VideoFencePointInfo>> GetVideoFenceAreaPointsAsync(string deviceId)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.GetVideoFenceAreaPointsAsync(devicePath);
    }

    public virtual async Task<IReadOnlyCollection<VideoFenceProjectionInfo>> GetVideoFenceAreaProjectionsAsync(string deviceId)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.GetVideoFenceAreaProjectionsAsync(devicePath);
    }

    /// <summary>
    /// The fake-head collection is passed through unchanged, and no count or content check is made
    /// here.
    /// </summary>
    public virtual async Task SetVideoFenceFakeHeadPostionsAsync(string deviceId, IReadOnlyCollection<VideoFenceFakeHeadInfo> points)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.SetVideoFenceFakeHeadPostionsAsync(devicePath, points);
    }

    /// <summary>
    /// The utility result is cast to long to fit the interface's return type. Callers receive it as
    /// a plain number.
    /// </summary>
    public virtual async Task<long> GetCameraCapabilitiesAsync(string deviceId)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        var uvcCapabilities = await UC.Common.Sytazo.SytazoCameraHidUtility.GetCameraCapabilitiesAsync(devicePath);
        return (long)uvcCapabilities;
    }

    /// <summary>
    /// mode must follow the numbering that GetCameraModeAsync returns. The sensitivity comes back
    /// as the underlying number of the utility's result.
    /// </summary>
    public virtual async Task<int> GetAiFunctionSensitivityAsync(string deviceId, int mode)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        var sensitivity = await UC.Common.Sytazo.SytazoCameraHidUtility.GetAiFunctionSensitivityAsync(devicePath, (UC.Model.Sytazo.SytazoCameraMode)mode);
        return (int)sensitivity;
    }

    /// <summary>
    /// Both ints are cast to enums without checks. mode uses the camera-mode numbering and level
    /// uses SensitivityLevel's numbering; either cast accepts any value.
    /// </summary>
    public virtual async Task SetAiFunctionSensitivityAsync(string deviceId, int mode, int level)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.SetAiFunctionSensitivityAsync(
            devicePath,
            (UC.Model.Sytazo.SytazoCameraMode)mode,
            (UC.Model.Sytazo.SensitivityLevel)level);
    }

    /// <summary>
    /// Brightness is narrowed to short, like the other picture values, so only values from -32768
    /// to 32767 arrive unchanged.
    /// </summary>
    public virtual async Task SetBrightnessValueAsync(string deviceId, int value)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.SetBrightnessValueAsync(devicePath, (short)value);
    }

    public virtual async Task<UvcValues> GetBrightnessValueAsync(string deviceId, UvcValueFlags flags)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.GetBrightnessValueAsync(devicePath, flags);
    }

    public virtual async Task SetContrastValueAsync(string deviceId, int value)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.SetContrastValueAsync(devicePath, (short)value);
    }

    public virtual async Task<UvcValues> GetContrastValueAsync(string deviceId, UvcValueFlags flags)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.GetContrastValueAsync(devicePath, flags);
    }

    public virtual async Task SetHueValueAsync(string deviceId, int value)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.SetHueValueAsync(devicePath, (short)value);
    }

    public virtual async Task<UvcValues> GetHueValueAsync(string deviceId, UvcValueFlags flags)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.GetHueValueAsync(devicePath, flags);
    }

    public virtual async Task SetSaturationValueAsync(string deviceId, int value)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.SetSaturationValueAsync(devicePath, (short)value);
    }

    public virtual async Task<UvcValues> GetSaturationValueAsync(string deviceId, UvcValueFlags flags)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.GetSaturationValueAsync(devicePath, flags);
    }

    public virtual async Task SetSharpnessValueAsync(string deviceId, int value)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.SetSharpnessValueAsync(devicePath, (short)value);
    }

    public virtual async Task<UvcValues> GetSharpnessValueAsync(string deviceId, UvcValueFlags flags)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.GetSharpnessValueAsync(devicePath, flags);
    }

    /// <summary>
    /// The style comes back as the underlying number of its enum. SetImageStyleAsync casts that
    /// number back to SytazoImageStyle.
    /// </summary>
    public virtual async Task<int> GetImageStyleAsync(string deviceId)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        var imageStyle = await UC.Common.Sytazo.SytazoCameraHidUtility.GetImageStyleAsync(devicePath);
        return (int)imageStyle;
    }

    public virtual async Task SetImageStyleAsync(string deviceId, int style)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.SetImageStyleAsync(devicePath, (SytazoImageStyle)style);
    }

    /// <summary>
    /// The flag is sent as given. IsOutputBlackEnabledAsync asks the camera again rather than
    /// reading a stored value.
    /// </summary>
    public virtual async Task EnableOutputBlackAsync(string deviceId, bool enable)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.EnableOutputBlackAsync(devicePath, enable);
    }

    public virtual async Task<bool> IsOutputBlackEnabledAsync(string deviceId)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.IsOutputBlackEnabledAsync(devicePath);
    }

    /// <summary>
    /// The method is not async, so the exception is thrown at the call itself, before any Task
    /// exists. A caller that stores the task to await later still gets the throw at the call site.
    /// A subclass adds support only by overriding.
    /// </summary>
    public virtual Task AdjustTracingLeftAsync(string deviceId)
    {
        throw new System.NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    /// <summary>
    /// This throws at call time, like AdjustTracingLeftAsync, and no camera path lookup happens
    /// first.
    /// </summary>
    public virtual Task AdjustTracingRightAsync(string deviceId)
    {
        throw new System.NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    /// <summary>
    /// nicNo is narrowed to byte like the preset numbers, so 256 is sent as 0 and -1 as 255.
    /// </summary>
    public virtual async Task<NetworkInfo> GetNetworkConfigAsync(string deviceId, int nicNo)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.GetNetworkConfigAsync(devicePath, (byte)nicNo);
    }

    /// <summary>
    /// The NetworkInfo object is passed through as given, and nothing is checked here. The NIC
    /// number is narrowed in the same way as in GetNetworkConfigAsync.
    /// </summary>
    public virtual async Task SetNetworkConfigAsync(string deviceId, NetworkInfo networkInfo, int nicNo)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.SetNetworkConfigAsync(devicePath, networkInfo, (byte)nicNo);
    }

    /// <summary>
    /// Nothing here tracks whether calibration mode is active. Entering, adjusting, resetting and
    /// exiting are each separate requests, so any ordering rule is kept by the caller and the
    /// camera.
    /// </summary>
    public virtual async Task EnterPtzCalibrationModeAsync(string deviceId)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.EnterPtzCalibrationModeAsync(devicePath);
    }

    /// <summary>
    /// discardChanges is forwarded unchanged. Its effect on the adjustments made since entering
    /// calibration is decided by the utility and the camera.
    /// </summary>
    public virtual async Task ExitPtzCalibrationModeAsync(string deviceId, bool discardChanges)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.ExitPtzCalibrationModeAsync(devicePath, discardChanges);
    }

    public virtual async Task ResetPtzCalibrationParametersAsync(string deviceId)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.ResetPtzCalibrationParametersAsync(devicePath);
    }

    /// <summary>
    /// The bool from the utility is returned as is. No retry or extra handling happens here when it
    /// is false.
    /// </summary>
    public virtual async Task<bool> AdjustPtzCalibrationPositionAsync(string deviceId, CalibrationMoveMode moveMode)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.AdjustPtzCalibrationPositionAsync(devicePath, moveMode);
    }

    public virtual async Task<UvcValues> GetZoomValuesAsync(string deviceId, UvcValueFlags flags)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.GetZoomValuesAsync(devicePath, flags);
    }

    /// <summary>
    /// Zoom takes a short directly, so no narrowing happens in this class. Pan and tilt below pass
    /// a full int through.
    /// </summary>
    public virtual async Task<bool> SetZoomValueAsync(string deviceId, short value)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.SetZoomValueAsync(devicePath, value);
    }

    public virtual async Task<UvcValues> GetPanValuesAsync(string deviceId, UvcValueFlags flags)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.GetPanValuesAsync(devicePath, flags);
    }

    /// <summary>
    /// The full int is forwarded with no narrowing, and the utility's bool result is returned
    /// unchanged.
    /// </summary>
    public virtual async Task<bool> SetPanValueAsync(string deviceId, int value)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.SetPanValueAsync(devicePath, value);
    }

    public virtual async Task<UvcValues> GetTiltValuesAsync(string deviceId, UvcValueFlags flags)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.GetTiltValuesAsync(devicePath, flags);
    }

    /// <summary>
    /// Tilt mirrors pan: the full int goes to the utility and its bool result comes back as is.
    /// </summary>
    public virtual async Task<bool> SetTiltValueAsync(string deviceId, int value)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.SetTiltValueAsync(devicePath, value);
    }

    public virtual async Task EnableOsdMirrorAsync(string deviceId, bool enable)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        await UC.Common.Sytazo.SytazoCameraHidUtility.EnableOsdMirrorAsync(devicePath, enable);
    }

    /// <summary>
    /// Each call asks the camera again, so two calls in a row can give different answers if
    /// streaming starts or stops between them.
    /// </summary>
    public virtual async Task<bool> IsCameraStreamingAsync(string deviceId)
    {
        var devicePath = (await GetUvcHidDevicePathsAsync(deviceId)).Item1;
        return await UC.Common.Sytazo.SytazoCameraHidUtility.IsCameraStreamingAsync(devicePath);
    }

    /// <summary>
    /// This returns a pair of paths, but only the first one is read by the methods above. Each of
    /// them calls this lookup once per request, so a subclass that wants to reuse results would
    /// have to store them itself.
    /// </summary>
    public abstract Task<(string, string)> GetUvcHidDevicePathsAsync(string deviceId, bool withFileHidPath = false);

    /// <summary>
    /// Subclasses supply the Windows device-enumeration record for the given id.
    /// </summary>
    public abstract Task<Windows.Devices.Enumeration.DeviceInformation> GetCameraDeviceInformationAsync(string deviceId);
}
