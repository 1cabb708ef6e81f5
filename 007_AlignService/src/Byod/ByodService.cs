/*
 * Connects a named-pipe request and notification channel to the BYOD SDK that the static ByodSdk
 * import exposes. The single instance subscribes to pipe messages when it is constructed. Start
 * then registers four callback delegates and initializes the SDK on a background task. The
 * device-status callback keeps one address cache per device kind and pushes availability and
 * "byoding" notifications. Requests whose topic starts with "Byod_" are handled on a thread-pool
 * task: each handler takes the first cached address of the device kind it needs and calls the SDK,
 * and CheckError turns any error code other than Success into an exception, which becomes a failed
 * pipe response.
 */
using Align.Service;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Logging;
using UC.Common.Pipe;
using UC.Model.Byod;
using UC.Model.Sytazo;
using static System.Environment;
using static Align.Service.Byod.ByodSdk;

namespace Align.Service.Byod;

/// <summary>
/// Implements IAlignService through Start and Stop. The private constructor makes Instance the only
/// object of this type.
/// </summary>
public class ByodService : IAlignService
{
    /// <summary>
    /// The constructor runs when Instance is created, so the pipe subscription is made once for the
    /// whole process.
    /// </summary>
    public static readonly ByodService Instance = new();

    #region Constants

    /// <summary>
    /// Name, port and description this service registers under when InitByodSdk calls Initialize.
    /// </summary>
    private const string ServiceDeviceName = "sollevo-align-plugin";
    private const int ServicePort = 9987;
    private const string ServiceDescribe = "UC.BYOD";

    /// <summary>
    /// Compared for exact equality with the name reported to DeviceStatusChangedCallback to pick
    /// which address cache an event updates; a device with any other name is logged and nothing
    /// else.
    /// </summary>
    private const string DspDeviceName = "MTRA-Speakerphone";
    private const string IspDeviceName = "MTRA-Camera";
    private const string ConsoleDeviceName = "ConsoleManager";
    private const string RtspDeviceName = "TaurusRTSP";

    #endregion

    #region Fields

    /// <summary>
    /// The delegates are created once in the constructor and kept in readonly fields, so the same
    /// instances stay reachable for the service's lifetime after SetCallback receives them.
    /// </summary>
    private readonly LogProc m_logCallback;
    private readonly DeviceStatusChangedProc m_deviceStatusChangedCallback;
    private readonly AudioVolumeChangedProc m_audioVolumeChangedCallback;
    private readonly ShareChannelChangedProc m_shareChannelChangedCallback;

    /// <summary>
    /// Mirrors whether any RTSP address is cached; comparing against it lets Byod_ByodingChanged go
    /// out only when the value flips.
    /// </summary>
    private bool m_isByoding;
    /// <summary>
    /// Set true only by a successful EnterByod and cleared by LeaveByod or by an offline DSP,
    /// camera or console event; the offline path checks it so one enter triggers at most one
    /// automatic leave.
    /// </summary>
    private bool m_entered;
    /// <summary>
    /// Last ingest state reported per channel by ShareChannelChangedCallback; HandleIsIngested
    /// treats a channel never reported as not ingested.
    /// </summary>
    private readonly ConcurrentDictionary<ChannelType, bool> m_channelStatusDic = new();

    /// <summary>
    /// One cache per device kind, kept free of duplicates by AddAddress and locked on the list
    /// itself by the three helpers. GetAddress always picks the first entry, so with two cameras
    /// online the one added first is targeted until it goes offline.
    /// </summary>
    private readonly List<string> m_dspAddrs = new List<string>();
    private readonly List<string> m_ispAddrs = new List<string>();
    private readonly List<string> m_consoleAddrs = new List<string>();
    private readonly List<string> m_rtspAddrs = new List<string>();

    #endregion

    #region Constructor

    private ByodService()
    {
        m_logCallback = LogCallback;
        m_deviceStatusChangedCallback = DeviceStatusChangedCallback;
        m_audioVolumeChangedCallback = AudioVolumeChangedCallback;
        m_shareChannelChangedCallback = ShareChannelChangedCallback;

        // Because the subscription is made here and not in Start, Byod requests are already
        // handled before the SDK is initialized; they then reach the SDK with empty addresses.
        PipeServer.Instance.MessageReceived += PipeServer_MessageReceived;
    }

    private void PipeServer_MessageReceived(object? sender, PipeRequestEventArgs e)
    {
        // The pipe is shared, so messages without this prefix are left for other listeners.
        if (e.Message.Topic.StartsWith("Byod_"))
        {
            // Not awaited: the event handler returns at once, and ProcessRequestAsync sends the
            // reply later.
            ProcessRequestAsync(e).NoWarning();
        }
    }

    #endregion

    #region Public Methods
    public void Start()
    {
        Logger.Info("Byod service start");
        // Start returns before initialization has finished; an initialization failure is only
        // logged.
        _ = Task.Run(InitByodSdk);
    }

    public void Stop()
    {
        Logger.Info("Byod service stop");
        // Runs synchronously, unlike initialization.
        UninitByodSdk();
    }
    #endregion

    #region Private Methods

    #region SDK Callback

    /// <summary>
    /// Both SetCallback and Initialize are called on a background thread from Start. The callbacks
    /// are set first, so they are in place before the SDK starts, and the SDK writes its logs to a
    /// folder under the common application data path.
    /// </summary>
    private void InitByodSdk()
    {
        Logger.Info("Init ByodSdk");

        // log folder
        string folder = System.IO.Path.Combine(GetFolderPath(SpecialFolder.CommonApplicationData), Constant.Publisher, Constant.ProductName, "Logs", "Taurus");

        // setup callback
        SetCallback(
            m_logCallback,
            m_deviceStatusChangedCallback,
            m_audioVolumeChangedCallback,
            m_shareChannelChangedCallback);

        // init sdk
        var error = Initialize(
            ServiceDeviceName,
            ServicePort,
            ServiceDescribe,
            folder,
            "taurus");

        // Failure is only logged; the service stays up with empty caches, so later requests pass
        // empty addresses to the SDK.
        if (error != ByodError.Success)
        {
            Logger.Error($"ByodSdk.Initialize failed, code: {error}");
        }
    }

    private void UninitByodSdk()
    {
        // UnInitialize is called only when this SystemInformation flag is set; otherwise Stop does
        // nothing beyond logging.
        if (SystemInformation.Current.IsElnebexBar75)
        {
            Logger.Info("Uninit ByodSdk");

            // uninit
            var error = UnInitialize();

            if (error != ByodError.Success)
            {
                Logger.Error($"ByodSdk.UnInitialize failed, code: {error}");
            }
        }
    }

    private void LogCallback(string message)
    {
        // Prefixed so SDK lines can be told apart from the service's own in the shared log.
        Logger.Info("[BYODSDK]" + message);
    }

    /// <summary>
    /// Adding an address already in the list changes nothing, so a repeated online event leaves a
    /// single entry.
    /// </summary>
    private void AddAddress(List<string> addressList, string addr)
    {
        lock (addressList)
        {
            if (!addressList.Contains(addr))
            {
                addressList.Add(addr);
            }
        }
    }

    /// <summary>
    /// Returns string.Empty when the list is empty, and callers pass it on to the SDK instead of
    /// failing early.
    /// </summary>
    private string GetAddress(List<string> addressList)
    {
        lock (addressList)
        {
            return addressList.Count > 0 ? addressList[0] : string.Empty;
        }
    }

    /// <summary>
    /// Removing an address that is not cached does nothing.
    /// </summary>
    private void RemoveAddress(List<string> addressList, string addr)
    {
        lock (addressList)
        {
            if (addressList.Contains(addr))
            {
                addressList.Remove(addr);
            }
        }
    }

    /// <summary>
    /// Called by the SDK for each device that goes online or offline. RTSP events drive the byoding
    /// state. DSP, camera and console events update their caches, may trigger an automatic leave,
    /// and always end with a Byod_AvailableChanged notification carrying the same Audio, Video and
    /// Console shape as HandleIsAvailable.
    /// </summary>
    private void DeviceStatusChangedCallback(
        bool online,
        string uuid,
        string address,
        string version,
        string name,
        string os,
        string cpu,
        string desc,
        DeviceAbilityType abilityType)
    {
        // log
        Logger.Info($"Device {(online ? "add" : "remove")}, name: {name}, addr: {address}, ver: {version}, os: {os}, cpu: {cpu}, desc: {desc}, ability: {abilityType}, uuid: {uuid}");

        // update cache
        if (name == RtspDeviceName)
        {
            if (online)
            {
                AddAddress(m_rtspAddrs, address);
            }
            else
            {
                RemoveAddress(m_rtspAddrs, address);
            }

            // Byoding stays true while at least one RTSP address remains: with two online and one
            // going offline the list still has one entry, the value does not change, and no
            // notification is sent.
            bool byoding = m_rtspAddrs.Any();
            if (m_isByoding != byoding)
            {
                m_isByoding = byoding;
                Logger.Info($"Byoding changed: {byoding}");

                SendNotification("Byod_ByodingChanged", byoding);
            }
        }
        else if (name == DspDeviceName || name == IspDeviceName || name == ConsoleDeviceName)
        {
            if (online)
            {
                if (name == DspDeviceName)
                {
                    AddAddress(m_dspAddrs, address);
                }
                else if (name == IspDeviceName)
                {
                    AddAddress(m_ispAddrs, address);
                }
                else if (name == ConsoleDeviceName)
                {
                    // When a console comes online, Leave is sent with only its address and empty
                    // DSP and camera addresses. It runs on a separate task so the SDK callback is
                    // not blocked, and its result is only logged. The address is cached right away
                    // without waiting for the result.
                    _ = Task.Run(() =>
                    {
                        ByodError ret = ByodSdk.Leave(string.Empty, string.Empty, address);
                        Logger.Info($"Switch console to teams whatever, addr: {address}, ret: {ret}");
                    });

                    AddAddress(m_consoleAddrs, address);
                }
            }
            else
            {
                if (name == DspDeviceName)
                {
                    RemoveAddress(m_dspAddrs, address);
                }
                else if (name == IspDeviceName)
                {
                    RemoveAddress(m_ispAddrs, address);
                }
                else if (name == ConsoleDeviceName)
                {
                    RemoveAddress(m_consoleAddrs, address);
                }

                // These are evaluated after the removal above, so they reflect the cache without
                // the device that just went offline.
                bool dspAvaliable = m_dspAddrs.Any();
                bool ispAvaliable = m_ispAddrs.Any();
                bool consoleAvaliable = m_consoleAddrs.Any();

                // Losing the last device of any one kind ends an active session. For example, with
                // one DSP, one camera and one console cached, a camera going offline makes
                // ispAvaliable false. m_entered is cleared before the task is queued, so a second
                // offline event cannot queue another leave. LeaveByod then passes the DSP and
                // console addresses together with an empty camera address.
                if (!dspAvaliable || !ispAvaliable || !consoleAvaliable)
                {
                    if (m_entered)
                    {
                        m_entered = false;
                        Logger.Info("Leaving byod due to device offline");
                        _ = Task.Run(LeaveByod);
                    }
                }
            }

            // notify
            SendNotification("Byod_AvailableChanged", JsonSerializer.SerializeToNode(new
            {
                Audio = m_dspAddrs.Any(),
                Video = m_ispAddrs.Any(),
                Console = m_consoleAddrs.Any(),
            }));
        }
    }

    /// <summary>
    /// isRender selects the speaker topic or the microphone topic. Both payloads use the IsMuted,
    /// Volume and SoundMode shape of the Get*Volume responses, and SoundMode is sent for the
    /// microphone even though it is not logged.
    /// </summary>
    private void AudioVolumeChangedCallback(bool isRender, bool muted, int volume, int soundMode)
    {
        if (isRender)
        {
            Logger.Info($"Speaker volume changed: muted={muted}, volume={volume}, mode={soundMode}");

            SendNotification("Byod_SpeakerVolumeChanged",
                JsonSerializer.SerializeToNode(new { IsMuted = muted, Volume = volume, SoundMode = soundMode }));
        }
        else
        {
            Logger.Info($"Microphone status changed: muted={muted}, volume={volume}");

            SendNotification("Byod_MicrophoneVolumeChanged",
                JsonSerializer.SerializeToNode(new { IsMuted = muted, Volume = volume, SoundMode = soundMode }));
        }

    }

    private void ShareChannelChangedCallback(ChannelType type, bool ingested)
    {
        Logger.Info($"Byod ingest {type} changed: {ingested}");

        // Stored before notifying, so a client that asks Byod_IsIngested after receiving the
        // notification sees the new value.
        m_channelStatusDic[type] = ingested;

        SendNotification("Byod_IngestChanged", JsonSerializer.SerializeToNode(new
        {
            ChannelType = (int)type,
            IsIngested = ingested
        }));
    }

    #endregion


    /// <summary>
    /// Runs on the thread pool. Every path, success or failure, ends in one reply.
    /// </summary>
    private async Task ProcessRequestAsync(PipeRequestEventArgs e)
    {
        await Task.Run(() =>
        {
            var response = new PipeResponse(e.Message);

            try
            {
                // All four addresses are read once at the start, so a device going offline during
                // a request does not change which address the handler uses.
                string dspAddr = GetAddress(m_dspAddrs);
                string ispAddr = GetAddress(m_ispAddrs);
                string consoleAddr = GetAddress(m_consoleAddrs);
                string rtspAddr = GetAddress(m_rtspAddrs);

                switch (e.Message.Topic)
                {
                    #region Device

                    case "Byod_IsAvailable":
                        HandleIsAvailable(response);
                        break;
                    case "Byod_IsByoding":
                        HandleIsByoding(response);
                        break;
                    case "Byod_InvokePreset":
                        HandleInvokePreset(e.Message, response, ispAddr);
                        break;

                    #endregion

                    #region Audio

                    case "Byod_GetMicrophoneVolume":
                        HandleGetMicrophoneVolume(response, dspAddr);
                        break;
                    case "Byod_SetMicrophoneMute":
                        HandleSetMicrophoneMute(e.Message, response, dspAddr);
                        break;
                    case "Byod_SetMicrophoneVolume":
                        HandleSetMicrophoneVolume(e.Message, response, dspAddr);
                        break;
                    case "Byod_IncreaseMicrophoneVolume":
                        HandleIncreaseMicrophoneVolume(e.Message, response, dspAddr);
                        break;
                    case "Byod_DecreaseMicrophoneVolume":
                        HandleDecreaseMicrophoneVolume(e.Message, response, dspAddr);
                        break;

                    case "Byod_GetSpeakerVolume":
                        HandleGetSpeakerVolume(response, dspAddr);
                        break;
                    case "Byod_SetSpeakerVolume":
                        HandleSetSpeakerVolume(e.Message, response, dspAddr);
                        break;
                    case "Byod_SetSpeakerMute":
                        HandleSetSpeakerMute(e.Message, response, dspAddr);
                        break;
                    // The speaker increase and decrease topics are given the RTSP address, while
                    // the other speaker topics get the DSP address.
                    case "Byod_IncreaseSpeakerVolume":
                        HandleIncreaseSpeakerVolume(e.Message, response, rtspAddr);
                        break;
                    case "Byod_DecreaseSpeakerVolume":
                        HandleDecreaseSpeakerVolume(e.Message, response, rtspAddr);
                        break;

                    #endregion

                    #region Enter & Leave

                    case "Byod_Enter":
                        HandleEnter(response);
                        break;
                    case "Byod_Leave":
                        HandleLeave(response);
                        break;

                    #endregion

                    #region Channel

                    case "Byod_IsIngested":
                        HandleIsIngested(e.Message, response);
                        break;

                    #endregion

                    #region Camera

                    case "Byod_GetCameraMode":
                        HandleGetCameraMode(response, ispAddr);
                        break;

                    case "Byod_SetCameraMode":
                        HandleSetCameraMode(e.Message, response, ispAddr);
                        break;

                    case "Byod_Zoom":
                        HandleZoom(e.Message, response, ispAddr);
                        break;

                    case "Byod_Move":
                        HandleMove(e.Message, response, ispAddr);
                        break;

                    case "Byod_StorePreset":
                        HandleStorePreset(e.Message, response, ispAddr);
                        break;

                    case "Byod_GetCameraVideoStatus":
                        HandleGetCameraVideoStatus(response, ispAddr);
                        break;

                    case "Byod_GetCameraCapabilities":
                        HandleGetCameraCapabilities(response, ispAddr);
                        break;
                    case "Byod_GetCameraOutputBlackStatus":
                        HandleGetCameraOutputBlackStatus(response, ispAddr);
                        break;
                    case "Byod_SetCameraOutputBlackStatus":
                        HandleSetCameraOutputBlackStatus(e.Message, response, ispAddr);
                        break;
                    #endregion
                    default:
                        // An unknown topic is reported through the same catch block as any other
                        // failure, so the client still gets a reply with Success false.
                        throw new ArgumentException("Unknown topic: " + e.Message.Topic);
                }

                // Set only after the handler has returned without throwing.
                response.Success = true;
            }
            catch (Exception ex)
            {
                // Catches everything, including CheckError failures, ArgumentNullException for
                // missing data and GetValue conversion errors. Message carries the full exception
                // text, and nothing is rethrown.
                Logger.Error($"{ex}");
                response.Success = false;
                response.Message = ex.ToString();
            }

            // The reply is sent without being awaited; a send failure is not caught here.
            e.ResponseAsync(response).NoWarning();
        });
    }

    private ByodError LeaveByod()
    {
        // Cleared before Leave is called and whatever Leave returns, so a failed leave still stops
        // the automatic leave from firing later.
        m_entered = false;

        var dspAddr = GetAddress(m_dspAddrs);
        var ispAddr = GetAddress(m_ispAddrs);
        var consoleAddr = GetAddress(m_consoleAddrs);

        return Leave(dspAddr, ispAddr, consoleAddr);
    }

    private ByodError EnterByod()
    {
        var dspAddr = GetAddress(m_dspAddrs);
        var ispAddr = GetAddress(m_ispAddrs);
        var consoleAddress = GetAddress(m_consoleAddrs);

        var ret = Enter(dspAddr, ispAddr, consoleAddress);

        if (ret == ByodError.Success)
        {
            // Only success arms m_entered, so a failed enter never triggers the automatic leave on
            // a later offline event.
            m_entered = true;
        }

        return ret;
    }

    private void SendNotification(string topic, System.Text.Json.Nodes.JsonNode? data)
    {
        PipeServer.Instance.Notify(topic, data);
    }

    #endregion

    #region Request Handlers

    private void HandleIsAvailable(PipeResponse response)
    {
        // Each flag is true while at least one device of that kind is cached.
        response.Data = JsonSerializer.SerializeToNode(new
        {
            Audio = m_dspAddrs.Any(),
            Video = m_ispAddrs.Any(),
            Console = m_consoleAddrs.Any(),
        });
    }

    private void HandleIsByoding(PipeResponse response)
    {
        // Reads the RTSP cache directly rather than m_isByoding; both are true exactly when the
        // cache is non-empty.
        response.Data = m_rtspAddrs.Any();
    }

    private void HandleInvokePreset(PipeRequest message, PipeResponse response, string ispAddr)
    {
        // Data must be a bare number that fits in a byte; a null Data or a value that cannot be
        // converted fails the request.
        byte preset = message.Data?.GetValue<byte>()
            ?? throw new ArgumentNullException("Preset");

        CheckError(InvokePreset(ispAddr, preset));
    }

    private void HandleGetMicrophoneVolume(PipeResponse response, string dspAddr)
    {
        // Throws before setting response.Data when the SDK returns an error, so a failed call
        // sends no volume.
        CheckError(GetMicrophoneVolume(dspAddr, out var volume));

        response.Data = JsonSerializer.SerializeToNode(new
        {
            IsMuted = volume.IsMuted,
            Volume = volume.Volume,
            SoundMode = volume.SoundMode
        });
    }

    private void HandleSetMicrophoneMute(PipeRequest message, PipeResponse response, string dspAddr)
    {
        // Data must be a bare JSON boolean; the same pattern is used by the other single-value
        // setters below.
        bool mute = message.Data?.GetValue<bool>()
            ?? throw new ArgumentNullException("IsMute");

        CheckError(SetMicrophoneMute(dspAddr, mute));
    }

    private void HandleSetMicrophoneVolume(PipeRequest message, PipeResponse response, string dspAddr)
    {
        // The volume is passed to the SDK without any range check here.
        int vol = message.Data?.GetValue<int>()
            ?? throw new ArgumentNullException("Volume");

        CheckError(SetMicrophoneVolume(dspAddr, vol));
    }

    private void HandleIncreaseMicrophoneVolume(PipeRequest message, PipeResponse response, string dspAddr)
    {
        // The step is forwarded as given; any limits are left to the SDK.
        int step = message.Data?.GetValue<int>()
            ?? throw new ArgumentNullException("Step");

        CheckError(IncreaseMicrophoneVolume(dspAddr, step));
    }

    private void HandleDecreaseMicrophoneVolume(PipeRequest message, PipeResponse response, string dspAddr)
    {
        int step = message.Data?.GetValue<int>()
            ?? throw new ArgumentNullException("Step");

        CheckError(DecreaseMicrophoneVolume(dspAddr, step));
    }

    private void HandleGetSpeakerVolume(PipeResponse response, string dspAddr)
    {
        CheckError(GetSpeakerVolume(dspAddr, out var volume));

        response.Data = JsonSerializer.SerializeToNode(new
        {
            IsMuted = volume.IsMuted,
            Volume = volume.Volume,
            SoundMode = volume.SoundMode
        });
    }

    private void HandleSetSpeakerVolume(PipeRequest message, PipeResponse response, string dspAddr)
    {
        int vol = message.Data?.GetValue<int>()
            ?? throw new ArgumentNullException("Volume");

        CheckError(SetSpeakerVolume(dspAddr, vol));
    }

    private void HandleSetSpeakerMute(PipeRequest message, PipeResponse response, string dspAddr)
    {
        bool mute = message.Data?.GetValue<bool>()
            ?? throw new ArgumentNullException("IsMute");

        CheckError(SetSpeakerMute(dspAddr, mute));
    }

    private void HandleIncreaseSpeakerVolume(PipeRequest message, PipeResponse response, string rtspAddr)
    {
        int step = message.Data?.GetValue<int>()
         ?? throw new ArgumentNullException("Step");

        CheckError(IncreaseSpeakerVolume(rtspAddr, step));
    }

    private void HandleDecreaseSpeakerVolume(PipeRequest message, PipeResponse response, string rtspAddr)
    {
        int step = message.Data?.GetValue<int>()
            ?? throw new ArgumentNullException("Step");

        CheckError(DecreaseSpeakerVolume(rtspAddr, step));
    }

    private void HandleEnter(PipeResponse response)
    {
        CheckError(EnterByod());
    }

    private void HandleLeave(PipeResponse response)
    {
        CheckError(LeaveByod());
    }

    private void HandleIsIngested(PipeRequest message, PipeResponse response)
    {
        int channelType = message.Data?.GetValue<int>()
            ?? throw new ArgumentNullException("ChannelType");

        // GetOrAdd stores false for a channel type never reported, and ShareChannelChangedCallback
        // later overwrites it. The integer is cast without checking that it names a defined
        // ChannelType.
        response.Data = m_channelStatusDic.GetOrAdd((ChannelType)channelType, false);
    }

    private void HandleGetCameraMode(PipeResponse response, string ispAddr)
    {
        CheckError(GetCameraMode(ispAddr, out var mode));
        // Sent as a byte so the client receives a number, matching the byte that
        // HandleSetCameraMode expects.
        response.Data = (byte)mode;
    }


    private void HandleSetCameraMode(PipeRequest message, PipeResponse response, string ispAddr)
    {
        byte mode = message.Data?.GetValue<byte>()
            ?? throw new ArgumentNullException("CameraMode");

        // The byte is cast straight to the camera mode enum, so an undefined value reaches the SDK
        // unchecked.
        CheckError(SetCameraMode(ispAddr, (SytazoCameraMode)mode));
    }

    private void HandleZoom(PipeRequest message, PipeResponse response, string ispAddr)
    {
        // Data must be an object with a numeric Zoom field (the ZoomMode, Reset is -1) and a Step
        // field of 0 to 255; a missing field fails the request.
        int zoom = message.Data?["Zoom"]?.GetValue<int>()
            ?? throw new ArgumentNullException("ZoomMode");
        byte step = message.Data?["Step"]?.GetValue<byte>()
            ?? throw new ArgumentNullException("ZoomStep");

        // The response is only the boundary flag reported by the SDK, not the new zoom position.
        CheckError(Zoom(ispAddr, (ZoomMode)zoom, step, out var isBoundary));

        response.Data = isBoundary;
    }

    private void HandleMove(PipeRequest message, PipeResponse response, string ispAddr)
    {
        // Data must be an object with a numeric Move field (the MoveMode, Reset is -1) and a Step
        // field of 0 to 255.
        int mode = message.Data?["Move"]?.GetValue<int>()
            ?? throw new ArgumentNullException("MoveMode");

        byte step = message.Data?["Step"]?.GetValue<byte>()
            ?? throw new ArgumentNullException("MoveStep");

        // As with Zoom, the client learns only whether the SDK reported a boundary.
        CheckError(Move(ispAddr, (MoveMode)mode, step, out var isBoundary));

        response.Data = isBoundary;
    }

    private void HandleStorePreset(PipeRequest message, PipeResponse response, string ispAddr)
    {
        byte preset = message.Data?.GetValue<byte>()
            ?? throw new ArgumentNullException("Preset");

        CheckError(StorePreset(ispAddr, preset));
    }

    private void HandleGetCameraVideoStatus(PipeResponse response, string ispAddr)
    {
        CheckError(GetCameraVideoStatus(ispAddr, out var status));
        // The status value from the SDK is passed through unchanged.
        response.Data = status;
    }

    private void HandleGetCameraCapabilities(PipeResponse response, string ispAddr)
    {
        CheckError(GetCameraCapabilities(ispAddr, out var caps));
        // Widened to long before being set as response data.
        response.Data = (long)caps;
    }
    private void HandleGetCameraOutputBlackStatus(PipeResponse response, string ispAddr)
    {
        CheckError(GetCameraOutputBlackStatus(ispAddr, out var state));
        // The current output state from the SDK, set as response data unchanged.
        response.Data = state;
    }

    private void HandleSetCameraOutputBlackStatus(PipeRequest message, PipeResponse response, string ispAddr)
    {
        bool enable = message.Data?.GetValue<bool>()
            ?? throw new ArgumentNullException("BlackStatus");

        CheckError(SetCameraOutputBlackStatus(ispAddr, enable));
    }

    #endregion

    /// <summary>
    /// Turns every code other than Success into a plain Exception naming the code;
    /// ProcessRequestAsync catches it and reports it as the failure message.
    /// </summary>
    private static void CheckError(ByodError error)
    {
        if (error != ByodError.Success)
        {
            throw new Exception($"Byodsdk error: {error}");
        }
    }
}
