/*
 * Provides static helpers for the BYOD screen-share microphone and camera settings. The current
 * microphone is the default capture device reported by AudioApi. The current camera is the one
 * whose name matches the name held by ScreenShareSettingHelper. The supported lists drop any
 * device that the audio or camera blacklist filters contain. Configuring a camera turns its ID
 * into a name first, because both stores keep the name, and then writes the share-server setting
 * before the global config.
 */
using UC.Audio;
using UC.Camera;
using UC.Common;
using UC.Common.Media;
using UC.Common.Media.DeviceFilters;
using UC.Common.ScreenShare;

namespace UC.Core.Sytazo;

public static class ScreenShareSettingsUtil
{
    public static async Task<AudioDeviceInfo?> GetByodCurrentMicrophoneAsync()
    {
        // Only a capture device flagged as the default qualifies; if none is, an exception is
        // thrown instead of null being returned.
        var microphone = (await AudioApi.GetAudioDeviceListAsync())
            .FirstOrDefault(a => a.DataFlow == UDataFlow.eCapture && a.IsDefaultAudioDevice);
        if (microphone == null)
        {
            throw new Exception("Microphone not found");
        }

        return microphone;
    }

    public static CameraDeviceInfo GetByodCurrentCamera()
    {
        var cameraName = ScreenShareSettingHelper.GetByodSelectedCamera();
        // Matching is by exact name, so a saved name with no matching camera ends in the exception
        // below.
        var camera = CameraApi.GetCameraDeviceList().FirstOrDefault(a => a.Name == cameraName);
        if (camera == null)
        {
            throw new Exception($"Camera not found: {cameraName}");
        }

        return camera;
    }

    public static async Task<IEnumerable<AudioDeviceInfo>> GetByodSupportedMicrophoneListAsync()
    {
        return (await AudioApi.GetAudioDeviceListAsync()).Where(a => a.DataFlow == UDataFlow.eCapture)
            .Where(a => !AudioBlacklistFilter.Contains(new MediaDeviceInfo(a.DeviceId, a.Name)));
    }

    public static IEnumerable<CameraDeviceInfo> GetByodSupportedCameraList()
    {
        return CameraApi.GetCameraDeviceList().Where(a => !CameraBlacklistFilter.Contains(new MediaDeviceInfo(a.DeviceId, a.Name)));
    }

    public static void ConfigByodMicrophone(string microphoneId)
    {
        AudioApi.SetDefaultAudioDevice(microphoneId, URole.eConsole);
    }

    public static void ConfigByodCamera(string cameraId)
    {
        var camera = CameraApi.GetCameraDeviceList().FirstOrDefault(a => a.DeviceId == cameraId);
        if (camera == null)
        {
            throw new Exception($"Camera not found: {cameraId}");
        }

        var cameraName = camera.Name;

        // Each failed write throws; if the global config write fails, the share-server setting has
        // already been changed.
        if (ScreenShareSettingHelper.SetByodSelectedCamera(cameraName) == false)
        {
            throw new Exception(
                $@"Failed to write ByomSelectedCamera={cameraName} to C:\Users\Skype\AppData\Roaming\ExceedShareServer\setting.ini");
        }


        if (GlobalConfig.WriteGlobalConfig(GlobalConfig.GlobalConfigKeysMap[GlobalConfig.GlobalConfigKeys.Camera],
                cameraName) == false)
        {
            throw new Exception($@"Failed to write ByomSelectedCamera={cameraName} to global config");
        }
    }
}
