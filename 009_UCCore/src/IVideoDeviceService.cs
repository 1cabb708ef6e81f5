/*
 * Defines the contract for controlling a video device, where every call names its target by a
 * device id string. GetCameraDeviceInfoAsync is the only member with a working default. It takes
 * the DeviceInformation that implementers supply through GetCameraDeviceInformationAsync and fills
 * a UcCameraDeviceInfo with its id, its name, and the vendor and product ids parsed from that id.
 * It then asks Windows device enumeration for the enabled interfaces of that device instance and
 * records which interface path belongs to each of three interface class categories. Every other
 * member with a body throws NotSupportedException by default, so an implementation provides only
 * the features its hardware has, and callers learn of a missing feature from the exception.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UC.Model;
using UC.Model.Sytazo;
using Windows.Devices.Enumeration;
using UC.Common;

namespace UC.Core;

/// <summary>
/// The default bodies below are reachable only through a reference typed as this interface, since a
/// class that does not implement a member does not expose the default on its own type.
/// </summary>
public interface IVideoDeviceService
{
    /// <summary>
    /// This has no body, so every implementer must supply it; returning null means the id has no
    /// camera, and GetCameraDeviceInfoAsync then throws KeyNotFoundException.
    /// </summary>
    Task<DeviceInformation> GetCameraDeviceInformationAsync(string deviceId);

    /// <summary>
    /// Because this method is async, the KeyNotFoundException and any enumeration failure surface
    /// when the returned task is awaited, not at the call itself.
    /// </summary>
    virtual async Task<UcCameraDeviceInfo> GetCameraDeviceInfoAsync(string deviceId)
    {
        var information = await GetCameraDeviceInformationAsync(deviceId);
        if (information == null)
            throw new KeyNotFoundException($"The device associated with `{deviceId}` does not have camera device");

        // The one Id value serves as InstanceId, as the text ResolveVidAndPid parses for the
        // vendor and product ids, and below as the DeviceInstanceId the interface query must
        // match.
        var info = new UcCameraDeviceInfo
        {
            InstanceId = information.Id,
            DeviceName = information.Name
        };
        (info.VendorId, info.ProductId) = information.Id.ResolveVidAndPid();

        // The query string uses Advanced Query Syntax and keeps only interfaces that are enabled,
        // whose interface class GUID is one of the three categories, and whose device instance id
        // equals information.Id. The B format writes each GUID in braces with hyphens. Passing
        // null requests no additional properties, and DeviceInformationKind.DeviceInterface makes
        // each result an interface rather than a device node.
        var informationCollection = await DeviceInformation.FindAllAsync(
            $"{SystemProperties.System.Devices.InterfaceEnabled}:=System.StructuredQueryType.Boolean#True AND " +
            $"({SystemProperties.System.Devices.InterfaceClassGuid}:=\"{DeviceGuids.KSCATEGORY_VIDEO:B}\" OR " +
            $"{SystemProperties.System.Devices.InterfaceClassGuid}:=\"{DeviceGuids.KSCATEGORY_CAPTURE:B}\" OR " +
            $"{SystemProperties.System.Devices.InterfaceClassGuid}:=\"{DeviceGuids.KSCATEGORY_VIDEO_CAMERA:B}\") AND " +
            $"{SystemProperties.System.Devices.DeviceInstanceId}:=\"{information.Id}\"", null, DeviceInformationKind.DeviceInterface);
        
        // Each interface id is searched case-insensitively for the braced GUID text, and the
        // if/else order tests video first. An id containing more than one of the GUIDs goes to the
        // earliest match, and when several interfaces fall in one category the last one enumerated
        // wins. A category with no interface leaves its path property unassigned.
        foreach(var item in informationCollection)
            if (item.Id.Contains(DeviceGuids.KSCATEGORY_VIDEO.ToString("B"), StringComparison.OrdinalIgnoreCase))
                info.VideoDevicePath = item.Id;
            else if (item.Id.Contains(DeviceGuids.KSCATEGORY_CAPTURE.ToString("B"), StringComparison.OrdinalIgnoreCase))
                info.CaptureDevicePath = item.Id;
            else if(item.Id.Contains(DeviceGuids.KSCATEGORY_VIDEO_CAMERA.ToString("B"), StringComparison.OrdinalIgnoreCase))
                info.CameraDevicePath = item.Id;
        
        return info;
    }
    
    /// <summary>
    /// From here on the defaults are not async, so the throw happens at the call, before any task
    /// exists. A caller that writes try { await service.X(...) } still catches it, but one that
    /// obtains the task before entering the try does not.
    /// </summary>
    Task DeletePresetPositionAsync(string deviceId, int preset)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    /// <summary>
    /// Each Enable method is paired with an Is...Enabled query further down. An implementation that
    /// overrides only one side of a pair leaves the other side throwing.
    /// </summary>
    Task EnableAiSuperResolutionAsync(string deviceId, bool enable)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task EnableInSensorRoomAsync(string deviceId, bool enable)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task EnablePrivacyProtectionAsync(string deviceId, bool enable)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task EnablePtzAsync(string deviceId, bool enable)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task EnableUacAsync(string deviceId, bool enable)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task EnableVideoFenceAsync(string deviceId, bool enable)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task EnableVideoFenceMeasureAsync(string deviceId, bool enable)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    /// <summary>
    /// Getters of this shape take UvcValueFlags and return a single UvcValues; the default ignores
    /// the flags.
    /// </summary>
    Task<UvcValues> GetAutoExposureCompensationAsync(string deviceId, UvcValueFlags flags)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<UvcValues> GetAutoExposureLimitationAsync(string deviceId, UvcValueFlags flags)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<UvcValues> GetAutoExposureValuesAsync(string deviceId, UvcValueFlags flags)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<UvcValues> GetAutoRegionalExposureValuesAsync(string deviceId, UvcValueFlags flags)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<UvcValues> GetAutoWhiteBalanceValuesAsync(string deviceId, UvcValueFlags flags)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    /// <summary>
    /// The default throws rather than returning zero, so an unsupported device cannot be mistaken
    /// for one that reports an empty capability value.
    /// </summary>
    Task<long> GetCameraCapabilitiesAsync(string deviceId)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<int> GetCameraMirrorTypeAsync(string deviceId)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<int> GetCameraModeAsync(string deviceId)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<int> GetImageNoiseReductionAsync(string deviceId)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<UvcValues> GetManualExposureApertureAsync(string deviceId, UvcValueFlags flags)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<UvcValues> GetManualExposureGainAsync(string deviceId, UvcValueFlags flags)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<UvcValues> GetManualExposureShutterAsync(string deviceId, UvcValueFlags flags)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    /// <summary>
    /// Collection getters throw rather than return an empty collection, so an unsupported device
    /// stays distinct from one that reports no points, projections or faces.
    /// </summary>
    Task<IReadOnlyCollection<VideoFencePointInfo>> GetVideoFenceAreaPointsAsync(string deviceId)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<IReadOnlyCollection<VideoFenceProjectionInfo>> GetVideoFenceAreaProjectionsAsync(string deviceId)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<IReadOnlyCollection<VideoFenceFaceInfo>> GetVideoFenceFacePositionsAsync(string deviceId)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<UvcValues> GetWhiteBalanceValueAsync(string deviceId, UvcValueFlags flags)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    /// <summary>
    /// Set, invoke and delete each take the preset as a plain int, and no default checks its range.
    /// </summary>
    Task InvokePresetPositionAsync(string deviceId, int preset)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<bool> IsAiSuperResolutionEnabledAsync(string deviceId)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<bool> IsInSensorRoomEnabledAsync(string deviceId)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<bool> IsPrivacyProtectionEnabledAsync(string deviceId)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<bool> IsPtzEnabledAsync(string deviceId)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<bool> IsPtzSupportedAsync(string deviceId)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<bool> IsUacEnabledAsync(string deviceId)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<bool> IsVideoFenceEnabledAsync(string deviceId)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<bool> IsVideoFenceMeasureEnabledAsync(string deviceId)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    /// <summary>
    /// Setters in this group take a raw int. No default validates it, so any range checking belongs
    /// to the implementation.
    /// </summary>
    Task SetAutoExposureCompensationAsync(string deviceId, int value)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task SetAutoExposureLimitationAsync(string deviceId, int value)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task SetAutoExposureModeAsync(string deviceId, int mode)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task SetAutoRegionalExposureModeAsync(string deviceId, int mode)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task SetAutoWhiteBalanceModeAsync(string deviceId, int mode)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task SetCameraMirrorTypeAsync(string deviceId, int mirrorType)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task SetCameraModeAsync(string deviceId, int mode)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task SetImageNoiseReductionAsync(string deviceId, int value)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task SetManualExposureApertureAsync(string deviceId, int value)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task SetManualExposureGainAsync(string deviceId, int value)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task SetManualExposureShutterAsync(string deviceId, int value)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task SetPresetPositionAsync(string deviceId, int preset)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    /// <summary>
    /// The whole point collection is passed in one call; the default never reads it, so a null
    /// collection is not rejected here.
    /// </summary>
    Task SetVideoFenceAreaPointsAsync(string deviceId, IReadOnlyCollection<VideoFencePointInfo> points)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task SetVideoFenceFakeHeadPostionsAsync(string deviceId, IReadOnlyCollection<VideoFenceFakeHeadInfo> points)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task SetWhiteBalanceValueAsync(string deviceId, int value)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    /// <summary>
    /// Sensitivity is addressed per mode: the getter takes a mode, and the setter takes a mode and
    /// a level.
    /// </summary>
    Task<int> GetAiFunctionSensitivityAsync(string deviceId, int mode)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task SetAiFunctionSensitivityAsync(string deviceId, int mode, int level)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    /// <summary>
    /// Brightness, contrast, hue, saturation and sharpness follow the same pattern as exposure and
    /// white balance: set with an int, get with flags.
    /// </summary>
    Task SetBrightnessValueAsync(string deviceId, int value)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<UvcValues> GetBrightnessValueAsync(string deviceId, UvcValueFlags flags)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task SetContrastValueAsync(string deviceId, int value)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<UvcValues> GetContrastValueAsync(string deviceId, UvcValueFlags flags)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task SetHueValueAsync(string deviceId, int value)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<UvcValues> GetHueValueAsync(string deviceId, UvcValueFlags flags)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task SetSaturationValueAsync(string deviceId, int value)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<UvcValues> GetSaturationValueAsync(string deviceId, UvcValueFlags flags)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task SetSharpnessValueAsync(string deviceId, int value)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<UvcValues> GetSharpnessValueAsync(string deviceId, UvcValueFlags flags)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<int> GetImageStyleAsync(string deviceId)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task SetImageStyleAsync(string deviceId, int style)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }
    
    Task EnableOutputBlackAsync(string deviceId, bool enable)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }
    
    Task<bool> IsOutputBlackEnabledAsync(string deviceId)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }    
    
    /// <summary>
    /// The left and right adjustments take only the device id, with no amount parameter.
    /// </summary>
    Task AdjustTracingLeftAsync(string deviceId)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }
    
    Task AdjustTracingRightAsync(string deviceId)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }
    
    /// <summary>
    /// nicNo selects which network interface is read or written; the setter passes a whole
    /// NetworkInfo for that interface.
    /// </summary>
    Task<NetworkInfo> GetNetworkConfigAsync(string deviceId, int nicNo)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }
    
    Task SetNetworkConfigAsync(string deviceId, NetworkInfo networkInfo, int nicNo)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }
    
    /// <summary>
    /// These defaults keep no state, so nothing here enforces entering calibration before adjusting
    /// or exiting.
    /// </summary>
    Task EnterPtzCalibrationModeAsync(string deviceId)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task ExitPtzCalibrationModeAsync(string deviceId, bool discardChanges)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task ResetPtzCalibrationParametersAsync(string deviceId)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    /// <summary>
    /// This method and the zoom, pan and tilt setters return a bool as well as completing.
    /// </summary>
    Task<bool> AdjustPtzCalibrationPositionAsync(string deviceId, CalibrationMoveMode moveMode)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }
    
    Task<UvcValues> GetZoomValuesAsync(string deviceId, UvcValueFlags flags)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    /// <summary>
    /// Zoom takes a short while pan and tilt take an int, so a caller holding an int zoom value
    /// must narrow it first.
    /// </summary>
    Task<bool> SetZoomValueAsync(string deviceId, short value)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }
    
    Task<UvcValues> GetPanValuesAsync(string deviceId, UvcValueFlags flags)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<bool> SetPanValueAsync(string deviceId, int value)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }
    
    Task<UvcValues> GetTiltValuesAsync(string deviceId, UvcValueFlags flags)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    Task<bool> SetTiltValueAsync(string deviceId, int value)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }
    
    Task EnableOsdMirrorAsync(string deviceId, bool enable)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }
    
    /// <summary>
    /// On an unsupported device this throws instead of returning false, so callers that probe
    /// streaming state must catch NotSupportedException.
    /// </summary>
    Task<bool> IsCameraStreamingAsync(string deviceId)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }
}
