/*
 * Declares the contract a Byod provider exposes: five change events, synchronous token and device
 * setters, and asynchronous queries and commands for availability, presets, microphone and speaker
 * volume and mute, entering and leaving, ingest state, camera mode, pan-tilt-zoom moves,
 * capabilities and output black status.
 */
using System;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using UC.Model.Byod;
using UC.Model.Sytazo;

namespace UC.Byod;

public interface IByodProvider
{
    public event EventHandler<AvailableChangedEventArgs> AvailableChanged;
    public event EventHandler<IngestChangedEventArgs> IngestChanged;
    /// <summary>
    /// Microphone and speaker changes share AudioVolumeChangedEventArgs, so one handler method can
    /// serve both events.
    /// </summary>
    public event EventHandler<AudioVolumeChangedEventArgs> MicrophoneVolumeChanged;
    public event EventHandler<AudioVolumeChangedEventArgs> SpeakerVolumeChanged;
    public event EventHandler<ByodingChangedEventArgs> ByodingChanged;

    void SetUdiToken(string appId, string token);

    void SetMicrophoneDevice(string deviceId);

    void SetSpeakerDevice(string deviceId);

    /// <summary>
    /// Unlike the microphone and speaker setters, camera selection returns a Task that callers
    /// should await.
    /// </summary>
    Task SetCameraDevice(string deviceId);

    /// <summary>
    /// Availability and volume reads return untyped JsonNode, so callers must pick out the fields
    /// they need.
    /// </summary>
    Task<JsonNode> GetAvailableAsync();

    Task<bool> IsByodingAsync();

    Task InvokePresetAsync(byte preset);

    Task<JsonNode> GetMicrophoneVolumeAsync();

    Task SetMicrophoneMuteAsync(bool mute);

    Task SetMicrophoneVolumeAsync(int volume);

    Task IncreaseMicrophoneVolumeAsync(int step);

    Task DecreaseMicrophoneVolumeAsync(int step);

    Task<JsonNode> GetSpeakerVolumeAsync();

    Task SetSpeakerVolumeAsync(int volume);

    Task SetSpeakerMuteAsync(bool mute);

    Task IncreaseSpeakerVolumeAsync(int step);

    Task DecreaseSpeakerVolumeAsync(int step);

    Task EnterAsync();

    Task LeaveAsync();

    Task<bool> IsIngestedAsync(ChannelType type);

    Task<SytazoCameraMode> GetCameraModeAsync();

    Task SetCameraModeAsync(SytazoCameraMode mode);

    Task<bool> PtzZoomAsync(ZoomMode mode, int step);

    Task<bool> PtzMoveAsync(MoveMode mode, int step);

    Task<string> GetCameraPathAsync();

    Task<bool> IsSupportedAsync();

    Task<bool> GetCameraVideoStatusAsync();

    Task<SytazoCameraCapabilities> GetCameraCapabilitiesAsync();

    Task<bool> GetCameraOutputBlackStatusAsync();

    Task SetCameraOutputBlackStatusAsync(bool status);
}
