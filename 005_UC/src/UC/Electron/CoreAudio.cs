/*
 * Exposes Windows Core Audio endpoint queries, volume control and change notifications to an
 * Electron-side caller through async methods that take and return loosely typed objects. Query and
 * set methods call CoreAudioApi synchronously. They reshape results into anonymous objects with
 * lowercase fields and a "render"/"capture"/"unknown" type string, log each step under a trace
 * value, and rethrow failures after logging them. Subscribers hand in a callback and get back a
 * GUID token. The callbacks live in two static dictionaries shared by every instance, and each
 * CoreAudioApi event is fanned out to every registered callback on its own thread-pool task.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Logging;
using UC.CoreAudio;
using static Vanara.PInvoke.CoreAudio;

namespace UC.Electron;

public class CoreAudio
{
    /// <summary>
    /// Keyed by the token returned from SubscribeVolumeChanged. Because the dictionary is static, a
    /// subscription made through any instance receives every event. ConcurrentDictionary lets
    /// subscribe and unsubscribe calls run while a handler is enumerating.
    /// </summary>
    private static readonly ConcurrentDictionary<string, Func<object, Task<object>>> VolumeSubscribers;
    private static readonly ConcurrentDictionary<string, Func<object, Task<object>>> DevicesSubscribers;

    static CoreAudio()
    {
        // The dictionaries are created before the handlers are attached, so an event that fires at
        // once never finds a null collection.
        VolumeSubscribers = new();
        DevicesSubscribers = new();

        Logger.Info($"CoreAudio static constructor: registering event handlers");
        // 订阅 CoreAudioApi 事件，在静态构造函数中注册，确保事件处理程序在进程生命周期内始终有效
        CoreAudioApi.VolumeChanged += CoreAudioApi_VolumeChanged;
        CoreAudioApi.DevicesChanged += CoreAudioApi_DevicesChanged;
    }

    /// <summary>
    /// Produces the string placed in the "type" field of every returned or pushed object. For
    /// example, eRender gives "render", and any other value, such as eAll, gives "unknown".
    /// </summary>
    public static string ConvertDataFlowToType(EDataFlow dataFlow)
    {
        return dataFlow switch
        {
            EDataFlow.eRender => "render",      // 扬声器
            EDataFlow.eCapture => "capture",    // 麦克风
            _ => "unknown",
        };
    }

    private static void CoreAudioApi_DevicesChanged(Object sender, AudioDevicesChangedEventArgs e)
    {
        Logger.Info(
            $"CoreAudio.CoreAudioApi_DevicesChanged, " +
            $"id: {e.AudioDevice.EndpointId}, " +
            $"name: {e.AudioDevice.Name}, " +
            $"type: {e.AudioDevice.DataFlow}, " +
            $"active: {e.IsActived}");

        // Enumerating a ConcurrentDictionary does not throw if tokens are added or removed
        // meanwhile, though such changes may or may not be seen by this pass. Each callback gets
        // its own Task.Run, so a slow or throwing subscriber does not hold up the event thread or
        // the other subscribers.
        foreach (var subscriber in DevicesSubscribers)
        {
            _ = Task.Run(() =>
            {
                try
                {
                    Logger.Debug($"CoreAudio.CoreAudioApi_DevicesChanged notify device changed to subscriber: " + subscriber.Key);
                    // The callback's returned task is discarded, so the catch only sees exceptions
                    // raised while starting the call. The payload carries id, name, type, active
                    // and builtin.
                    subscriber.Value.Invoke(new
                    {
                        id = e.AudioDevice.EndpointId,
                        name = e.AudioDevice.Name,
                        type = ConvertDataFlowToType(e.AudioDevice.DataFlow),
                        active = e.IsActived,
                        builtin = e.AudioDevice.IsBuiltInAudioDevice
                    });
                }
                catch (Exception ex)
                {
                    Logger.Error($"CoreAudio.CoreAudioApi_DevicesChanged notify error, token: {subscriber.Key}, {ex}");
                }
            });
        }
    }

    private static void CoreAudioApi_VolumeChanged(Object sender, VolumeChangedEventArgs e)
    {
        Logger.Info(
            $"CoreAudio.CoreAudioApi_VolumeChanged, " +
            $"id: {e.EndpointId}, " +
            $"vol: {e.VolumeScalar}, " +
            $"type: {e.DataFlow}, " +
            $"mute: {e.IsMuted}");

        // Same fan-out as device changes, with one task per subscriber per volume event.
        foreach (var subscriber in VolumeSubscribers)
        {
            _ = Task.Run(() =>
            {
                try
                {
                    Logger.Debug($"CoreAudio.CoreAudioApi_VolumeChanged notify volume changed to subscriber: " + subscriber.Key);
                    // The payload reports the volume scalar as delivered by the event, together
                    // with the mute flag.
                    subscriber.Value.Invoke(new
                    {
                        id = e.EndpointId,
                        type = ConvertDataFlowToType(e.DataFlow),
                        volume = e.VolumeScalar,
                        muted = e.IsMuted
                    });
                }
                catch (Exception ex)
                {
                    Logger.Error($"CoreAudio.CoreAudioApi_VolumeChanged notify error, token: {subscriber.Key}, {ex}");
                }
            });
        }
    }


    /// <summary>
    /// The input is ignored. Task.FromResult only fits the Task&lt;object&gt; shape the caller
    /// expects, so the lookup itself runs synchronously on the calling thread.
    /// </summary>
    public async Task<object> GetDefaultMicrophoneDeviceId(dynamic input)
    {
        // The trace value prefixes the entry, success and error lines of this call so they can be
        // matched in the log.
        var trace = TraceToken.Newest;
        try
        {
            Logger.Info($"[{trace}]CoreAudio.GetDefaultMicrophoneDeviceId");
            var id = CoreAudioApi.GetDefaultAudioDeviceId(EDataFlow.eCapture);

            Logger.Info($"[{trace}]CoreAudio.GetDefaultMicrophoneDeviceId success, id: {id}");
            return await Task.FromResult(id);
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]CoreAudio.GetDefaultMicrophoneDeviceId error: {ex}");
            // A bare throw keeps the original stack trace while still handing the failure to the
            // caller after it is logged.
            throw;
        }
    }

    public async Task<object> GetDefaultSpeakerDeviceId(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            Logger.Info($"[{trace}]CoreAudio.GetDefaultSpeakerDeviceId");
            var id = CoreAudioApi.GetDefaultAudioDeviceId(EDataFlow.eRender);

            Logger.Info($"[{trace}]CoreAudio.GetDefaultSpeakerDeviceId success, id: {id}");
            return await Task.FromResult(id);
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]CoreAudio.GetDefaultSpeakerDeviceId error: {ex}");
            throw;
        }
    }

    public async Task<object> GetSpeakerDeviceList(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            Logger.Info($"[{trace}]CoreAudio.GetSpeakerDeviceList");
            // Render endpoints only. An empty device list yields an empty result and a logged
            // count of 0.
            var list = CoreAudioApi.GetAudioDeviceList(EDataFlow.eRender);

            // Each device is flattened to id, name, type and builtin. ToList materialises the
            // result so the count log and the returned value share one enumeration.
            var result = list.Select(e => new { id = e.EndpointId, name = e.Name, type = ConvertDataFlowToType(e.DataFlow), builtin = e.IsBuiltInAudioDevice }).ToList();
            Logger.Info($"[{trace}]CoreAudio.GetSpeakerDeviceList success, count: {result.Count}");
            return await Task.FromResult(result);
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]CoreAudio.GetSpeakerDeviceList error: {ex}");
            throw;
        }
    }

    public async Task<object> GetMicrophoneDeviceList(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            Logger.Info($"[{trace}]CoreAudio.GetMicrophoneDeviceList");
            var list = CoreAudioApi.GetAudioDeviceList(EDataFlow.eCapture);

            var result = list.Select(e => new { id = e.EndpointId, name = e.Name, type = ConvertDataFlowToType(e.DataFlow), builtin = e.IsBuiltInAudioDevice }).ToList();
            Logger.Info($"[{trace}]CoreAudio.GetMicrophoneDeviceList success, count: {result.Count}");
            return await Task.FromResult(result);
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]CoreAudio.GetMicrophoneDeviceList error: {ex}");
            throw;
        }
    }


    public async Task<object> GetVolumeState(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            // The input must expose an id member convertible to string. Otherwise dynamic binding
            // throws, and the exception is logged and rethrown.
            string id = input.id;
            Logger.Info($"[{trace}]CoreAudio.GetVolumeState, id: {id}");

            // The returned id, data flow, volume and mute state come from CoreAudioApi and are
            // passed back as reported, id included.
            var (id2, type, volume, muted) = CoreAudioApi.GetVolumeState(id);
            Logger.Info($"[{trace}]CoreAudio.GetVolumeState success, volume: {volume}, muted: {muted}, type: {type}");

            return await Task.FromResult(new
            {
                id = id2,
                type = ConvertDataFlowToType(type),
                volume,
                muted
            });
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]CoreAudio.GetVolumeState error: {ex}");
            throw;
        }
    }

    public async Task<object> SetVolumeScalar(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string id = input.id;
            // The volume is passed to CoreAudioApi as given. Any clamping or range check is up to
            // CoreAudioApi.SetVolumeScalar.
            double volume = input.volume;

            Logger.Info($"[{trace}]CoreAudio.SetVolumeScalar, id: {id}, volume: {volume}");
            CoreAudioApi.SetVolumeScalar(id, volume);

            Logger.Info($"[{trace}]CoreAudio.SetVolumeScalar success");
            // Success is always reported as true. A failure reaches the caller as an exception
            // rather than as false.
            return await Task.FromResult(true);
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]CoreAudio.SetVolumeScalar error: {ex}");
            throw;
        }
    }

    public async Task<object> SubscribeVolumeChanged(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            // A new GUID is made on every call, so subscribing the same callback twice yields two
            // tokens and two invocations per event.
            var token = Guid.NewGuid().ToString();
            // Here the input itself must convert to the callback delegate, not to an object
            // holding one.
            Func<object, Task<object>> callback = input;

            Logger.Info($"[{trace}]CoreAudio.SubscribeVolumeChanged, token: {token}");
            var result = VolumeSubscribers.TryAdd(token, callback);

            Logger.Info($"[{trace}]CoreAudio.SubscribeVolumeChanged success, token: {token}, result: {result}");
            // TryAdd fails only on a duplicate key. An empty string is returned in that case
            // instead of a token.
            return await Task.FromResult(result ? token : string.Empty);
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]CoreAudio.SubscribeVolumeChanged error: {ex}");
            throw;
        }
    }

    public async Task<object> UnsubscribeVolumeChanged(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            // The input is the token string itself, as returned by SubscribeVolumeChanged.
            string token = input;

            Logger.Info($"[{trace}]CoreAudio.UnsubscribeVolumeChanged, token: {token}");
            // An unknown or already removed token yields false, so unsubscribing twice is
            // harmless.
            var result = VolumeSubscribers.TryRemove(token, out var _);

            Logger.Info($"[{trace}]CoreAudio.UnsubscribeVolumeChanged success, token: {token}, result: {result}");
            return await Task.FromResult(result);
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]CoreAudio.UnsubscribeVolumeChanged error: {ex}");
            throw;
        }
    }

    /// <summary>
    /// Mirrors SubscribeVolumeChanged but registers in DevicesSubscribers. Callbacks receive device
    /// add, remove and state payloads.
    /// </summary>
    public async Task<object> SubscribeDevicesChanged(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            var token = Guid.NewGuid().ToString();
            Func<object, Task<object>> callback = input;

            Logger.Info($"[{trace}]CoreAudio.SubscribeDevicesChanged, token: {token}");
            var result = DevicesSubscribers.TryAdd(token, callback);

            Logger.Info($"[{trace}]CoreAudio.SubscribeDevicesChanged success, token: {token}, result: {result}");
            return await Task.FromResult(result ? token : string.Empty);
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]CoreAudio.SubscribeDevicesChanged error: {ex}");
            throw;
        }
    }

    public async Task<object> UnsubscribeDevicesChanged(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string token = input;

            Logger.Info($"[{trace}]CoreAudio.UnsubscribeDevicesChanged, token: {token}");
            // Returns false when the token is not registered, for example after an earlier
            // unsubscribe.
            var result = DevicesSubscribers.TryRemove(token, out var _);

            Logger.Info($"[{trace}]CoreAudio.UnsubscribeDevicesChanged, token: {token}, result: {result}");
            return await Task.FromResult(result);
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]CoreAudio.UnsubscribeDevicesChanged error: {ex}");
            throw;
        }
    }
}
