/*
 * Implements a BYOD provider by forwarding most operations to another process through the shared
 * PipeClient and turning messages pushed back from that process into events. Each request method
 * builds a PipeRequest named after a Topics member, sometimes with a JSON payload, and awaits
 * PipeClient.SendRequestAsync. It throws InvalidOperationException when the response is not
 * successful, then converts response.Data to its return type, using a default when the data is
 * null. EnterAsync and LeaveAsync pair a request with a wait on ByodingChanged, so they rely on
 * the message handler that the constructor subscribes. GetCameraPathAsync and IsSupportedAsync
 * skip the pipe and query Windows device enumeration instead.
 */
using System;
using System.Linq;
using System.Threading;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.IO;
using Windows.Win32;
using Windows.Win32.Foundation;
using UC.Camera;
using Windows.Devices.Enumeration;
using UC.Common;
using UC.Common.Logging;
using UC.Common.Pipe;
using UC.CoreAudio;
using UC.Model;
using UC.Model.Byod;
using UC.Model.Sytazo;

namespace UC.Byod.Providers;

/// <summary>
/// Holds no state of its own apart from event subscribers; the remote process keeps the actual
/// BYOD, audio and camera state, and this class only relays requests and notifications.
/// </summary>
internal class VideoBarByodProvider : IByodProvider
{
    /// <summary>
    /// The handler is attached here and never detached in this class, so every constructed instance
    /// keeps receiving pipe messages and raising its own events.
    /// </summary>
    public VideoBarByodProvider()
    {
        PipeClient.MessageReceived += PipeClient_MessageReceived;
    }

    /// <summary>
    /// Ignores topics without the "Byod_" prefix, and the switch has no default, so an unknown
    /// Byod_ topic is also dropped silently. Cases match on nameof, so the incoming topic string
    /// must equal the Topics member name exactly.
    /// </summary>
    private void PipeClient_MessageReceived(object? sender, PipeMessageEventArgs e)
    {
        if (e.Message.Topic.StartsWith("Byod_"))
        {
            switch (e.Message.Topic)
            {
            case nameof(Topics.Byod_AvailableChanged):
            {
                // Passes the raw payload through unparsed, so subscribers get whatever JSON shape
                // the remote side sent, including null.
                AvailableChanged?.Invoke(this, new AvailableChangedEventArgs(e.Message.Data));
                break;
            }
            case nameof(Topics.Byod_ByodingChanged):
            {
                // A missing payload is reported as "not byoding" rather than being skipped.
                var isByoding = e.Message.Data?.GetValue<bool>() ?? false;
                ByodingChanged?.Invoke(this, new ByodingChangedEventArgs(isByoding));
                break;
            }
            case nameof(Topics.Byod_IngestChanged):
            {
                // Expects an object such as {"ChannelType":1,"IsIngested":true}, which yields
                // (ChannelType)1 and true; a missing field falls back to ChannelType 0 or false.
                var type = (ChannelType)(e.Message.Data?["ChannelType"]?.GetValue<int>() ?? 0);
                var isIngested = e.Message.Data?["IsIngested"]?.GetValue<bool>() ?? false;
                IngestChanged?.Invoke(this, new IngestChangedEventArgs(type, isIngested));
                break;
            }
            case nameof(Topics.Byod_MicrophoneVolumeChanged):
            {
                // The null-forgiving operator assumes every volume notification carries a payload;
                // a null payload goes straight into the event args.
                MicrophoneVolumeChanged?.Invoke(this, new AudioVolumeChangedEventArgs(e.Message.Data!));
                break;
            }
            case nameof(Topics.Byod_SpeakerVolumeChanged):
            {
                SpeakerVolumeChanged?.Invoke(this, new AudioVolumeChangedEventArgs(e.Message.Data!));
                break;
            }
            }
        }
    }

    /// <summary>
    /// Device instance ID prefixes used with the AQS starts-with operator (~&lt;): the first
    /// selects the capture interface in GetCameraPathAsync, the second the USB device checked by
    /// IsSupportedAsync.
    /// </summary>
    private const string ShareCameraDeviceIdPrefix = @"USB\VID_1FF7&PID_0513&MI_00";
    private const string Dt12pdDeviceIdPrefix = @"USB\VID_1FF7&PID_0F84";

    /// <summary>
    /// These events fire only from PipeClient_MessageReceived, on whichever thread the pipe client
    /// raises its message event.
    /// </summary>
    public event EventHandler<AvailableChangedEventArgs>? AvailableChanged = null;
    public event EventHandler<IngestChangedEventArgs>? IngestChanged = null;
    public event EventHandler<AudioVolumeChangedEventArgs>? MicrophoneVolumeChanged;
    public event EventHandler<AudioVolumeChangedEventArgs>? SpeakerVolumeChanged;
    public event EventHandler<ByodingChangedEventArgs>? ByodingChanged;

    /// <summary>
    /// Only logs the app id; the token is neither logged nor sent over the pipe, so this call has
    /// no effect on the remote side.
    /// </summary>
    public void SetUdiToken(string appId, string token)
    {
        Logger.Info($"VideoBarByodProvider.SetUdiToken: {appId}");
    }

    /// <summary>
    /// Logs only; the microphone is not changed through the pipe.
    /// </summary>
    public void SetMicrophoneDevice(string deviceId)
    {
        Logger.Info($"VideoBarByodProvider.SetMicrophoneDevice: {deviceId}");
    }

    /// <summary>
    /// Logs only; the speaker is not changed through the pipe.
    /// </summary>
    public void SetSpeakerDevice(string deviceId)
    {
        Logger.Info($"VideoBarByodProvider.SetSpeakerDevice: {deviceId}");
    }

    /// <summary>
    /// Task.Yield makes the method complete asynchronously even though it does nothing beyond
    /// logging.
    /// </summary>
    public async Task SetCameraDevice(string deviceId)
    {
        await Task.Yield();
        Logger.Info($"VideoBarByodProvider.SetCameraDevice: {deviceId}");
    }

    /// <summary>
    /// Returns the response JSON as is; the null-forgiving operator means a successful response
    /// without data yields null to the caller.
    /// </summary>
    public async Task<JsonNode> GetAvailableAsync()
    {
        Logger.Info($"VideoBarByodProvider.GetAvailableAsync");
        var request = new PipeRequest(nameof(Topics.Byod_IsAvailable));
        var response = await PipeClient.SendRequestAsync(request);
        if (!response.Success)
        {
            throw new InvalidOperationException($"{nameof(Topics.Byod_IsAvailable)} failed: {response.Message}");
        }

        return response.Data!;
    }

    /// <summary>
    /// A successful response with no data is read as false.
    /// </summary>
    public async Task<bool> IsByodingAsync()
    {
        Logger.Info($"VideoBarByodProvider.IsByodingAsync");
        var request = new PipeRequest(nameof(Topics.Byod_IsByoding));
        var response = await PipeClient.SendRequestAsync(request);
        if (!response.Success)
        {
            throw new InvalidOperationException($"{nameof(Topics.Byod_IsByoding)} failed: {response.Message}");
        }

        return response.Data?.GetValue<bool>() ?? false;
    }

    /// <summary>
    /// The preset is sent as a JSON number; the method returns nothing from the response beyond its
    /// success flag.
    /// </summary>
    public async Task InvokePresetAsync(byte preset)
    {
        Logger.Info($"VideoBarByodProvider.InvokePreset: {preset}");
        var request = new PipeRequest(nameof(Topics.Byod_InvokePreset))
        {
            Data = JsonValue.Create(preset)
        };
        var response = await PipeClient.SendRequestAsync(request);
        if (!response.Success)
        {
            throw new InvalidOperationException($"{nameof(Topics.Byod_InvokePreset)} failed: {response.Message}");
        }
    }

    /// <summary>
    /// Returns raw JSON like GetAvailableAsync; parsing the volume is left to the caller.
    /// </summary>
    public async Task<JsonNode> GetMicrophoneVolumeAsync()
    {
        Logger.Info($"VideoBarByodProvider.GetMicrophoneVolumeAsync");
        var request = new PipeRequest(nameof(Topics.Byod_GetMicrophoneVolume));
        var response = await PipeClient.SendRequestAsync(request);
        if (!response.Success)
        {
            throw new InvalidOperationException($"{nameof(Topics.Byod_GetMicrophoneVolume)} failed: {response.Message}");
        }

        return response.Data!;
    }

    public async Task SetMicrophoneMuteAsync(bool mute)
    {
        Logger.Info($"VideoBarByodProvider.SetMicrophoneMute: {mute}");
        var request = new PipeRequest(nameof(Topics.Byod_SetMicrophoneMute))
        {
            Data = JsonValue.Create(mute)
        };
        var response = await PipeClient.SendRequestAsync(request);
        if (!response.Success)
        {
            throw new InvalidOperationException($"{nameof(Topics.Byod_SetMicrophoneMute)} failed: {response.Message}");
        }
    }

    /// <summary>
    /// No range check is made here, unlike the PTZ methods, so any int value reaches the remote
    /// side.
    /// </summary>
    public async Task SetMicrophoneVolumeAsync(int volume)
    {
        Logger.Info($"VideoBarByodProvider.SetMicrophoneVolume: {volume}");
        var request = new PipeRequest(nameof(Topics.Byod_SetMicrophoneVolume))
        {
            Data = JsonValue.Create(volume)
        };
        var response = await PipeClient.SendRequestAsync(request);
        if (!response.Success)
        {
            throw new InvalidOperationException($"{nameof(Topics.Byod_SetMicrophoneVolume)} failed: {response.Message}");
        }
    }

    /// <summary>
    /// Sends only the step; the remote side applies it to its current volume, so the result is not
    /// known until a volume notification or a later read.
    /// </summary>
    public async Task IncreaseMicrophoneVolumeAsync(int step)
    {
        Logger.Info($"VideoBarByodProvider.IncreaseMicrophoneVolume: {step}");
        var request = new PipeRequest(nameof(Topics.Byod_IncreaseMicrophoneVolume))
        {
            Data = JsonValue.Create(step)
        };
        var response = await PipeClient.SendRequestAsync(request);
        if (!response.Success)
        {
            throw new InvalidOperationException($"{nameof(Topics.Byod_IncreaseMicrophoneVolume)} failed: {response.Message}");
        }
    }

    public async Task DecreaseMicrophoneVolumeAsync(int step)
    {
        Logger.Info($"VideoBarByodProvider.DecreaseMicrophoneVolume: {step}");
        var request = new PipeRequest(nameof(Topics.Byod_DecreaseMicrophoneVolume))
        {
            Data = JsonValue.Create(step)
        };
        var response = await PipeClient.SendRequestAsync(request);
        if (!response.Success)
        {
            throw new InvalidOperationException($"{nameof(Topics.Byod_DecreaseMicrophoneVolume)} failed: {response.Message}");
        }
    }

    /// <summary>
    /// Same contract as GetMicrophoneVolumeAsync: raw JSON, possibly null on success.
    /// </summary>
    public async Task<JsonNode> GetSpeakerVolumeAsync()
    {
        Logger.Info($"VideoBarByodProvider.GetSpeakerVolume");
        var request = new PipeRequest(nameof(Topics.Byod_GetSpeakerVolume));
        var response = await PipeClient.SendRequestAsync(request);
        if (!response.Success)
        {
            throw new InvalidOperationException($"{nameof(Topics.Byod_GetSpeakerVolume)} failed: {response.Message}");
        }

        return response.Data!;
    }

    public async Task SetSpeakerVolumeAsync(int volume)
    {
        Logger.Info($"VideoBarByodProvider.SetSpeakerVolume: {volume}");
        var request = new PipeRequest(nameof(Topics.Byod_SetSpeakerVolume))
        {
            Data = JsonValue.Create(volume)
        };
        var response = await PipeClient.SendRequestAsync(request);
        if (!response.Success)
        {
            throw new InvalidOperationException($"{nameof(Topics.Byod_SetSpeakerVolume)} failed: {response.Message}");
        }
    }

    public async Task SetSpeakerMuteAsync(bool mute)
    {
        Logger.Info($"VideoBarByodProvider.SetSpeakerMute: {mute}");
        var request = new PipeRequest(nameof(Topics.Byod_SetSpeakerMute))
        {
            Data = JsonValue.Create(mute)
        };
        var response = await PipeClient.SendRequestAsync(request);
        if (!response.Success)
        {
            throw new InvalidOperationException($"{nameof(Topics.Byod_SetSpeakerMute)} failed: {response.Message}");
        }

    }

    /// <summary>
    /// Mirrors the microphone step methods; the step is not validated locally.
    /// </summary>
    public async Task IncreaseSpeakerVolumeAsync(int step)
    {
        Logger.Info($"VideoBarByodProvider.IncreaseSpeakerVolume: {step}");
        var request = new PipeRequest(nameof(Topics.Byod_IncreaseSpeakerVolume))
        {
            Data = JsonValue.Create(step)
        };
        var response = await PipeClient.SendRequestAsync(request);
        if (!response.Success)
        {
            throw new InvalidOperationException($"{nameof(Topics.Byod_IncreaseSpeakerVolume)} failed: {response.Message}");
        }
    }

    public async Task DecreaseSpeakerVolumeAsync(int step)
    {
        Logger.Info($"VideoBarByodProvider.DecreaseSpeakerVolume: {step}");
        var request = new PipeRequest(nameof(Topics.Byod_DecreaseSpeakerVolume))
        {
            Data = JsonValue.Create(step)
        };
        var response = await PipeClient.SendRequestAsync(request);
        if (!response.Success)
        {
            throw new InvalidOperationException($"{nameof(Topics.Byod_DecreaseSpeakerVolume)} failed: {response.Message}");
        }
    }

    /// <summary>
    /// A successful Enter response only means the switch was accepted; the method completes once
    /// the device reports byoding true, either right away through IsByodingAsync or through the
    /// first ByodingChanged event.
    /// </summary>
    public async Task EnterAsync()
    {
        Logger.Info($"VideoBarByodProvider.Enter, step 1: switch byod");
        var request = new PipeRequest(nameof(Topics.Byod_Enter));
        var response = await PipeClient.SendRequestAsync(request);
        if (!response.Success)
        {
            throw new InvalidOperationException($"{nameof(Topics.Byod_Enter)} failed: {response.Message}");
        }

        // 等待 Byod_ByodingChanged 事件，设备处于 enter 状态
        Logger.Info($"VideoBarByodProvider.Enter, step 2: wait for byoding true");
        var tcs = new TaskCompletionSource<bool>();
        // TrySetResult keeps only the first event's value; later events in the same call are
        // ignored and do not throw.
        EventHandler<ByodingChangedEventArgs> eh = (sender, e) =>
        {
            Logger.Info($"EnterAsync_ByodingChanged: {e.IsByoding}");
            tcs.TrySetResult(e.IsByoding);
        };
        // Subscribing before querying IsByodingAsync means a change that arrives during or after
        // the query still completes tcs instead of being lost.
        ByodingChanged += eh;
        try
        {
            var isByoding = await IsByodingAsync();
            Logger.Info($"VideoBarByodProvider.Enter: isByoding: {isByoding}");
            if (isByoding)
            {
                return;
            }

            // Waits up to 10 seconds for the notification; cancellation surfaces as
            // OperationCanceledException, which the catch turns into TimeoutException.
            using var cts = new CancellationTokenSource(10000);
            isByoding = await tcs.Task.WithCancellation(cts.Token);
            // If the first event after subscribing reports false, the enter is treated as failed
            // instead of waiting for a later true.
            if (!isByoding)
            {
                throw new InvalidOperationException($"{nameof(Topics.Byod_Enter)} failed: Byoding invalid");
            }
        }
        catch (OperationCanceledException)
        {
            throw new TimeoutException($"{nameof(Topics.Byod_Enter)} timeout");
        }
        finally
        {
            // Detaching in finally stops handlers from building up across repeated calls and keeps
            // a stale tcs from receiving events after return or failure.
            ByodingChanged -= eh;
        }
    }

    /// <summary>
    /// Mirrors EnterAsync but expects byoding to become false, and waits up to 40 seconds instead
    /// of 10.
    /// </summary>
    public async Task LeaveAsync()
    {
        Logger.Info($"VideoBarByodProvider.Leave, step 1: switch teams");
        var request = new PipeRequest(nameof(Topics.Byod_Leave));
        var response = await PipeClient.SendRequestAsync(request);
        if (!response.Success)
        {
            throw new InvalidOperationException($"{nameof(Topics.Byod_Leave)} failed: {response.Message}");
        }

        // 等待 Byod_ByodingChanged 事件，设备处于 leave 状态
        Logger.Info($"VideoBarByodProvider.Leave, step 2: wait for byoding false");
        var tcs = new TaskCompletionSource<bool>();
        EventHandler<ByodingChangedEventArgs> eh = (sender, e) =>
        {
            Logger.Info($"LeaveAsync_ByodingChanged: {e.IsByoding}");
            tcs.TrySetResult(e.IsByoding);
        };
        ByodingChanged += eh;
        try
        {
            var isByoding = await IsByodingAsync();
            Logger.Info($"VideoBarByodProvider.Leave: isByoding: {isByoding}");
            if (!isByoding)
            {
                return;
            }

            using var cts = new CancellationTokenSource(40000);
            isByoding = await tcs.Task.WithCancellation(cts.Token);
            // A first event reporting true counts as failure, even if false might follow later.
            if (isByoding)
            {
                throw new InvalidOperationException($"{nameof(VideoBarByodProvider)}.Leave failed: Byoding invalid");
            }
        }
        catch (OperationCanceledException)
        {
            throw new TimeoutException($"{nameof(VideoBarByodProvider)}.Leave timeout");
        }
        finally
        {
            ByodingChanged -= eh;
        }
    }

    /// <summary>
    /// The channel type goes out as its integer value; a missing result is read as not ingested.
    /// </summary>
    public async Task<bool> IsIngestedAsync(ChannelType type)
    {
        Logger.Info($"VideoBarByodProvider.IsIngestedAsync type: {type}");
        var request = new PipeRequest(nameof(Topics.Byod_IsIngested))
        {
            Data = JsonValue.Create((int)type)
        };
        var response = await PipeClient.SendRequestAsync(request);
        if (!response.Success)
        {
            throw new InvalidOperationException($"{nameof(Topics.Byod_IsIngested)} failed: {response.Message}");
        }

        return response.Data?.GetValue<bool>() ?? false;
    }
    public async Task<SytazoCameraMode> GetCameraModeAsync()
    {
        Logger.Info($"VideoBarByodProvider.GetCameraMode");
        var request = new PipeRequest(nameof(Topics.Byod_GetCameraMode));
        var response = await PipeClient.SendRequestAsync(request);
        if (!response.Success)
        {
            throw new InvalidOperationException($"{nameof(Topics.Byod_GetCameraMode)} failed: {response.Message}");
        }

        // A missing value maps to (SytazoCameraMode)0.
        return (SytazoCameraMode)(response.Data?.GetValue<int>() ?? 0);
    }

    /// <summary>
    /// The mode is cast to byte before sending, while GetCameraModeAsync reads it back as an int.
    /// </summary>
    public async Task SetCameraModeAsync(SytazoCameraMode mode)
    {
        Logger.Info($"VideoBarByodProvider.SetCameraMode: {mode}");
        var request = new PipeRequest(nameof(Topics.Byod_SetCameraMode))
        {
            Data = JsonValue.Create((byte)mode)
        };
        var response = await PipeClient.SendRequestAsync(request);
        if (!response.Success)
        {
            throw new InvalidOperationException($"{nameof(Topics.Byod_SetCameraMode)} failed: {response.Message}");
        }
    }

    /// <summary>
    /// Rejecting steps outside 0 to 255 keeps the later byte cast from wrapping. For example, a
    /// mode value of 2 with step 10 serializes to {"Zoom":2,"Step":10}, because the anonymous
    /// type's property names are kept as written.
    /// </summary>
    public async Task<bool> PtzZoomAsync(ZoomMode mode, int step)
    {
        if (step is < 0 or > 255)
        {
            throw new ArgumentOutOfRangeException(nameof(step), $"{nameof(step)} must be between 0 and 255");
        }
        Logger.Info($"VideoBarByodProvider.Zoom: {mode}, step: {step}");
        var request = new PipeRequest(nameof(Topics.Byod_Zoom))
        {
            Data = JsonSerializer.SerializeToNode(new { Zoom = (int)mode, Step = (byte)step })
        };
        var response = await PipeClient.SendRequestAsync(request);
        if (!response.Success)
        {
            throw new InvalidOperationException($"{nameof(Topics.Byod_Zoom)} failed: {response.Message}");
        }

        // The boolean in the response is returned as is; a missing value is read as false.
        return response.Data?.GetValue<bool>() ?? false;
    }

    /// <summary>
    /// Same validation and payload shape as PtzZoomAsync, with the property named Move; the log
    /// line omits the step.
    /// </summary>
    public async Task<bool> PtzMoveAsync(MoveMode mode, int step)
    {
        if (step is < 0 or > 255)
        {
            throw new ArgumentOutOfRangeException(nameof(step), $"{nameof(step)} must be between 0 and 255");
        }
        Logger.Info($"VideoBarByodProvider.Move: {mode}");
        var request = new PipeRequest(nameof(Topics.Byod_Move))
        {
            Data = JsonSerializer.SerializeToNode(new { Move = (int)mode, Step = (byte)step })
        };
        var response = await PipeClient.SendRequestAsync(request);
        if (!response.Success)
        {
            throw new InvalidOperationException($"{nameof(Topics.Byod_Move)} failed: {response.Message}");
        }

        return response.Data?.GetValue<bool>() ?? false;
    }

    public async Task<string> GetCameraPathAsync()
    {
        // Matches enabled capture-category device interfaces whose device instance ID starts with
        // ShareCameraDeviceIdPrefix, so the result is an interface path rather than a device
        // instance ID.
        var deviceInformations = await DeviceInformation.FindAllAsync($@"{SystemProperties.System.Devices.InterfaceClassGuid}:=""{DeviceGuids.KSCATEGORY_CAPTURE:B}"" AND {SystemProperties.System.Devices.InterfaceEnabled}:=System.StructuredQueryType.Boolean#True AND {SystemProperties.System.Devices.DeviceInstanceId}:~<""{ShareCameraDeviceIdPrefix}""", null, DeviceInformationKind.DeviceInterface);
        if (!deviceInformations.Any())
        {
            // No match is reported as FileNotFoundException, not as a null or empty path.
            throw new FileNotFoundException($@"No associated ingest camera device found, prefix: `{ShareCameraDeviceIdPrefix}`");
        }

        // When several interfaces match, the first one in enumeration order is returned.
        return deviceInformations.First().Id;
    }

    public async Task<bool> IsSupportedAsync()
    {
        // Looks for a present USB-class device, not an interface, whose instance ID starts with
        // Dt12pdDeviceIdPrefix; no pipe request is made.
        var deviceInformations = await DeviceInformation.FindAllAsync($@"{SystemProperties.System.Devices.Present}:=System.StructuredQueryType.Boolean#True AND {SystemProperties.System.Devices.ClassGuid}:=""{PInvoke.GUID_DEVCLASS_USB:B}"" AND {SystemProperties.System.Devices.DeviceInstanceId}:~<""{Dt12pdDeviceIdPrefix}""", null, DeviceInformationKind.Device);
        return deviceInformations.Any();
    }

    public async Task<bool> GetCameraVideoStatusAsync()
    {
        Logger.Info($"VideoBarByodProvider.GetCameraVideoStatus");
        var request = new PipeRequest(nameof(Topics.Byod_GetCameraVideoStatus));
        var response = await PipeClient.SendRequestAsync(request);
        if (!response.Success)
        {
            throw new InvalidOperationException($"{nameof(Topics.Byod_GetCameraVideoStatus)} failed: {response.Message}");
        }

        return response.Data?.GetValue<bool>() ?? false;
    }

    /// <summary>
    /// The value is read as Int64 and then narrowed to int, so 5 becomes
    /// (SytazoCameraCapabilities)5, and a missing value becomes 0.
    /// </summary>
    public async Task<SytazoCameraCapabilities> GetCameraCapabilitiesAsync()
    {
        Logger.Info($"VideoBarByodProvider.GetCameraCapabilities");
        var request = new PipeRequest(nameof(Topics.Byod_GetCameraCapabilities));
        var response = await PipeClient.SendRequestAsync(request);
        if (!response.Success)
        {
            throw new InvalidOperationException($"{nameof(Topics.Byod_GetCameraCapabilities)} failed: {response.Message}");
        }

        return (SytazoCameraCapabilities)(int)(response.Data?.GetValue<Int64>()  ?? 0);
    }

    /// <summary>
    /// A missing value is read as false.
    /// </summary>
    public async Task<bool> GetCameraOutputBlackStatusAsync()
    {
        Logger.Info($"VideoBarByodProvider.GetCameraOutputBlackStatus");
        var request = new PipeRequest(nameof(Topics.Byod_GetCameraOutputBlackStatus));
        var response = await PipeClient.SendRequestAsync(request);
        if (!response.Success)
        {
            throw new InvalidOperationException($"{nameof(Topics.Byod_GetCameraOutputBlackStatus)} failed: {response.Message}");
        }

        return response.Data?.GetValue<bool>() ?? false;
    }

    /// <summary>
    /// The status goes out as a JSON boolean; only the success flag of the response is checked.
    /// </summary>
    public async Task SetCameraOutputBlackStatusAsync(bool status)
    {
        Logger.Info($"VideoBarByodProvider.SetCameraOutputBlackStatus: {status}");
        var request = new PipeRequest(nameof(Topics.Byod_SetCameraOutputBlackStatus))
        {
            Data = JsonValue.Create(status)
        };
        var response = await PipeClient.SendRequestAsync(request);
        if (!response.Success)
        {
            throw new InvalidOperationException($"{nameof(Topics.Byod_SetCameraOutputBlackStatus)} failed: {response.Message}");
        }
    }
}
