using UC.Audio;
using UC.Camera;

namespace Byod.Services;

/// <summary>
/// Event arguments for camera device changed events
/// </summary>
public class CameraDeviceChangedEventArgs : EventArgs
{
    /// <summary>
    /// Holds the camera involved in the change and whether it became active; both values are fixed
    /// when the event is raised.
    /// </summary>
    public CameraDeviceChangedEventArgs(CameraDeviceInfo deviceInfo, bool isActived)
    {
        CameraDevice = deviceInfo;
        IsActived = isActived;
    }

    public CameraDeviceInfo CameraDevice { get; }

    public bool IsActived { get; }
}

/// <summary>
/// Event arguments for microphone device changed events
/// </summary>
public class MicrophoneDeviceChangedEventArgs : EventArgs
{
    /// <summary>
    /// Same shape as the camera arguments, for a microphone AudioDeviceInfo and its active state.
    /// </summary>
    public MicrophoneDeviceChangedEventArgs(AudioDeviceInfo deviceInfo, bool isActived)
    {
        AudioDevice = deviceInfo;
        IsActived = isActived;
    }

    public AudioDeviceInfo AudioDevice { get; }

    public bool IsActived { get; }
}

/// <summary>
/// Event arguments for speaker device changed events
/// </summary>
public class SpeakerDeviceChangedEventArgs : EventArgs
{
    /// <summary>
    /// Same shape as the microphone arguments; speakers are raised as a separate event type so
    /// handlers can tell the two kinds of audio device apart.
    /// </summary>
    public SpeakerDeviceChangedEventArgs(AudioDeviceInfo deviceInfo, bool isActived)
    {
        AudioDevice = deviceInfo;
        IsActived = isActived;
    }

    public AudioDeviceInfo AudioDevice { get; }

    public bool IsActived { get; }
}
