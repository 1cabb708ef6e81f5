// Stand-in for UC.Common.Sytazo.SytazoCameraHidUtility, the HID control of the Sytazo cameras (device protocol not
// here). No protocol bytes: every call reads or changes the device path's SytazoDeviceState. Ranges of the UVC
// values are the stand-in's own: 0..100 (default 50) for image values, -100..100 for pan and tilt, 0..100 for zoom,
// and the enum's members for the modes.
using UC.Model;
using UC.Model.Sytazo;

namespace UC.Common.Sytazo;

public static class SytazoCameraHidUtility
{
    public static Task<UvcValues> GetBrightnessValueAsync(string path, UvcValueFlags flags) => Values(path, "Brightness", flags);
    public static Task<UvcValues> GetContrastValueAsync(string path, UvcValueFlags flags) => Values(path, "Contrast", flags);
    public static Task<UvcValues> GetHueValueAsync(string path, UvcValueFlags flags) => Values(path, "Hue", flags);
    public static Task<UvcValues> GetSaturationValueAsync(string path, UvcValueFlags flags) => Values(path, "Saturation", flags);
    public static Task<UvcValues> GetSharpnessValueAsync(string path, UvcValueFlags flags) => Values(path, "Sharpness", flags);
    public static Task<UvcValues> GetWhiteBalanceValueAsync(string path, UvcValueFlags flags) => Values(path, "WhiteBalance", flags);
    public static Task SetBrightnessValueAsync(string path, short value) => Set(path, "Brightness", (int)value);
    public static Task SetContrastValueAsync(string path, short value) => Set(path, "Contrast", (int)value);
    public static Task SetHueValueAsync(string path, short value) => Set(path, "Hue", (int)value);
    public static Task SetSaturationValueAsync(string path, short value) => Set(path, "Saturation", (int)value);
    public static Task SetSharpnessValueAsync(string path, short value) => Set(path, "Sharpness", (int)value);
    public static Task SetWhiteBalanceValueAsync(string path, short value) => Set(path, "WhiteBalance", (int)value);

    public static Task<UvcValues> GetAutoExposureCompensationAsync(string path, UvcValueFlags flags) => Values(path, "AutoExposureCompensation", flags);
    public static Task<UvcValues> GetAutoExposureLimitationAsync(string path, UvcValueFlags flags) => Values(path, "AutoExposureLimitation", flags);
    public static Task<UvcValues> GetManualExposureApertureAsync(string path, UvcValueFlags flags) => Values(path, "ManualExposureAperture", flags);
    public static Task<UvcValues> GetManualExposureGainAsync(string path, UvcValueFlags flags) => Values(path, "ManualExposureGain", flags);
    public static Task<UvcValues> GetManualExposureShutterAsync(string path, UvcValueFlags flags) => Values(path, "ManualExposureShutter", flags);
    public static Task SetAutoExposureCompensationAsync(string path, int value) => Set(path, "AutoExposureCompensation", value);
    public static Task SetAutoExposureLimitationAsync(string path, byte value) => Set(path, "AutoExposureLimitation", (int)value);
    public static Task SetManualExposureApertureAsync(string path, byte value) => Set(path, "ManualExposureAperture", (int)value);
    public static Task SetManualExposureGainAsync(string path, byte value) => Set(path, "ManualExposureGain", (int)value);
    public static Task SetManualExposureShutterAsync(string path, byte value) => Set(path, "ManualExposureShutter", (int)value);

    public static Task<UvcValues> GetAutoExposureValuesAsync(string path, UvcValueFlags flags) => ModeValues<SytazoAutoExposureMode>(path, flags);
    public static Task<UvcValues> GetAutoRegionalExposureValuesAsync(string path, UvcValueFlags flags) => ModeValues<SytazoRegionalExposureMode>(path, flags);
    public static Task<UvcValues> GetAutoWhiteBalanceValuesAsync(string path, UvcValueFlags flags) => ModeValues<SytazoAutoWhiteBalanceMode>(path, flags);
    public static Task SetAutoExposureModeAsync(string path, SytazoAutoExposureMode mode) => Set(path, nameof(SytazoAutoExposureMode), (int)mode);
    public static Task SetAutoRegionalExposureModeAsync(string path, SytazoRegionalExposureMode mode) => Set(path, nameof(SytazoRegionalExposureMode), (int)mode);
    public static Task SetAutoWhiteBalanceModeAsync(string path, SytazoAutoWhiteBalanceMode mode) => Set(path, nameof(SytazoAutoWhiteBalanceMode), (int)mode);

    public static Task<UvcValues> GetZoomValuesAsync(string path, UvcValueFlags flags) => Values(path, "Zoom", flags);
    public static Task<UvcValues> GetPanValuesAsync(string path, UvcValueFlags flags) => Values(path, "Pan", flags);
    public static Task<UvcValues> GetTiltValuesAsync(string path, UvcValueFlags flags) => Values(path, "Tilt", flags);
    public static async Task<bool> SetZoomValueAsync(string path, short value) { await Set(path, "Zoom", (int)value); return true; }
    public static async Task<bool> SetPanValueAsync(string path, int value) { await Set(path, "Pan", value); return true; }
    public static async Task<bool> SetTiltValueAsync(string path, int value) { await Set(path, "Tilt", value); return true; }

    public static Task<SytazoCameraMode> GetPtzModeAsync(string path) => Get(path, default(SytazoCameraMode));
    public static Task SetPtzModeAsync(string path, SytazoCameraMode mode) => Set(path, mode);
    public static Task<SytazoMirrorType> GetMirrorTypeAsync(string path) => Get(path, default(SytazoMirrorType));
    public static Task SetMirrorTypeAsync(string path, SytazoMirrorType type) => Set(path, type);
    public static Task<SytazoImageStyle> GetImageStyleAsync(string path) => Get(path, default(SytazoImageStyle));
    public static Task SetImageStyleAsync(string path, SytazoImageStyle style) => Set(path, style);
    public static Task<SytazoImageNoiseReduction> GetImageNoiseReductionAsync(string path) => Get(path, default(SytazoImageNoiseReduction));
    public static Task SetImageNoiseReductionAsync(string path, SytazoImageNoiseReduction value) => Set(path, value);

    public static Task<SensitivityLevel> GetAiFunctionSensitivityAsync(string path, SytazoCameraMode mode) =>
        Task.FromResult(SytazoDeviceState.Of(path).Get($"Sensitivity.{mode}", default(SensitivityLevel)));

    public static Task SetAiFunctionSensitivityAsync(string path, SytazoCameraMode mode, SensitivityLevel level)
    {
        SytazoDeviceState.Of(path).Set($"Sensitivity.{mode}", level);
        return Task.CompletedTask;
    }

    public static Task<SytazoCameraCapabilities> GetCameraCapabilitiesAsync(string path) => Task.FromResult(SytazoDeviceState.Of(path).Capabilities);
    public static Task<string> GetVersionAsync(string path) => Task.FromResult(SytazoDeviceState.Of(path).Version);
    public static Task<string> GetOtaKeyAsync(string path) => Task.FromResult(SytazoDeviceState.Of(path).OtaKey);
    public static Task<string> GetSerialNumberAsync(string path) => Task.FromResult(SytazoDeviceState.Of(path).SerialNumber);
    public static Task<bool> IsCameraStreamingAsync(string path) => Task.FromResult(SytazoDeviceState.Of(path).IsCameraStreaming);
    public static Task<bool> IsPtzSupportedAsync(string path) => Task.FromResult(SytazoDeviceState.Of(path).IsPtzSupported);

    public static Task EnablePtzAsync(string path, bool enable) => Set(path, "Ptz", enable);
    public static Task<bool> IsPtzEnabledAsync(string path) => Get(path, "Ptz");
    public static Task EnableUacAsync(string path, bool enable) => Set(path, "Uac", enable);
    public static Task<bool> IsUacEnabledAsync(string path) => Get(path, "Uac");
    public static Task EnableOutputBlackAsync(string path, bool enable) => Set(path, "OutputBlack", enable);
    public static Task<bool> IsOutputBlackEnabledAsync(string path) => Get(path, "OutputBlack");
    public static Task EnablePrivacyProtectionAsync(string path, bool enable) => Set(path, "PrivacyProtection", enable);
    public static Task<bool> IsPrivacyProtectionEnabledAsync(string path) => Get(path, "PrivacyProtection");
    public static Task EnableInSensorRoomAsync(string path, bool enable) => Set(path, "InSensorRoom", enable);
    public static Task<bool> IsInSensorRoomEnabledAsync(string path) => Get(path, "InSensorRoom");
    public static Task EnableAiSuperResolutionAsync(string path, bool enable) => Set(path, "AiSuperResolution", enable);
    public static Task<bool> IsAiSuperResolutionEnabledAsync(string path) => Get(path, "AiSuperResolution");
    public static Task EnableVideoFenceAsync(string path, bool enable) => Set(path, "VideoFence", enable);
    public static Task<bool> IsVideoFenceEnabledAsync(string path) => Get(path, "VideoFence");
    public static Task EnableVideoFenceMeasureAsync(string path, bool enable) => Set(path, "VideoFenceMeasure", enable);
    public static Task<bool> IsVideoFenceMeasureEnabledAsync(string path) => Get(path, "VideoFenceMeasure");
    public static Task EnableOsdMirrorAsync(string path, bool enable) => Set(path, "OsdMirror", enable);

    public static Task SetPresetPositionAsync(string path, byte preset) => Run(path, s => s.SavePreset(preset), $"preset {preset} set");
    public static Task InvokePresetPositionAsync(string path, byte preset) => Run(path, s => s.InvokePreset(preset), $"preset {preset} invoke");
    public static Task DeletePresetPositionAsync(string path, byte preset) => Run(path, s => s.DeletePreset(preset), $"preset {preset} delete");

    public static Task<NetworkInfo> GetNetworkConfigAsync(string path, byte nicNo)
    {
        var info = SytazoDeviceState.Of(path).Get($"Network.{nicNo}", new NetworkInfo());
        return Task.FromResult(new NetworkInfo { IsDhcpEnabled = info.IsDhcpEnabled, IpAddress = info.IpAddress, Mask = info.Mask, Gateway = info.Gateway });
    }

    public static Task SetNetworkConfigAsync(string path, NetworkInfo networkInfo, byte nicNo)
    {
        var info = new NetworkInfo { IsDhcpEnabled = networkInfo.IsDhcpEnabled, IpAddress = networkInfo.IpAddress, Mask = networkInfo.Mask, Gateway = networkInfo.Gateway };
        SytazoDeviceState.Of(path).Set($"Network.{nicNo}", info);
        return Task.CompletedTask;
    }

    public static Task<IReadOnlyCollection<VideoFencePointInfo>> GetVideoFenceAreaPointsAsync(string path) =>
        Task.FromResult(SytazoDeviceState.Of(path).Get<IReadOnlyCollection<VideoFencePointInfo>>("VideoFenceAreaPoints", []));

    public static Task SetVideoFenceAreaPointsAsync(string path, IReadOnlyCollection<VideoFencePointInfo> points)
    {
        SytazoDeviceState.Of(path).Set<IReadOnlyCollection<VideoFencePointInfo>>("VideoFenceAreaPoints", points.ToList());
        return Task.CompletedTask;
    }

    public static Task<IReadOnlyCollection<VideoFenceProjectionInfo>> GetVideoFenceAreaProjectionsAsync(string path) =>
        Task.FromResult(SytazoDeviceState.Of(path).AreaProjections);

    public static Task<IReadOnlyCollection<VideoFenceFaceInfo>> GetVideoFenceFacePositionsAsync(string path) =>
        Task.FromResult(SytazoDeviceState.Of(path).FacePositions);

    public static Task SetVideoFenceFakeHeadPostionsAsync(string path, IReadOnlyCollection<VideoFenceFakeHeadInfo> positions)
    {
        SytazoDeviceState.Of(path).Set<IReadOnlyCollection<VideoFenceFakeHeadInfo>>("VideoFenceFakeHeads", positions.ToList());
        return Task.CompletedTask;
    }

    public static Task EnterPtzCalibrationModeAsync(string path) => Set(path, "PtzCalibration", true);

    public static Task ExitPtzCalibrationModeAsync(string path, bool discardChanges) => Set(path, "PtzCalibration", false);

    public static Task ResetPtzCalibrationParametersAsync(string path) => Run(path, _ => { }, "ptz calibration reset");

    /// <summary>Moves the head one step while in calibration mode; false outside it.</summary>
    public static Task<bool> AdjustPtzCalibrationPositionAsync(string path, CalibrationMoveMode moveMode)
    {
        var state = SytazoDeviceState.Of(path);
        state.Record($"ptz calibration move {moveMode}");
        return Task.FromResult(state.Get("PtzCalibration", false));
    }

    /// <summary>Sends the firmware file through the file interface, reporting progress from 0 to 1.</summary>
    public static async Task UpgradeFirmwareAsync(string hidPath, string fileHidPath, string firmwareFilePath, IProgress<double>? progress)
    {
        SytazoDeviceState.Of(hidPath).Record($"upgrade {Path.GetFileName(firmwareFilePath)}");
        await SytazoDeviceState.Of(fileHidPath).SendFileAsync(firmwareFilePath, Path.GetFileName(firmwareFilePath), progress);
    }

    /// <summary>Writes the device's log to outFile; progress starts at startProgress percent and ends at 1.</summary>
    public static Task ExportLogAsync(string hidPath, string fileHidPath, string outFile, IProgress<double>? progress, int startProgress) =>
        SytazoDeviceState.Of(hidPath).ExportLogAsync(outFile, progress, startProgress);

    public static Task HidControlRequestAsync(string path, byte reqCmd, byte reqSubCmd, byte respCmd, byte respSubCmd)
    {
        SytazoDeviceState.Of(path).Request(reqCmd, reqSubCmd, null);
        return Task.CompletedTask;
    }

    public static Task HidControlRequestAsync(string path, byte reqCmd, byte reqSubCmd, byte[] data, byte respCmd, byte respSubCmd)
    {
        SytazoDeviceState.Of(path).Request(reqCmd, reqSubCmd, data);
        return Task.CompletedTask;
    }

    public static Task<T> HidControlRequestAsync<T>(string path, byte reqCmd, byte reqSubCmd, byte respCmd, byte respSubCmd, Func<ReadOnlyMemory<byte>, T> parse)
    {
        return Task.FromResult(parse(SytazoDeviceState.Of(path).Request(reqCmd, reqSubCmd, null)));
    }

    private static Task<UvcValues> Values(string path, string name, UvcValueFlags flags)
    {
        var (min, max, def) = name switch
        {
            "Pan" or "Tilt" => (-100, 100, 0),
            "Zoom" => (0, 100, 0),
            _ => (0, 100, 50),
        };
        return Task.FromResult(Select(flags, SytazoDeviceState.Of(path).Get(name, def), min, max, def));
    }

    private static Task<UvcValues> ModeValues<TMode>(string path, UvcValueFlags flags) where TMode : struct, Enum
    {
        var max = Enum.GetValues<TMode>().Max(x => Convert.ToInt32(x));
        return Task.FromResult(Select(flags, SytazoDeviceState.Of(path).Get(typeof(TMode).Name, 0), 0, max, 0));
    }

    private static UvcValues Select(UvcValueFlags flags, int current, int min, int max, int def) => new()
    {
        CurrentValue = flags.HasFlag(UvcValueFlags.CurrentValue) ? current : 0,
        MinValue = flags.HasFlag(UvcValueFlags.MinValue) ? min : 0,
        MaxValue = flags.HasFlag(UvcValueFlags.MaxValue) ? max : 0,
        Step = flags.HasFlag(UvcValueFlags.Step) ? 1 : 0,
        DefaultValue = flags.HasFlag(UvcValueFlags.DefaultValue) ? def : 0,
    };

    private static Task<T> Get<T>(string path, T defaultValue) where T : struct, Enum =>
        Task.FromResult(SytazoDeviceState.Of(path).Get(typeof(T).Name, defaultValue));

    private static Task Set<T>(string path, T value) where T : struct, Enum => Set(path, typeof(T).Name, value);

    private static Task<bool> Get(string path, string name) => Task.FromResult(SytazoDeviceState.Of(path).Get(name, false));

    private static Task Set<T>(string path, string name, T value) where T : notnull
    {
        SytazoDeviceState.Of(path).Set(name, value);
        return Task.CompletedTask;
    }

    private static Task Run(string path, Action<SytazoDeviceState> action, string entry)
    {
        var state = SytazoDeviceState.Of(path);
        action(state);
        state.Record(entry);
        return Task.CompletedTask;
    }
}
