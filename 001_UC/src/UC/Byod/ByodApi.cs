/*
 * Exposes one static entry point that, on first use, picks a device-specific IByodProvider from
 * the SystemInformation.Current flags and forwards every public call to it after writing a log
 * line. The provider's five change events are relayed as matching static events with a null
 * sender. When the static constructor captured a SynchronizationContext, each event is posted to
 * it; otherwise it is raised inline on the provider's thread. Callers need no setup call, because
 * the type initializer has built the provider and the relays before any member runs.
 */
using System;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Logging;
using UC.Model.Byod;
using UC.Model.Sytazo;

namespace UC.Byod;

public static class ByodApi
{
    /// <summary>
    /// The single backend that all calls and events go through, chosen once during type
    /// initialization and not reassigned anywhere in this class.
    /// </summary>
    private static IByodProvider? m_provider;
    /// <summary>
    /// Context of the thread that first touched ByodApi, or null when that thread has none, in
    /// which case events are raised synchronously.
    /// </summary>
    private static SynchronizationContext? m_synchronizationContext;
    public static event EventHandler<AvailableChangedEventArgs>? AvailableChanged;
    public static event EventHandler<IngestChangedEventArgs>? IngestChanged;
    public static event EventHandler<AudioVolumeChangedEventArgs>? MicrophoneVolumeChanged;
    public static event EventHandler<AudioVolumeChangedEventArgs>? SpeakerVolumeChanged;
    public static event EventHandler<ByodingChangedEventArgs>? ByodingChanged;

    static ByodApi()
    {
        // The provider is built before the context is captured, but the relay lambdas read
        // m_synchronizationContext each time an event fires, so events after this constructor
        // finishes use the captured context.
        InitializeProvider();
        m_synchronizationContext = SynchronizationContext.Current;
    }

    private static void InitializeProvider()
    {
        var si = SystemInformation.Current;
        // Flags are checked in order, so a device reporting both IsElnebexIfp7 and IsElnebexBar75
        // gets the XBoardV7 provider.
        if (si.IsElnebexIfp7)
        {
            Logger.Info($"ByodApi: use XBoardV7ByodProvider");
            m_provider = new Providers.XBoardV7ByodProvider();
        }
        else if (si.IsElnebexBar75)
        {
            Logger.Info($"ByodApi: use VideoBarByodProvider");
            m_provider = new Providers.VideoBarByodProvider();
        }
        else
        {
            // Any other device still gets a provider, with only a warning logged, so m_provider is
            // non-null after every path here.
            Logger.Warn($"ByodApi: unknown device, fallback VideoBarByodProvider");
            m_provider = new Providers.VideoBarByodProvider();
        }

        // Each relay below follows the same pattern: it forwards the provider's args object
        // unchanged, with null as the sender since the events are static.
        m_provider.AvailableChanged += (s, e) =>
        {
            if (m_synchronizationContext != null)
            {
                // Post queues the invoke and returns at once, so subscribers run later on the
                // captured context's thread, not inside the provider's callback; the event field
                // is read when the posted delegate runs, so handlers added or removed before then
                // are honoured.
                m_synchronizationContext.Post(_ => { AvailableChanged?.Invoke(null, e); }, null);
            }
            else
            {
                // Without a context, subscribers run synchronously on whatever thread the provider
                // raised the event from.
                AvailableChanged?.Invoke(null, e);
            }
        };

        m_provider.IngestChanged += (s, e) =>
        {
            if (m_synchronizationContext != null)
            {
                m_synchronizationContext.Post(_ => { IngestChanged?.Invoke(null, e); }, null);
            }
            else
            {
                IngestChanged?.Invoke(null, e);
            }
        };

        // Microphone and speaker relays share AudioVolumeChangedEventArgs but stay on separate
        // events, so subscribers can tell the two apart only by which event fired.
        m_provider.MicrophoneVolumeChanged += (s, e) =>
        {
            if (m_synchronizationContext != null)
            {
                m_synchronizationContext.Post(_ => { MicrophoneVolumeChanged?.Invoke(null, e); }, null);
            }
            else
            {
                MicrophoneVolumeChanged?.Invoke(null, e);
            }
        };

        m_provider.SpeakerVolumeChanged += (s, e) =>
        {
            if (m_synchronizationContext != null)
            {
                m_synchronizationContext.Post(_ => { SpeakerVolumeChanged?.Invoke(null, e); }, null);
            }
            else
            {
                SpeakerVolumeChanged?.Invoke(null, e);
            }
        };

        m_provider.ByodingChanged += (s, e) =>
        {
            if (m_synchronizationContext != null)
            {
                m_synchronizationContext.Post(_ => { ByodingChanged?.Invoke(null, e); }, null);
            }
            else
            {
                ByodingChanged?.Invoke(null, e);
            }
        };
    }

    /// <summary>
    /// Logs the appId but writes *** in place of the token, so the token value does not reach this
    /// log line.
    /// </summary>
    public static void SetUdiToken(string appId, string token)
    {
        Logger.Info($"ByodApi.SetUdiToken: {appId}, ***");
        Provider.SetUdiToken(appId, token);
    }

    /// <summary>
    /// Gives an InvalidOperationException instead of a NullReferenceException if m_provider is
    /// null; in the async methods that exception is stored in the returned Task rather than thrown
    /// at the call.
    /// </summary>
    private static IByodProvider Provider => m_provider ?? throw new InvalidOperationException("Byod provider not initialized");

    /// <summary>
    /// Unlike most members here, this forwards synchronously, so the provider's work and any
    /// exception happen on the caller's thread.
    /// </summary>
    public static void SetMicrophoneDevice(string deviceId)
    {
        Logger.Info($"ByodApi.SetMicrophoneDevice: {deviceId}");
        Provider.SetMicrophoneDevice(deviceId);
    }

    public static void SetSpeakerDevice(string deviceId)
    {
        Logger.Info($"ByodApi.SetSpeakerDevice: {deviceId}");
        Provider.SetSpeakerDevice(deviceId);
    }

    public static async Task SetCameraDevice(string deviceId)
    {
        Logger.Info($"ByodApi.SetCameraDevice: {deviceId}");
        await Provider.SetCameraDevice(deviceId);
    }

    /// <summary>
    /// Returns the provider's JsonNode as is, with no parsing or validation here.
    /// </summary>
    public static async Task<JsonNode> GetAvailableAsync()
    {
        Logger.Info($"ByodApi.GetAvailableAsync");
        return await Provider.GetAvailableAsync();
    }

    public static async Task<bool> IsByodingAsync()
    {
        Logger.Info($"ByodApi.IsByodingAsync");
        return await Provider.IsByodingAsync();
    }

    /// <summary>
    /// The preset is a byte, so only 0 to 255 can be passed; it is forwarded without further
    /// checks.
    /// </summary>
    public static async  Task InvokePresetAsync(byte preset)
    {
        Logger.Info($"ByodApi.InvokePreset: {preset}");
        await Provider.InvokePresetAsync(preset);
    }

    public static async Task<JsonNode> GetMicrophoneVolumeAsync()
    {
        Logger.Info($"ByodApi.GetMicrophoneVolumeAsync");
        return await Provider.GetMicrophoneVolumeAsync();
    }

    public static async Task SetMicrophoneMuteAsync(bool mute)
    {
        Logger.Info($"ByodApi.SetMicrophoneMute: {mute}");
        await Provider.SetMicrophoneMuteAsync(mute);
    }

    public static async Task SetMicrophoneVolumeAsync(int volume)
    {
        Logger.Info($"ByodApi.SetMicrophoneVolume: {volume}");
        await Provider.SetMicrophoneVolumeAsync(volume);
    }

    /// <summary>
    /// The step is forwarded unchecked; this class does not clamp the resulting volume.
    /// </summary>
    public static async Task IncreaseMicrophoneVolumeAsync(int step)
    {
        Logger.Info($"ByodApi.IncreaseMicrophoneVolume: {step}");
        await Provider.IncreaseMicrophoneVolumeAsync(step);
    }

    public static async Task DecreaseMicrophoneVolumeAsync(int step)
    {
        Logger.Info($"ByodApi.DecreaseMicrophoneVolume: {step}");
        await Provider.DecreaseMicrophoneVolumeAsync(step);
    }

    public static async Task<JsonNode> GetSpeakerVolumeAsync()
    {
        Logger.Info($"ByodApi.GetSpeakerVolume");
        return await Provider.GetSpeakerVolumeAsync();
    }

    public static async Task SetSpeakerVolumeAsync(int volume)
    {
        Logger.Info($"ByodApi.SetSpeakerVolume: {volume}");
        await Provider.SetSpeakerVolumeAsync(volume);
    }

    public static async Task SetSpeakerMuteAsync(bool mute)
    {
        Logger.Info($"ByodApi.SetSpeakerMute: {mute}");
        await Provider.SetSpeakerMuteAsync(mute);
    }

    public static async Task IncreaseSpeakerVolumeAsync(int step)
    {
        Logger.Info($"ByodApi.IncreaseSpeakerVolume: {step}");
        await Provider.IncreaseSpeakerVolumeAsync(step);
    }

    public static async Task DecreaseSpeakerVolumeAsync(int step)
    {
        Logger.Info($"ByodApi.DecreaseSpeakerVolume: {step}");
        await Provider.DecreaseSpeakerVolumeAsync(step);
    }

    public static async Task EnterAsync()
    {
        Logger.Info($"ByodApi.Enter");
        await Provider.EnterAsync();
    }

    public static async Task LeaveAsync()
    {
        Logger.Info($"ByodApi.Leave");
        await Provider.LeaveAsync();
    }

    /// <summary>
    /// Queries one ChannelType per call, each time from the provider with nothing cached here.
    /// </summary>
    public static async Task<bool> IsIngestedAsync(ChannelType type)
    {
        Logger.Info($"ByodApi.IsIngestedAsync type: {type}");
        return await Provider.IsIngestedAsync(type);
    }

    public static async Task<SytazoCameraMode> GetCameraModeAsync()
    {
        Logger.Info($"ByodApi.GetCameraMode");
        return await Provider.GetCameraModeAsync();
    }

    public static async Task SetCameraModeAsync(SytazoCameraMode mode)
    {
        Logger.Info($"ByodApi.SetCameraMode: {mode}");
        await Provider.SetCameraModeAsync(mode);
    }

    public static async Task<bool> PtzZoomAsync(ZoomMode mode, int step)
    {
        // Checked before logging, so an out-of-range step such as 256 or -1 is neither logged nor
        // sent; because this is an async method, the ArgumentOutOfRangeException faults the
        // returned Task rather than throwing at the call site.
        if (step < 0 || step > 255)
            throw new ArgumentOutOfRangeException(nameof(step), "step must be between 0 and 255");

        Logger.Info($"ByodApi.Zoom: {mode}, step: {step}");
        return await Provider.PtzZoomAsync(mode, step);
    }

    public static async Task<bool> PtzMoveAsync(MoveMode mode, int step)
    {
        if (step < 0 || step > 255)
            throw new ArgumentOutOfRangeException(nameof(step), "step must be between 0 and 255");

        // Only the mode is logged here, not the step, unlike PtzZoomAsync.
        Logger.Info($"ByodApi.Move: {mode}");
        return await Provider.PtzMoveAsync(mode, step);
    }

    public static async Task<string> GetCameraPathAsync()
    {
        Logger.Info($"ByodApi.GetCameraPathAsync");
        return await Provider.GetCameraPathAsync();

    }

    public static async Task<bool> IsSupportedAsync()
    {
        Logger.Info($"ByodApi.IsSupportedAsync");
        return await Provider.IsSupportedAsync();

    }

    public static async Task<bool> GetCameraVideoStatusAsync()
    {
        Logger.Info($"ByodApi.GetCameraVideoStatus");
        return await Provider.GetCameraVideoStatusAsync();

    }

    public static async Task<SytazoCameraCapabilities> GetCameraCapabilitiesAsync()
    {
        Logger.Info($"ByodApi.GetCameraCapabilities");
        return await Provider.GetCameraCapabilitiesAsync();

    }

    /// <summary>
    /// The black-output state is read from the provider on every call, with nothing cached here;
    /// SetCameraOutputBlackStatusAsync below changes it through a separate call.
    /// </summary>
    public static async Task<bool> GetCameraOutputBlackStatusAsync()
    {
        Logger.Info($"ByodApi.GetCameraOutputBlackStatus");
        return await Provider.GetCameraOutputBlackStatusAsync();

    }

    public static async Task SetCameraOutputBlackStatusAsync(bool status)
    {
        Logger.Info($"ByodApi.SetCameraOutputBlackStatus: {status}");
        await Provider.SetCameraOutputBlackStatusAsync(status);
    }
}
