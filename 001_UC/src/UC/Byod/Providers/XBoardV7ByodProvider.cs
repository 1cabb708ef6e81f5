/*
 * Keeps screen-share state for a device from UDI notifications and passes microphone, speaker and
 * camera commands to CoreAudioApi, a CameraController and a HID utility. SetUdiToken registers the
 * four notification paths and subscribes, after which UdiCommunication_NotifyReceived sends each
 * notification to a handler. The handlers update the shared fields m_isByoding, m_isIngested,
 * m_isPC, m_currentExceedShareId and m_exceedShareDevices, and raise ByodingChanged and
 * IngestChanged. IsByodingAsync and IsIngestedAsync report the same fields. Audio calls need
 * SetMicrophoneDevice or SetSpeakerDevice first. Camera calls need SetCameraDevice first, which
 * fills m_cameraController and m_uvcCtrlHidPath.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using UC.Camera;
using UC.Common;
using UC.Common.Sytazo;
using UC.Common.Logging;
using UC.CoreAudio;
using UC.Model.Byod;
using UC.Model.Sytazo;
using Win.Communication.UDI;
using Windows.Devices.Enumeration;

namespace UC.Byod.Providers;

internal class XBoardV7ByodProvider : IByodProvider
{
    public event EventHandler<AvailableChangedEventArgs>? AvailableChanged;
    public event EventHandler<IngestChangedEventArgs>? IngestChanged;
    public event EventHandler<AudioVolumeChangedEventArgs>? MicrophoneVolumeChanged;
    public event EventHandler<AudioVolumeChangedEventArgs>? SpeakerVolumeChanged;
    public event EventHandler<ByodingChangedEventArgs>? ByodingChanged;

    /// <summary>
    /// The constructor subscribes to the static CoreAudioApi.VolumeChanged event, so changes on any
    /// endpoint reach OnVolumeChanged, which passes on only those matching the stored microphone or
    /// speaker id.
    /// </summary>
    public XBoardV7ByodProvider()
    {
        CoreAudioApi.VolumeChanged += OnVolumeChanged;
    }

    #region 进出beid
    /// <summary>
    /// Stores the app id and token, registers the four notification paths with the shared
    /// UdiCommunication instance, and then attaches the dispatcher. No notification is handled
    /// until this has run.
    /// </summary>
    public void SetUdiToken(string appId, string token)
    {
        m_appId = appId;
        m_udiToken = token;

        List<string> paths = [
    ExceedShareDongleNotifyShowUrl,    // dongle投屏通知显示
    ExceedShareFunctionStateUrl, // 投屏状态
    ExceedShareSenderDisconnectedUrl, // 发送端断开
    ExceedShareSenderConnectedUrl, // 发送端连接
];
        UdiCommunication.GetInstance().AddMonitorApis(paths);

        UdiCommunication.GetInstance().NotifyReceived += UdiCommunication_NotifyReceived;
    }

    private string m_appId = "";
    private string m_udiToken = "";
    /// <summary>
    /// Holds the id of the share now on screen, or empty when there is none. Stop and disconnect
    /// notifications clear the state only when their id equals this value, and because blank ids
    /// are rejected first, an empty value never matches.
    /// </summary>
    private string m_currentExceedShareId = "";
    /// <summary>
    /// Maps each connected sender id to its kind. A PC start is honoured only for ids recorded here
    /// as PC, and the entry count drives the WirelessDongle channel.
    /// </summary>
    private Dictionary<string, ExceedShareType> m_exceedShareDevices = [];

    /// <summary>
    /// EventName is compared with the same constants passed to AddMonitorApis. Any other name is
    /// dropped silently.
    /// </summary>
    private void UdiCommunication_NotifyReceived(object? sender, NotifyInfo e)
    {
        switch (e.EventName)
        {
            case ExceedShareDongleNotifyShowUrl:
                HandleExceedShareDongleNotifyShow(e);
                break;
            case ExceedShareFunctionStateUrl:
                HandleExceedShareFunctionState(e);
                break;
            case ExceedShareSenderDisconnectedUrl:
                HandleExceedShareSenderDisconnected(e);
                break;
            case ExceedShareSenderConnectedUrl:
                HandleExceedShareSenderConnected(e);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// JsonNode.Parse throws on malformed content, and GetValue&lt;string&gt; throws if "id" is not
    /// a string. The id is written to m_currentExceedShareId before the blank check, so an empty id
    /// clears the current share id while the three flags keep their old values.
    /// </summary>
    private void HandleExceedShareDongleNotifyShow(NotifyInfo e)
    {
        Logger.Info("V7ByodProvider.HandleExceedShareDongleNotifyShow " + e.Content);
        var node = JsonNode.Parse(e.Content);
        // 取出id
        m_currentExceedShareId = node?["id"]?.GetValue<string>() ?? string.Empty;

        if (string.IsNullOrWhiteSpace(m_currentExceedShareId))
        {
            Logger.Error("V7ByodProvider.HandleExceedShareDongleNotifyShow id is empty");
            return;
        }

        // A dongle share turns BYOD and Ingest on and PC off. It is accepted for any id, whether
        // or not the sender table holds that id.
        m_isByoding = true;
        m_isIngested = true;
        m_isPC = false;

        ByodingChanged?.Invoke(this, new ByodingChangedEventArgs(true));
        // Raising PC=false here clears any PC-share state shown as the physical HDMI input
        // before the dongle takes over.
        IngestChanged?.Invoke(this, new IngestChangedEventArgs(ChannelType.PC, false));//为了清显示的phy HDMI状态
        // Ingest is raised false and then true, so listeners always see a transition, even when
        // Ingest was already on from an earlier dongle share.
        IngestChanged?.Invoke(this, new IngestChangedEventArgs(ChannelType.Ingest, false));
        IngestChanged?.Invoke(this, new IngestChangedEventArgs(ChannelType.Ingest, true));
    }

    /// <summary>
    /// Acts only when id, stateType and functionType are all present and functionType is exactly
    /// "ScreenShare". stateType must be exactly "start" or "stop"; any other value changes nothing.
    /// </summary>
    private void HandleExceedShareFunctionState(NotifyInfo e)
    {
        Logger.Info("V7ByodProvider.HandleExceedShareFunctionState " + e.Content);
        var node = JsonNode.Parse(e.Content);
        var id = node?["id"]?.GetValue<string>() ?? string.Empty;
        var stateType = node?["stateType"]?.GetValue<string>() ?? string.Empty;
        var functionType = node?["functionType"]?.GetValue<string>() ?? string.Empty;

        if (string.IsNullOrWhiteSpace(id) || string.IsNullOrWhiteSpace(stateType) || string.IsNullOrWhiteSpace(functionType))
        {
            Logger.Error($"V7ByodProvider.HandleExceedShareFunctionState id:{id} or stateType:{stateType} or functionType:{functionType} is empty");
            return;
        }
        if(functionType.CompareTo("ScreenShare") != 0)
        {
            Logger.Info("V7ByodProvider.HandleExceedShareFunctionState functionType:" + functionType + " is not ScreenShare, ignore");
            return;
        }

        // A stop clears all three flags and the current id only for the share now on screen. A
        // stop for any other id is ignored.
        if(stateType.CompareTo("stop") == 0)
        {
            if(id.CompareTo(m_currentExceedShareId) == 0 )
            {
                m_isByoding = false;
                m_isIngested = false;
                m_isPC= false;
                m_currentExceedShareId = string.Empty;
                ByodingChanged?.Invoke(this, new ByodingChangedEventArgs(false));
                // Teardown mirrors the start in reverse: Ingest (HDMI-E) is cleared before PC, so
                // listeners never see PC on while Ingest is still marked.
                IngestChanged?.Invoke(this, new IngestChangedEventArgs(ChannelType.Ingest, false));
                IngestChanged?.Invoke(this, new IngestChangedEventArgs(ChannelType.PC, false));//为了清显示的phy HDMI状态
            }
        }
        else if(stateType.CompareTo("start") == 0)
        {
            if(m_exceedShareDevices.TryGetValue(id, out var type))
            {
                if(type == ExceedShareType.PC)
                {
                    m_isByoding = false;
                    m_isIngested = false;
                    m_isPC = true;
                    m_currentExceedShareId = id;
                    ByodingChanged?.Invoke(this, new ByodingChangedEventArgs(false));
                    IngestChanged?.Invoke(this, new IngestChangedEventArgs(ChannelType.Ingest, false));
                    // A PC share is reported on the PC channel, which IsIngestedAsync maps to
                    // m_isPC, while Ingest (HDMI-E) and BYOD are switched off.
                    IngestChanged?.Invoke(this, new IngestChangedEventArgs(ChannelType.PC, true));//为了清显示的phy HDMI状态
                }
            }
        }

    }

    /// <summary>
    /// Clears the shared state only when the leaving sender is the share on screen. The sender is
    /// then removed from the table in every case where the id is not blank.
    /// </summary>
    private void HandleExceedShareSenderDisconnected(NotifyInfo e)
    {
        Logger.Info("V7ByodProvider.HandleExceedShareSenderDisconnected " + e.Content);
        var node = JsonNode.Parse(e.Content);
        // 取出id
        var id = node?["id"]?.GetValue<string>() ?? string.Empty;

        if (string.IsNullOrWhiteSpace(id))
        {
            Logger.Error("V7ByodProvider.HandleExceedShareSenderDisconnected id is empty");
            return;
        }

        if (id.CompareTo(m_currentExceedShareId) == 0)
        {
            m_isByoding = false;
            m_isIngested = false;
            m_isPC = false;
            m_currentExceedShareId = string.Empty;

            ByodingChanged?.Invoke(this, new ByodingChangedEventArgs(false));
            IngestChanged?.Invoke(this, new IngestChangedEventArgs(ChannelType.Ingest, false));
            IngestChanged?.Invoke(this, new IngestChangedEventArgs(ChannelType.PC, false));//为了清显示的phy HDMI状态
        }

        // Dictionary.Remove returns false for an unknown id instead of throwing.
        m_exceedShareDevices.Remove(id);
        // WirelessDongle=false (the ExceedShare senders) fires only when the last sender leaves. An id never added (bad
        // deviceType or earlier disconnect) still reaches this check, so the event can repeat
        // while the table is already empty.
        if(m_exceedShareDevices.Count == 0)
        {
            IngestChanged?.Invoke(this, new IngestChangedEventArgs(ChannelType.WirelessDongle, false));
        }
    }

    /// <summary>
    /// Records the sender by its deviceType. It does not change which share is on screen.
    /// </summary>
    private void HandleExceedShareSenderConnected(NotifyInfo e)
    {
        Logger.Info("V7ByodProvider.HandleExceedShareSenderConnected " + e.Content);
        var node = JsonNode.Parse(e.Content);
        // 取出id
        var id = node?["id"]?.GetValue<string>() ?? string.Empty;
        
        if (string.IsNullOrWhiteSpace(id))
        {
            Logger.Error("V7ByodProvider.HandleExceedShareSenderConnected id is empty");
            return;
        }

        // Only "Dongle" and "PC" are recorded; any other deviceType leaves the table unchanged.
        // A repeated connect for the same id without a disconnect in between overwrites its entry.
        var deviceType = node?["deviceType"]?.GetValue<string>() ?? string.Empty;
        if (deviceType.CompareTo("Dongle") == 0)
        {
            m_exceedShareDevices[id] = ExceedShareType.Dongle;
        }
        else if (deviceType.CompareTo("PC") == 0)
        {
            m_exceedShareDevices[id] = ExceedShareType.PC;
        }


        // WirelessDongle=true (the ExceedShare senders) fires only on the transition from zero to one sender. An ignored
        // deviceType with one sender already present reaches this check with Count 1 and raises it
        // again.
        if (m_exceedShareDevices.Count == 1)
        {
            IngestChanged?.Invoke(this, new IngestChangedEventArgs(ChannelType.WirelessDongle, true));
        }
    }

    /// <summary>
    /// These values are both the paths registered in SetUdiToken and the EventName values matched
    /// by the dispatcher, so each one must equal the path the notification carries.
    /// </summary>
    const string ExceedShareDongleNotifyShowUrl = "/v1/exceedshare/donglenotify/function/show";
    const string ExceedShareFunctionStateUrl = "/v1/exceedshare/functionstate";
    const string ExceedShareSenderDisconnectedUrl = "/v1/exceedshare/senderdisconnected";
    const string ExceedShareSenderConnectedUrl = "/v1/exceedshare/senderconnected";
    #endregion

    #region XBoard
    /// <summary>
    /// The device setters only store ids and do no validation. EnsureMic and EnsureSpk check for a
    /// non-blank id when the id is used.
    /// </summary>
    public void SetMicrophoneDevice(string deviceId) => m_micId = deviceId;
    public void SetSpeakerDevice(string deviceId) => m_spkId = deviceId;

    /// <summary>
    /// m_cameraId and m_cameraController are replaced before the HID lookup. If the lookup throws
    /// because the id has no VID/PID, they refer to the new device while m_uvcCtrlHidPath keeps its
    /// previous value.
    /// </summary>
    public async Task SetCameraDevice(string deviceId)
    {
        m_cameraId = deviceId;
        m_cameraController = new CameraController(deviceId);
        m_uvcCtrlHidPath = await GetUvcCtrlHidPathAsync(deviceId);
    }
    private void EnsureMic() { if (string.IsNullOrWhiteSpace(m_micId)) throw new InvalidOperationException("Microphone device not set"); }
    private void EnsureSpk() { if (string.IsNullOrWhiteSpace(m_spkId)) throw new InvalidOperationException("Speaker device not set"); }

    /// <summary>
    /// Reports a fixed object with Audio, Video and Console all true. Task.Yield makes the rest of
    /// the method run after the call has returned.
    /// </summary>
    public async Task<JsonNode> GetAvailableAsync()
    {
        await Task.Yield();
        Logger.Info("V7ByodProvider.GetAvailableAsync");
        return JsonSerializer.SerializeToNode(new { Audio = true, Video = true, Console = true })!;
    }
    public async Task<bool> IsByodingAsync()
    {
        await Task.Yield();
        Logger.Info("V7ByodProvider.IsByodingAsync");
        return m_isByoding;
    }
    /// <summary>
    /// Sends the preset through the HID path, which is empty until SetCameraDevice finds a matching
    /// interface.
    /// </summary>
    public async Task InvokePresetAsync(byte preset)
    {
        Logger.Info($"V7ByodProvider.InvokePreset {preset}");
        await SytazoCameraHidUtility.InvokePresetPositionAsync(m_uvcCtrlHidPath, preset);
    }
    public Task<JsonNode> GetMicrophoneVolumeAsync()
    {
        Logger.Info("V7ByodProvider.GetMicrophoneVolumeAsync");
        EnsureMic();
        // The endpoint scalar (0 to 1) is scaled to a percent and truncated, for example 0.456
        // becomes 45.
        var (_, _, volume, isMuted) = CoreAudioApi.GetVolumeState(m_micId);
        return Task.FromResult(JsonSerializer.SerializeToNode(new AudioVolume
        {
            IsMuted = isMuted,
            Volume = (int)(volume * 100),
        })!);
    }
    public Task SetMicrophoneMuteAsync(bool mute)
    {
        Logger.Info($"V7ByodProvider.SetMicrophoneMute {mute}");
        EnsureMic();
        CoreAudioApi.SetMute(m_micId!, mute);
        return Task.CompletedTask;
    }
    public Task SetMicrophoneVolumeAsync(int volume)
    {
        Logger.Info($"V7ByodProvider.SetMicrophoneVolume {volume}");
        EnsureMic();
        // Out-of-range input is clamped before scaling, so 150 becomes 100, which sets the scalar
        // to 1.0.
        volume = Math.Clamp(volume, 0, 100);
        CoreAudioApi.SetVolumeScalar(m_micId!, volume * 0.01);
        return Task.CompletedTask;
    }
    public Task IncreaseMicrophoneVolumeAsync(int step)
    {
        Logger.Info($"V7ByodProvider.IncreaseMicrophoneVolume {step}");
        EnsureMic();
        var (_, _, volume, _) = CoreAudioApi.GetVolumeState(m_micId!);
        // step is in percentage points. Volume 0.30 with step 5 gives 0.35, and step 90 gives
        // 1.20, which is clamped to 1.0. A negative step lowers the volume.
        volume = Math.Clamp((float)(volume + step * 0.01), 0f, 1f);
        CoreAudioApi.SetVolumeScalar(m_micId!, volume);
        return Task.CompletedTask;
    }
    public Task DecreaseMicrophoneVolumeAsync(int step)
    {
        Logger.Info($"V7ByodProvider.DecreaseMicrophoneVolume {step}");
        EnsureMic();
        var (_, _, volume, _) = CoreAudioApi.GetVolumeState(m_micId!);
        // Trace: volume 0.10 with step 25 gives -0.15, which is clamped to 0.
        volume = Math.Clamp((float)(volume - step * 0.01), 0f, 1f);
        CoreAudioApi.SetVolumeScalar(m_micId!, volume);
        return Task.CompletedTask;
    }
    /// <summary>
    /// The speaker methods use the same percent and scalar conversions and clamps as the microphone
    /// methods, on m_spkId.
    /// </summary>
    public Task<JsonNode> GetSpeakerVolumeAsync()
    {
        Logger.Info("V7ByodProvider.GetSpeakerVolume");
        EnsureSpk();
        var (_, _, volume, mute) = CoreAudioApi.GetVolumeState(m_spkId);
        return Task.FromResult(JsonSerializer.SerializeToNode(new AudioVolume
        {
            IsMuted = mute,
            Volume = (int)(volume * 100),
        })!);
    }
    public Task SetSpeakerVolumeAsync(int volume)
    {
        Logger.Info($"V7ByodProvider.SetSpeakerVolume {volume}");
        EnsureSpk();
        volume = Math.Clamp(volume, 0, 100);
        CoreAudioApi.SetVolumeScalar(m_spkId, volume * 0.01);
        return Task.CompletedTask;
    }
    public Task SetSpeakerMuteAsync(bool mute)
    {
        Logger.Info($"V7ByodProvider.SetSpeakerMute {mute}");
        EnsureSpk();
        CoreAudioApi.SetMute(m_spkId!, mute);
        return Task.CompletedTask;
    }
    public Task IncreaseSpeakerVolumeAsync(int step)
    {
        Logger.Info($"V7ByodProvider.IncreaseSpeakerVolume {step}");
        EnsureSpk();
        var (_, _, volume, _) = CoreAudioApi.GetVolumeState(m_spkId!);
        volume = Math.Clamp((float)(volume + step * 0.01), 0f, 1f);
        CoreAudioApi.SetVolumeScalar(m_spkId!, volume);
        return Task.CompletedTask;
    }
    public Task DecreaseSpeakerVolumeAsync(int step)
    {
        Logger.Info($"V7ByodProvider.DecreaseSpeakerVolume {step}");
        EnsureSpk();
        var (_, _, volume, _) = CoreAudioApi.GetVolumeState(m_spkId!);
        volume = Math.Clamp((float)(volume - step * 0.01), 0f, 1f);
        CoreAudioApi.SetVolumeScalar(m_spkId!, volume);
        return Task.CompletedTask;
    }
    /// <summary>
    /// EnterAsync and LeaveAsync only log. They change no state and raise no events.
    /// </summary>
    public async Task EnterAsync()
    {
        await Task.Yield();
        Logger.Info("V7ByodProvider.Enter");
    }
    public async Task LeaveAsync()
    {
        await Task.Yield();
        Logger.Info("V7ByodProvider.Leave");
    }
    /// <summary>
    /// Reads only the fields the UDI handlers maintain, so the result reflects the last
    /// notification processed.
    /// </summary>
    public async Task<bool> IsIngestedAsync(ChannelType type)
    {
        Logger.Info($"V7ByodProvider.IsIngestedAsync {type}");
        await Task.Yield();
        // Ingest (the HDMI-E input) follows dongle sharing, WirelessDongle means at least one ExceedShare sender is connected, and
        // PC means a PC share is active; any other channel is never ingested.
        return type switch
        {
            ChannelType.Ingest => m_isIngested,
            ChannelType.WirelessDongle => m_exceedShareDevices.Count > 0,
            ChannelType.PC => m_isPC,
            _ => false,
        };
    }
    /// <summary>
    /// The camera mode is read and written through the HID path found by SetCameraDevice, not
    /// through m_cameraController.
    /// </summary>
    public async Task<SytazoCameraMode> GetCameraModeAsync()
    {
        Logger.Info("V7ByodProvider.GetCameraMode");
        return await SytazoCameraHidUtility.GetPtzModeAsync(m_uvcCtrlHidPath);
    }
    public async Task SetCameraModeAsync(SytazoCameraMode mode)
    {
        Logger.Info($"V7ByodProvider.SetCameraMode {mode}");
        await SytazoCameraHidUtility.SetPtzModeAsync(m_uvcCtrlHidPath, mode);
    }
    public async Task<bool> PtzZoomAsync(ZoomMode mode, int step)
    {
        Logger.Info($"V7ByodProvider.PtzZoom {mode}, {step}");
        await Task.Yield();
        // The range check runs after the yield, so an out-of-range step faults the returned task
        // rather than throwing at the call. m_cameraController is null until SetCameraDevice has
        // run.
        if (step is < 0 or > 255) throw new ArgumentOutOfRangeException(nameof(step));
        return m_cameraController!.PtzZoom(mode, step);
    }
    public async Task<bool> PtzMoveAsync(MoveMode mode, int step)
    {
        Logger.Info($"V7ByodProvider.PtzMove {mode}, {step}");
        await Task.Yield();
        if (step is < 0 or > 255) throw new ArgumentOutOfRangeException(nameof(step));
        return m_cameraController!.PtzMove(mode, step);
    }
    public async Task<string> GetCameraPathAsync()
    {
        Logger.Info("V7ByodProvider.GetCameraPathAsync");
        await Task.Yield();
        // Returns the device path held by the controller made in SetCameraDevice.
        return m_cameraController!.GetCameraDevicePath();
    }
    public async Task<bool> IsSupportedAsync()
    {
        Logger.Info("V7ByodProvider.IsSupportedAsync");
        await Task.Yield();
        // Always reports support, without checking any device.
        return true;
    }
    public async Task<bool> GetCameraVideoStatusAsync()
    {
        Logger.Info("V7ByodProvider.GetCameraVideoStatus");
        return await SytazoCameraHidUtility.IsCameraStreamingAsync(m_uvcCtrlHidPath);
    }
    public async Task<SytazoCameraCapabilities> GetCameraCapabilitiesAsync()
    {
        Logger.Info("V7ByodProvider.GetCameraCapabilities");
        return await SytazoCameraHidUtility.GetCameraCapabilitiesAsync(m_uvcCtrlHidPath);
    }
    public async Task<bool> GetCameraOutputBlackStatusAsync()
    {
        Logger.Info("V7ByodProvider.GetCameraOutputBlackStatus");
        // 不支持
        return false;
    }
    /// <summary>
    /// The status is only logged and never stored, so GetCameraOutputBlackStatusAsync still returns
    /// false.
    /// </summary>
    public async Task SetCameraOutputBlackStatusAsync(bool status)
    {
        Logger.Info($"V7ByodProvider.SetCameraOutputBlackStatus {status}");
    }
    #endregion

    #region private

    /// <summary>
    /// Invariant, holding at every point the handlers write these flags: m_isByoding and
    /// m_isIngested are always equal, and m_isPC is true only while both are false. All three start
    /// false.
    /// </summary>
    private bool m_isByoding = false;
    private bool m_isIngested = false;
    private bool m_isPC = false;

    private string m_micId = "";
    private string m_spkId = "";
    private string m_cameraId = "";
    private CameraController? m_cameraController;
    /// <summary>
    /// Stays empty until SetCameraDevice runs. It is also empty when no HID interface matches the
    /// camera's VID and PID.
    /// </summary>
    private string m_uvcCtrlHidPath = "";

    /// <summary>
    /// The endpoint id is checked against the microphone first. If both ids are the same, only
    /// MicrophoneVolumeChanged fires. Volume uses the same truncated percent as the getters.
    /// </summary>
    private void OnVolumeChanged(object? sender, VolumeChangedEventArgs e)
    {
        Logger.Info($"V7ByodProvider.OnVolumeChanged {e.EndpointId}, type: {e.DataFlow}, volume: {e.VolumeScalar}, muted: {e.IsMuted}");
        if (e.EndpointId == m_micId)
        {
            JsonNode mic = JsonSerializer.SerializeToNode(new AudioVolume()
            {
                IsMuted = e.IsMuted,
                Volume = (int)(e.VolumeScalar * 100),
            })!;
            MicrophoneVolumeChanged?.Invoke(this, new AudioVolumeChangedEventArgs(mic));
        }
        else if (e.EndpointId == m_spkId)
        {
            var speaker = JsonSerializer.SerializeToNode(new AudioVolume()
            {
                IsMuted = e.IsMuted,
                Volume = (int)(e.VolumeScalar * 100),
            })!;
            SpeakerVolumeChanged?.Invoke(this, new AudioVolumeChangedEventArgs(speaker));
        }
    }

    /// <summary>
    /// Takes the first VID_xxxx&amp;PID_xxxx pair from the camera id. For example,
    /// "VID_1234&amp;PID_ABCD" gives vid 0x1234 and pid 0xABCD. An id without such a pair throws
    /// ArgumentException.
    /// </summary>
    private async Task<string> GetUvcCtrlHidPathAsync(string deviceId)
    {
        var regex = new System.Text.RegularExpressions.Regex(
        @"VID_([0-9A-F]{4})&PID_([0-9A-F]{4})",
        System.Text.RegularExpressions.RegexOptions.IgnoreCase |
        System.Text.RegularExpressions.RegexOptions.Compiled);
        var match = regex.Match(deviceId);
        if (!match.Success)
            throw new ArgumentException("Invalid device ID", nameof(deviceId));

        // The regex requires exactly four hex digits, so the value always fits a ushort.
        // IgnoreCase accepts lowercase digits, and X4 below writes them back in uppercase.
        ushort vid = Convert.ToUInt16(match.Groups[1].Value, 16);
        ushort pid = Convert.ToUInt16(match.Groups[2].Value, 16);

        // The AQS filter asks for enabled HID interfaces whose instance id begins (~<) with
        // HID\VID_…&PID_…. The interpolated {0xFF00} is written as decimal 65280 in the query.
        string hidDeviceId = $"{SystemProperties.System.Devices.InterfaceEnabled}:=System.StructuredQueryType.Boolean#True AND " +
                             $"{SystemProperties.System.Devices.InterfaceClassGuid}:=\"{DeviceGuids.GUID_DEVINTERFACE_HID:B}\" AND " +
                             $"System.DeviceInterface.Hid.UsagePage:={0xFF00} AND " +
                             $"{SystemProperties.System.Devices.DeviceInstanceId}:~<\"HID\\VID_{vid:X4}&PID_{pid:X4}\"";

        // All matches are listed and the first one's interface id is returned. An empty string is
        // returned when none match.
        var hidDevices = await DeviceInformation.FindAllAsync(hidDeviceId, null, DeviceInformationKind.DeviceInterface);
        return hidDevices.FirstOrDefault()?.Id ?? string.Empty;
    }
    #endregion
}
