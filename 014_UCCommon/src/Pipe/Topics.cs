namespace UC.Common.Pipe;

/// <summary>
/// The topics on Align.Service's pipe, used by name (<c>nameof(Topics.X)</c>). The prefix names the
/// service that handles them: Byod_ (ByodService), Ingest_ (IngestService), Process_ (ProcessLauncher).
/// </summary>
public enum Topics
{
    // Requests to ByodService
    Byod_IsAvailable,
    Byod_IsByoding,
    Byod_IsIngested,
    Byod_Enter,
    Byod_Leave,
    Byod_InvokePreset,
    Byod_StorePreset,
    Byod_Move,
    Byod_Zoom,
    Byod_GetCameraMode,
    Byod_SetCameraMode,
    Byod_GetCameraCapabilities,
    Byod_GetCameraVideoStatus,
    Byod_GetCameraOutputBlackStatus,
    Byod_SetCameraOutputBlackStatus,
    Byod_GetMicrophoneVolume,
    Byod_SetMicrophoneVolume,
    Byod_SetMicrophoneMute,
    Byod_IncreaseMicrophoneVolume,
    Byod_DecreaseMicrophoneVolume,
    Byod_GetSpeakerVolume,
    Byod_SetSpeakerVolume,
    Byod_SetSpeakerMute,
    Byod_IncreaseSpeakerVolume,
    Byod_DecreaseSpeakerVolume,

    // Notifications from ByodService
    Byod_AvailableChanged,
    Byod_ByodingChanged,
    Byod_IngestChanged,
    Byod_MicrophoneVolumeChanged,
    Byod_SpeakerVolumeChanged,

    // Requests to IngestService and ProcessLauncher
    Ingest_SwitchIngestType,
    Process_LaunchApplication,
}
