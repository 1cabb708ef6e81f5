using System.Collections.Generic;
using System.Threading.Tasks;
using UC.Audio;
using UC.Camera;

namespace UC.Core.Sytazo;

/// <summary>
/// Every member has a default body that throws NotSupportedException naming the device. An
/// implementer overrides only the features its hardware offers, so callers must expect the
/// exception on any member.
/// </summary>
public interface IScreenShareSettings
{
    /// <summary>
    /// Determine whether the device supports screen sharing functionality
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <returns></returns>
    bool IsScreenShareSupported(string deviceId) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Get supported screen share functions
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <returns></returns>
    Task<ScreenShareFunctions> GetSupportFunctionsAsync(string deviceId) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Get screen share functions states
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <returns></returns>
    Task<ScreenShareStates> GetFunctionStatesAsync(string deviceId) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Enable disable AirPlay
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <param name="enable">Enable</param>
    /// <returns></returns>
    void EnableAirplay(string deviceId, bool enable) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Enable disable Miracast
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <param name="enable">Enable</param>
    /// <returns></returns>
    void EnableMiracast(string deviceId, bool enable) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Set display share connect mode
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <param name="connectverify">0 ~ 3</param>
    /// <returns></returns>
    Task EnableConnectionVerificationAsync(string deviceId, int connectverify) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Enable disable dongle accelerate
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <param name="enable">Enable</param>
    /// <returns></returns>
    Task EnableDongleAccelerateAsync(string deviceId, bool enable) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Get pin code
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <returns></returns>
    Task<string> GetPinCodeAsync(string deviceId) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Determine whether the device supports showing the screen share pin code
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <returns></returns>
    bool IsPinCodeSupported(string deviceId) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Whether the screen share pin code setting is set to checked
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <returns></returns>
    bool IsShowPinCodeEnabled(string deviceId) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Enable disable showing the screen share pin code
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <param name="enable">Enable</param>
    /// <returns></returns>
    void EnableShowPinCode(string deviceId, bool enable) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Enable disable hide udisk
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <param name="enable">Enable</param>
    /// <returns></returns>
    void EnableHideUdisk(string deviceId, bool enable) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Enable disable remote input
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <param name="enable">Enable</param>
    /// <returns></returns>
    void EnableRemoteInput(string deviceId, bool enable) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Get screen share current microphone
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <returns></returns>
    Task<AudioDeviceInfo?> GetByodCurrentMicrophoneAsync(string deviceId) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Get screen share current camera
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <returns></returns>
    CameraDeviceInfo GetByodCurrentCamera(string deviceId) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Get supported microphones for screen sharing
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <returns></returns>
    Task<IEnumerable<AudioDeviceInfo>> GetByodSupportedMicrophoneListAsync(string deviceId) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Get supported cameras for screen sharing
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <returns></returns>
    IEnumerable<CameraDeviceInfo> GetByodSupportedCameraList(string deviceId) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Configure BYOM microphone
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <param name="microphoneId">Microphone ID</param>
    /// <returns></returns>
    void ConfigByodMicrophone(string deviceId, string microphoneId) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Configure screen share camera
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <param name="cameraId">Camera ID</param>
    /// <returns></returns>
    void ConfigByodCamera(string deviceId, string cameraId) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
}

/// <summary>
/// This lists which screen-share functions a device offers, while ScreenShareStates holds their
/// current values. There is no pin code flag here, because pin code support is asked through
/// IsPinCodeSupported instead.
/// </summary>
public class ScreenShareFunctions
{
    public bool Airplay { get; set; }

    public bool Miracast { get; set; }

    public bool DongleAccelerate { get; set; }

    public bool ConnectionVerification { get; set; }

    public bool RemoteInput { get; set; }

    public bool HideUdisk { get; set; }
}

/// <summary>
/// This mirrors ScreenShareFunctions, except that ConnectionVerification is a mode number and not a
/// flag. It uses the same 0 to 3 range taken by EnableConnectionVerificationAsync.
/// </summary>
public class ScreenShareStates
{
    public bool Airplay { get; set; }

    public bool Miracast { get; set; }

    public bool DongleAccelerate { get; set; }

    /// <summary>
    /// This is the connection verification mode. It is the same value passed as connectverify to
    /// EnableConnectionVerificationAsync, documented there as 0 to 3.
    /// </summary>
    public int ConnectionVerification { get; set; }

    public bool HideUdisk { get; set; }

    public bool RemoteInput { get; set; }
}
