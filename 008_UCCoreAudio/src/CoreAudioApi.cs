/*
 * Keeps a process-wide table of active render and capture endpoints, each with its volume control,
 * and offers static calls to list devices, read or set volume and mute, and read or set the
 * default endpoint. One instance registers for endpoint notifications and then fills the table by
 * enumerating the active endpoints, waiting for each one to be built. After that, state-change
 * notifications add or remove entries on the thread pool and raise DevicesChanged, and each
 * entry's own volume callback raises VolumeChanged. Each entry also carries a hardware device id,
 * found by a Windows device query on the endpoint's container id. Both events are static and fire
 * with a null sender on thread-pool threads.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Logging;
using UC.CoreAudio.ComInterface;
using Vanara.PInvoke;
using Windows.Devices.Enumeration;
using static Vanara.PInvoke.CoreAudio;
using static Vanara.PInvoke.Ole32;

namespace UC.CoreAudio
{
    /// <summary>
    /// 核心音频API
    /// </summary>
    public class CoreAudioApi
    {
        /// <summary>
        /// Built by a static field initializer, so the constructor's registration and enumeration
        /// finish before any static member first reads Instance. Every static API goes through this
        /// one object.
        /// </summary>
        private static readonly CoreAudioApi Instance = new CoreAudioApi();

        /// <summary>
        /// Kept for the life of the instance as the client registered with the enumerator.
        /// </summary>
        private readonly AudioNotification m_notification;

        /// <summary>
        /// 音量变更事件
        /// </summary>
        public static event EventHandler<VolumeChangedEventArgs>? VolumeChanged;

        /// <summary>
        /// 麦克风变更事件
        /// </summary>
        public static event EventHandler<AudioDevicesChangedEventArgs>? DevicesChanged;

        /// <summary>
        /// Instance field initializers run before this body, so m_enumerator and m_audioVolumeDic
        /// already exist here even though they are declared further down.
        /// </summary>
        private CoreAudioApi()
        {
            m_notification = new AudioNotification(this);
            // Registration comes before enumeration, so an endpoint that turns active in the
            // meantime still reaches DeviceAdd. A second build of the same endpoint id is then
            // dropped by BuildAndAddAudioVolume.
            m_enumerator.RegisterEndpointNotificationCallback(m_notification);

            // Only endpoints that are active now are loaded, for both flows. Disabled or unplugged
            // endpoints enter the table later, and only through a state change to active.
            var result = m_enumerator.EnumAudioEndpoints(EDataFlow.eAll, DEVICE_STATE.DEVICE_STATE_ACTIVE);
            if (result == null)
            {
                Logger.Info($"EnumAudioEndpoints failed, the collection is null");
                return;
            }

            if (result.GetCount() == 0)
            {
                Logger.Info($"EnumAudioEndpoints count 0");
                return;
            }

            Logger.Info($"EnumAudioEndpoints count: {result.GetCount()}");
            for (uint i = 0; i < result.GetCount(); i++)
            {
                // A failed Item call or a build exception is logged, and the loop goes on with the
                // next endpoint, so one bad endpoint does not stop the rest.
                var r = result.Item(i, out var endpoint);
                if (r.Succeeded && endpoint != null)
                {
                    try
                    {
                        // Waited for on the thread pool, so the initial devices are in the
                        // dictionary before the first call returns, and no continuation needs the
                        // caller's thread.
                        Task.Run(() => BuildAndAddAudioVolume(endpoint)).GetAwaiter().GetResult();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"EnumAudioEndpoints.BuildAndAddAudioVolume error: {ex}");
                    }
                    continue;
                }

                Logger.Error($"EnumAudioEndpoints.GetItem failed: {r}");
            }
        }

        /// <summary>
        /// 获取默认音频设备的id
        /// </summary>
        /// <exception cref="FileNotFoundException"></exception>
        public static string GetDefaultAudioDeviceId(EDataFlow dataFlow)
        {
            // Asks only for the multimedia role. The returned id has the same form as the table's
            // keys.
            var endpoint = Instance.m_enumerator.GetDefaultAudioEndpoint(dataFlow, ERole.eMultimedia);
            if (endpoint == null)
            {
                throw new FileNotFoundException("Default audio capture not found");
            }
            return endpoint.GetId().ToString();
        }

        /// <summary>
        /// 获取默认音频设备
        /// </summary>
        /// <exception cref="FileNotFoundException"></exception>
        public static AudioDeviceInfo GetDefaultAudioDevice(EDataFlow dataFlow)
        {
            // The default id comes from Windows, but the device comes from the table. So this
            // throws whenever the default endpoint is not in the table, for example while
            // DeviceAdd is still building it on the thread pool.
            var defaultEndpointId = GetDefaultAudioDeviceId(dataFlow);
            var devices = GetAudioDeviceList(dataFlow);
            var defaultDevice = devices.FirstOrDefault(a => a.EndpointId == defaultEndpointId);
            if (defaultDevice == null)
            {
                throw new FileNotFoundException("Default audio capture not found");
            }
            return defaultDevice;
        }

        /// <summary>
        /// 设置默认音频设备
        /// </summary>
        public static void SetDefaultAudioDevice(string endpointId, ERole role)
        {
            // Goes straight to PolicyConfig and leaves the table alone; the resulting change is
            // only logged by OnDefaultDeviceChanged.
            ComInterface.PolicyConfig.SetDefaultEndpoint(endpointId, role);
        }

        /// <summary>
        /// The dictionary's Values is a copy taken at call time, while the flow filter runs lazily
        /// on enumeration. The items are the live AudioVolume entries, seen through their
        /// AudioDeviceInfo base.
        /// </summary>
        public static IEnumerable<AudioDeviceInfo> GetAudioDeviceList(EDataFlow dataFlow)
        {
            return Instance.m_audioVolumeDic.Values.Where(a => a.DataFlow == dataFlow);
        }

        private async Task<AudioVolume?> BuildAndAddAudioVolume(IMMDevice device)
        {
            var endpointId = device.GetId().ToString();
            // An early exit only. This check and the later TryAdd are not atomic together, so
            // TryAdd is the step that settles two concurrent builds of the same id.
            if (m_audioVolumeDic.ContainsKey(endpointId))
            {
                Logger.Info($"The audio id {endpointId} is exsits");
                return null;
            }

            // If the property store is null, the name falls back to "Unknown Audio" and no
            // container id text is read.
            var store = device.OpenPropertyStore(STGM.STGM_READ);
            var nameObj = store?.GetValue(FunDisc.PKEY_Device_FriendlyName);
            var name = nameObj != null ? nameObj.ToString()! : "Unknown Audio";

            var containerIdObj = store?.GetValue(FunDisc.PKEY_Device_ContainerId);
            var containerId = containerIdObj != null ? containerIdObj.ToString()! : string.Empty;
            // The braced form is what the device query compares with System.Devices.ContainerId.
            containerId = "{" + containerId + "}";
            // An empty result does not stop the entry from being added.
            var deviceId = await GetDeviceIdByContainerId(endpointId, containerId);
            var flow = ((IMMEndpoint)device).GetDataFlow();
            var state = device.GetState();
            Logger.Info($"Audio device: {name}, id: {endpointId}, flow: {flow}, state: {state}");

            // Creating the AudioVolume registers its volume callback, so volume events can start
            // before the entry is in the table.
            var iAudioEndpointVolume = device.Activate<IAudioEndpointVolume>();
            var deviceAudioVolume = new AudioVolume(endpointId, deviceId, name, flow, IsBuiltInAudioDevice(deviceId), iAudioEndpointVolume);

            // TryAdd fails only if another thread added the same id after the check above. Only
            // the caller whose add succeeded gets the object back, and DeviceAdd uses that to
            // decide whether to raise DevicesChanged.
            if (m_audioVolumeDic.TryAdd(endpointId, deviceAudioVolume))
            {
                return deviceAudioVolume;
            }

            Logger.Info($"The audio id {endpointId} add dic failed");
            return null;
        }

        private void DeviceRemove(string pwstrDeviceId)
        {
            // The ContainsKey test only splits off the log case. TryRemove decides which caller
            // removes, disposes and reports an entry, so each removal is reported once.
            if (m_audioVolumeDic.ContainsKey(pwstrDeviceId))
            {
                if (m_audioVolumeDic.TryRemove(pwstrDeviceId, out var deviceAudioVolume) && deviceAudioVolume != null)
                {
                    // Dispose unregisters the volume callback; subscribers then receive the
                    // removed object with IsActived false.
                    deviceAudioVolume.Dispose();
                    DevicesChanged?.Invoke(null, new AudioDevicesChangedEventArgs(deviceAudioVolume, false));
                }
                return;
            }

            Logger.Info($"The audio id {pwstrDeviceId} isn't exsits, remove failed");
        }

        private void DeviceAdd(string pwstrDeviceId)
        {
            // Runs fire-and-forget on the thread pool, and lookup and build errors are logged.
            // DevicesChanged is raised only when BuildAndAddAudioVolume returned a newly added
            // entry, so a repeat activation of a known id raises nothing.
            _ = Task.Run(async () =>
            {
                AudioVolume? info = null;
                try
                {
                    var device = m_enumerator.GetDevice(pwstrDeviceId);
                    if (device == null)
                    {
                        Logger.Error($"IMMDeviceEnumerator.GetDevice failed, the value is null");
                    }
                    else
                    {
                        info = await BuildAndAddAudioVolume(device);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error($"IMMDeviceEnumerator.GetDevice error: {ex}");
                }

                if (info != null)
                {
                    DevicesChanged?.Invoke(null, new AudioDevicesChangedEventArgs(info, true));
                    return;
                }
            });
        }

        /// <summary>
        /// 麦克风通知类
        /// </summary>
        private class AudioNotification : IMMNotificationClient
        {
            private readonly CoreAudioApi m_coreAudioApi;

            public AudioNotification(CoreAudioApi coreAudioApi)
            {
                m_coreAudioApi = coreAudioApi;
            }

            /// <summary>
            /// Every callback returns S_OK at once and does its work on the thread pool. Any new
            /// state other than active, such as disabled, not present or unplugged, removes the
            /// endpoint from the table.
            /// </summary>
            public HRESULT OnDeviceStateChanged(string pwstrDeviceId, DEVICE_STATE dwNewState)
            {
                _ = Task.Run(() =>
                {
                    Logger.Info($"Audio endpoint `{pwstrDeviceId}` state changed: {dwNewState}");
                    if (dwNewState == DEVICE_STATE.DEVICE_STATE_ACTIVE)
                    {
                        m_coreAudioApi.DeviceAdd(pwstrDeviceId);
                    }
                    else
                    {
                        m_coreAudioApi.DeviceRemove(pwstrDeviceId);
                    }
                });
                return HRESULT.S_OK;
            }

            /// <summary>
            /// Arrival, removal and default changes are only logged; the table changes solely
            /// through OnDeviceStateChanged.
            /// </summary>
            public HRESULT OnDeviceAdded(string pwstrDeviceId)
            {
                _ = Task.Run(() =>
                {
                    Logger.Info($"Audio endpoint `{pwstrDeviceId}` arrival");
                });
                return HRESULT.S_OK;
            }

            public HRESULT OnDeviceRemoved(string pwstrDeviceId)
            {
                _ = Task.Run(() =>
                {
                    Logger.Info($"Audio endpoint `{pwstrDeviceId}` removal");
                });
                return HRESULT.S_OK;
            }

            public HRESULT OnDefaultDeviceChanged(EDataFlow flow, ERole role, string pwstrDefaultDeviceId)
            {
                _ = Task.Run(() =>
                {
                    Logger.Info($"Default audio endpoint changed, flow: {flow}, role: {role}, id: {pwstrDefaultDeviceId}");
                });
                return HRESULT.S_OK;
            }

            public HRESULT OnPropertyValueChanged(string pwstrDeviceId, PROPERTYKEY key)
            {
                // no implementation
                return HRESULT.S_OK;
            }
        }

        /// <summary>
        /// 通话设备音频音量
        /// </summary>
        private class AudioVolume : AudioDeviceInfo, IAudioEndpointVolumeCallback, IDisposable
        {
            /// <summary>
            /// Reads and writes go straight to this endpoint interface, so the values are live
            /// rather than cached.
            /// </summary>
            private readonly IAudioEndpointVolume m_endpointVolume;

            public AudioVolume(string endpointId, string deviceId, string name, EDataFlow flow, bool isBuiltInAudioDevice, IAudioEndpointVolume audioEndpointVolume)
                : base(endpointId, deviceId, name, flow, isBuiltInAudioDevice)
            {
                m_endpointVolume = audioEndpointVolume;
                m_endpointVolume.RegisterControlChangeNotify(this);
            }

            public HRESULT OnNotify(nint pNotify)
            {
                // The notification data is valid only during this call, so it is read here, before
                // the event is queued.
                var notifyData = Marshal.PtrToStructure<AUDIO_VOLUME_NOTIFICATION_DATA>(pNotify);
                // Raised off the callback thread from the copy read above, tagged with this
                // entry's endpoint id and flow.
                _ = Task.Run(() =>
                {
                    RaiseVolumeChanged(EndpointId, DataFlow, notifyData.fMasterVolume, notifyData.bMuted);
                });
                return HRESULT.S_OK;
            }

            public (string endpointId, EDataFlow dataFlow, float volume, bool mute) GetVolumeState()
            {
                var volume = m_endpointVolume.GetMasterVolumeLevelScalar();
                var mute = m_endpointVolume.GetMute();
                return new(EndpointId, DataFlow, volume, mute);
            }

            public void SetVolumeScalar(double scalar)
            {
                // The static caller has already checked the 0 to 1 range, so narrowing to float
                // only rounds, e.g. 0.3 becomes the nearest float.
                m_endpointVolume.SetMasterVolumeLevelScalar((float)scalar);
            }

            public void SetMute(bool mute)
            {
                m_endpointVolume.SetMute(mute);
            }

            /// <summary>
            /// Only unregisters this object as the volume callback.
            /// </summary>
            public void Dispose()
            {
                m_endpointVolume.UnregisterControlChangeNotify(this);
            }
        }

        /// <summary>
        /// Keyed by endpoint id and written both from the constructor and from thread-pool tasks
        /// started by notifications, so a concurrent dictionary is used.
        /// </summary>
        private readonly ConcurrentDictionary<string, AudioVolume> m_audioVolumeDic = new();

        /// <summary>
        /// Created through COM activation. It serves enumeration, lookup by id, default-endpoint
        /// queries and notification registration.
        /// </summary>
        private readonly IMMDeviceEnumerator m_enumerator = (IMMDeviceEnumerator)new MMDeviceEnumerator();

        /// <exception cref="KeyNotFoundException"></exception>
        public static (string endpointId, EDataFlow dataFlow, float volume, bool mute) GetVolumeState(string id)
        {
            if (Instance.m_audioVolumeDic.TryGetValue(id, out var info))
            {
                return info.GetVolumeState();
            }
            throw new KeyNotFoundException($"GetVolumeScalar, {id} not found");
        }

        /// <exception cref="KeyNotFoundException"></exception>
        public static void SetVolumeScalar(string id, double volume)
        {
            // The range check is inclusive and comes before the lookup: 0 and 1 pass, while -0.1
            // or 1.2 throw ArgumentOutOfRangeException even for an unknown id.
            if (volume < 0 || volume > 1)
            {
                throw new ArgumentOutOfRangeException(nameof(volume), $"The value of volume is between 0 and 1");
            }

            if (Instance.m_audioVolumeDic.TryGetValue(id, out var device))
            {
                device.SetVolumeScalar(volume);
                return;
            }

            throw new KeyNotFoundException($"SetVolumeScalar, {id} not found");
        }

        /// <exception cref="KeyNotFoundException"></exception>
        public static void SetMute(string id, bool mute)
        {
            // Uses the same lookup rule as SetVolumeScalar but has no argument check.
            if (Instance.m_audioVolumeDic.TryGetValue(id, out var device))
            {
                device.SetMute(mute);
                return;
            }

            throw new KeyNotFoundException($"SetMute, {id} not found");
        }

        private static void RaiseVolumeChanged(string endpointId, EDataFlow dataFlow, float fMasterVolume, bool bMuted)
        {
            // The sender is null because the event is static; handlers run on the thread-pool
            // thread queued by OnNotify.
            VolumeChanged?.Invoke(null, new VolumeChangedEventArgs(endpointId, dataFlow, fMasterVolume, bMuted));
        }

        /// <summary>
        /// 通过插入位置加设备id(端口号)获取设备id
        /// </summary>
        /// <param name="endpointId">接口类型设备id，用于子集与接口的关联</param>
        /// <param name="containerId">父集usb id</param>
        private static async Task<string> GetDeviceIdByContainerId(string endpointId, string containerId)
        {
            try
            {
                if (string.IsNullOrEmpty(containerId))
                {
                    Logger.Error("GetDeviceIdByContainerId: container id is null");
                    return string.Empty;
                }

                // Keeps present devices that share the endpoint's container id and whose instance
                // id matches the endpoint id. It requests the instance id, container id, class
                // GUID and parent properties.
                var allChildren = await DeviceInformation.FindAllAsync($"{SystemProperties.System.Devices.Present}:=System.StructuredQueryType.Boolean#True AND {SystemProperties.System.Devices.ContainerId}:=\"{containerId}\" AND {SystemProperties.System.Devices.DeviceInstanceId}:~=\"{endpointId}\"",
                    new string[] { "System.Devices.DeviceInstanceId", "System.Devices.ContainerId", "System.Devices.ClassGuid", "System.Devices.Parent" }, DeviceInformationKind.Device);

                if (allChildren == null || allChildren.Count == 0)
                {
                    Logger.Error("GetDeviceIdByContainerId: all children is null");
                    return string.Empty;
                }

                // Only the first match is used. An id with neither "VID_" nor "PID_" is replaced
                // by its parent's id when one is recorded, or kept otherwise; an id containing
                // "VID_" is returned unchanged.
                var child = allChildren[0];
                if (!child.Id.Contains("VID_") && !child.Id.Contains("PID_"))
                {
                    var parent = (string?)child.Properties["System.Devices.Parent"] ?? string.Empty;
                    return string.IsNullOrEmpty(parent) ? child.Id : parent;
                }

                return child.Id;
            }
            catch (Exception ex)
            {
                // Any failure, including the query throwing, gives an empty id, and the device is
                // still added.
                Logger.Error($"GetDeviceIdByContainerId: failed to get device id by container id: {ex.Message}");
                return string.Empty;
            }
        }

        /// <summary>
        /// 根据duid，及机型确定此音频设备是不是硬件固有的设备
        /// </summary>
        private bool IsBuiltInAudioDevice(string deviceId)
        {
            // The vid and pid parsed from the device id are compared with one fixed pair for each
            // of two model flags on SystemInformation.Current. On any other model the result is
            // false, whatever the device.
            var systemInfo = SystemInformation.Current;
            var (vid, pid) = DevUtility.ResolveVidAndPid(deviceId);
            if (systemInfo.IsElnebexIfp7)
            {
                return vid == 0x1ff7 && pid == 0x0470;
            }

            if (systemInfo.IsElnebexBar75)
            {
                return vid == 0x1ff7 && pid == 0x0476;
            }

            return false;
        }
    }
}
