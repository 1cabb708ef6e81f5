/*
 * Keeps a process-wide list of active Windows audio endpoints, built with the Core Audio device
 * enumerator and kept current through its notification callbacks. The static Instance field runs
 * the private constructor once. The constructor creates the enumerator, registers this object as
 * the callback sink and fills a concurrent dictionary keyed by endpoint ID. The first call to
 * GetAudioDeviceListAsync enumerates again and fills each entry's DeviceId from a
 * Windows.Devices.Enumeration query by container ID. Later state-change callbacks run on the
 * thread pool. They add or remove entries and raise AudioDevicesChanged, and default-device
 * callbacks update IsDefaultAudioDevice in place.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using UC.Common.Logging;
using IPropertyStore = Windows.Win32.UI.Shell.PropertiesSystem.IPropertyStore;
using Windows.Devices.Enumeration;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.Media.Audio;
using Windows.Win32.System.Com;
using Windows.Win32.System.Com.StructuredStorage;
using UC.Common.Media;
using DeviceFilters = UC.Common.Media.DeviceFilters;

namespace UC.Audio
{
    public class AudioApi : IMMNotificationClient.Interface
    {
        public static event EventHandler<AudioDeviceChangeEventArgs> AudioDevicesChanged;

        /// <summary>
        /// Errors from any step are logged and swallowed, so the type still loads. m_enumerator
        /// stays zero if enumerator creation or callback registration failed, and later enumeration
        /// then throws from CheckEnumerator.
        /// </summary>
        private AudioApi()
        {
            try
            {
                // This wraps the object in a COM callable wrapper whose IMMNotificationClient
                // pointer is what the native enumerator calls back through.
                m_notificationClient = Marshal.GetComInterfaceForObject<AudioApi, IMMNotificationClient.Interface>(this);

                InitializeEnumerator();
                InitializeAudioDevices();
            }
            catch (Exception err)
            {
                Logger.Error($"AudioApi init failed: {err}");
            }
        }

        public static async Task<IEnumerable<AudioDeviceInfo>> GetAudioDeviceListAsync()
        {
            // The flag is set once the call returns, whatever happened inside, so later calls
            // return the cached dictionary without querying again.
            if (!m_isInitialized)
            {
                await InitializeAudioDevicesAsync();
                m_isInitialized = true;
            }
            return m_audioDevices.Values;
        }

        public static async Task<IEnumerable<AudioDeviceInfo>> GetSupportedAudioListAsync(UDataFlow dataFlow)
        {
            if (dataFlow == UDataFlow.EDataFlow_enum_count)
                throw new ArgumentException($"Invalid dataFlow value: {dataFlow}");

            var audioDevices = await GetAudioDeviceListAsync();
            // eAll skips the direction filter; EDataFlow_enum_count is only a count of the
            // enumeration and was rejected above.
            var filteredDevices = dataFlow == UDataFlow.eAll ? audioDevices : audioDevices.Where(a => a.DataFlow == dataFlow);
            return filteredDevices.Where(a => !DeviceFilters.AudioBlacklistFilter.Contains(new MediaDeviceInfo(a.DeviceId, a.Name)));
        }

        public static AudioDeviceInfo GetAudioDeviceInfo(string deviceId)
        {
            if (m_audioDevices.TryGetValue(deviceId, out var device))
                return device;
            throw new KeyNotFoundException($"Device {deviceId} not found");
        }

        public static void SetDefaultAudioDevice(string endpointId, URole role)
        {
            // Called only for its KeyNotFoundException, so an endpoint missing from the dictionary
            // is refused before the system default is changed.
            _ = GetAudioDeviceInfo(endpointId);
            PolicyConfig.SetDefaultEndpoint(endpointId, role);
        }

        private unsafe void InitializeEnumerator()
        {
            IMMDeviceEnumerator* enumerator = null;
            HRESULT hresult = PInvoke.CoCreateInstance<IMMDeviceEnumerator>(typeof(MMDeviceEnumerator).GUID, null, CLSCTX.CLSCTX_INPROC_SERVER, out enumerator);
            if (hresult.Failed)
                throw new Exception($"Failed to create MMDeviceEnumerator: {hresult}");

            // The enumerator is stored in m_enumerator only after registration succeeds, so a zero
            // m_enumerator means no usable enumerator and no callbacks.
            hresult = enumerator->RegisterEndpointNotificationCallback(
                (IMMNotificationClient*)m_notificationClient);
            if (hresult.Failed)
                throw new Exception($"Failed to register endpoint notification callback: {hresult}");

            m_enumerator = (nint)enumerator;
        }

        private static async Task InitializeAudioDevicesAsync()
        {
            try
            {
                // The constructor already filled the dictionary, and TryAdd ignores duplicates, so
                // this pass only adds endpoints that appeared since then.
                InitializeAudioDevices();

                foreach (var device in m_audioDevices.Values)
                {
                    // The lookups run one after another and change each existing entry in place;
                    // an entry whose lookup fails keeps its empty DeviceId.
                    var newDeviceId = await GetDeviceIdByContainerId(device.EndpointId, device.ContainerId);
                    if (string.IsNullOrEmpty(newDeviceId))
                    {
                        Logger.Error($"InitializeAudioDevicesAsync: failed to get device id by container id: {device.EndpointId}, {device.ContainerId}");
                        continue;
                    }
                    device.DeviceId = newDeviceId;
                }
            }
            catch (Exception err)
            {
                Logger.Error($"InitializeAudioDevicesAsync failed: {err}");
            }
        }

        private static unsafe void InitializeAudioDevices()
        {
            // This runs outside the try, so a missing enumerator throws to the caller instead of
            // being logged here.
            CheckEnumerator();
            IMMDeviceCollection* endpoints = null;
            IMMDevice* device = null;
            try
            {
                if (m_enumerator == IntPtr.Zero)
                {
                    Logger.Error("InitializeAudioDevices: enumerator is null");
                    return;
                }

                var enumerator = (IMMDeviceEnumerator*)m_enumerator;
                // Only endpoints that are currently active, of both render and capture, are
                // listed.
                HRESULT hresult = enumerator->EnumAudioEndpoints(EDataFlow.eAll, DEVICE_STATE.DEVICE_STATE_ACTIVE, &endpoints);
                if (hresult.Failed)
                {
                    Logger.Error($"Failed to enumerate audio endpoints: {hresult}");
                    return;
                }

                uint count = 0;
                hresult = endpoints->GetCount(&count);
                if (hresult.Failed)
                {
                    Logger.Error($"Failed to get audio endpoint count: {hresult}");
                    return;
                }
                
                for (uint i = 0; i < count; ++i)
                {
                    hresult = endpoints->Item(i, &device);
                    if (hresult.Failed)
                    {
                        Logger.Error($"Failed to get audio endpoint: {hresult}");
                        continue;
                    }
                    // The result is ignored here; an endpoint already in the dictionary is simply
                    // kept.
                    BuildAudioDevice(device);

                    if (device != null)
                    {
                        device->Release();
                        // Reset after each release so the finally block does not release the same
                        // device twice when a later step throws.
                        device = null;
                    }
                }
            }
            catch (Exception err)
            {
                Logger.Error($"InitializeAudioDevices failed: {err}");
            }
            finally
            {
                if (device != null)
                {
                    device->Release();
                    device = null;
                }

                if (endpoints != null)
                {
                    endpoints->Release();
                    endpoints = null;
                }
            }
        }

        /// <summary>
        /// Returns the endpoint ID only when this call added a new dictionary entry; it returns an
        /// empty string when the lookup fails or the endpoint is already listed.
        /// OnDeviceStateChanged depends on that to skip endpoints it already knows.
        /// </summary>
        private static unsafe string BuildAudioDevice(string deviceId)
        {
            IMMDevice* device = null;
            try
            {
                CheckEnumerator();
                var enumerator = (IMMDeviceEnumerator*)m_enumerator;

                HRESULT hresult = enumerator->GetDevice(deviceId, &device);
                if (hresult.Failed)
                {
                    Logger.Error($"Failed to get audio endpoint: {hresult}, device id: {deviceId}");
                    return string.Empty;
                }

                return BuildAudioDevice(device);
            }
            catch (Exception err)
            {
                Logger.Error($"BuildAudioDevice failed: {err}");
                return string.Empty;
            }
            finally
            {
                if (device != null)
                {
                    device->Release();
                    device = null;
                }
            }
        }

        /// <summary>
        /// Reads the ID, friendly name, container ID, data flow and default state of one endpoint
        /// and adds it to the dictionary. It returns the ID only when the add succeeds, and an
        /// empty string on any failure. The caller keeps ownership of pDevice.
        /// </summary>
        private static unsafe string BuildAudioDevice(IMMDevice* pDevice)
        {
            string audioId = string.Empty;
            IPropertyStore* propertyStore = null;
            try
            {
                if (pDevice == null)
                {
                    Logger.Error($"BuildAudioDevice: device is null");
                    return audioId;
                }

                HRESULT hresult = pDevice->GetId(out PWSTR deviceId);
                if (hresult.Failed)
                {
                    Logger.Error($"Failed to get audio endpoint id: {hresult}");
                    return audioId;
                }

                string endpointId = deviceId.ToString();
                hresult = pDevice->OpenPropertyStore(STGM.STGM_DIRECT, &propertyStore);
                if (hresult.Failed)
                {
                    Logger.Error($"Failed to open property store: {hresult}");
                    return audioId;
                }

                string name = GetPropertyValue<string>(propertyStore, PInvoke.PKEY_Device_FriendlyName);
                string containerId = GetPropertyValue<Guid>(propertyStore, PInvoke.PKEY_Device_ContainerId).ToString();
                // Guid.ToString gives the hyphenated form without braces; wrapping it in braces
                // gives the form that GetDeviceIdByContainerId puts into its query unchanged.
                containerId = "{" + containerId + "}";

                hresult = GetUDataFlow(pDevice, out UDataFlow dataFlow);
                if (hresult.Failed)
                {
                    Logger.Error($"Failed to get audio endpoint data flow: {hresult}");
                    return audioId;
                }

                // An empty result, as when this direction has no multimedia default, just makes
                // the comparison below false.
                string defaultDeviceId = GetDefaultAudioDeviceId((EDataFlow)dataFlow);

                // DeviceId starts empty and is filled in later by the container-ID query;
                // IsBuiltInAudioDevice is always false here.
                var device = new AudioDeviceInfo(endpointId, string.Empty, containerId, name, dataFlow, false, endpointId == defaultDeviceId);
                if (m_audioDevices.TryAdd(endpointId, device))
                {
                    audioId = device.EndpointId;
                }
                return audioId;
            }
            catch (Exception err)
            {
                Logger.Error($"BuildAudioDevice failed: {err}");
                return audioId;
            }
            finally
            {
                if (propertyStore != null)
                {
                    propertyStore->Release();
                    propertyStore = null;
                }
            }
        }

        private static unsafe HRESULT GetUDataFlow(IMMDevice* pDevice, out UDataFlow uDataFlow)
        {
            IMMEndpoint* endpoint = null;
            try
            {
                // Preset so the out value is assigned on the early failure returns.
                uDataFlow = UDataFlow.eAll;
                HRESULT hresult = pDevice->QueryInterface(typeof(IMMEndpoint).GUID, out var unkDevice);
                if (hresult.Failed)
                {
                    Logger.Error($"Failed to get IMMEndpoint: {hresult}");
                    return hresult;
                }

                endpoint = (IMMEndpoint*)unkDevice;
                hresult = endpoint->GetDataFlow(out EDataFlow dataFlow);
                if (hresult.Failed)
                {
                    Logger.Error($"Failed to get data flow: {hresult}");
                    return hresult;
                }

                // This is a plain numeric cast, so UDataFlow members must have the same values as
                // EDataFlow for the filters and comparisons elsewhere to match.
                uDataFlow = (UDataFlow)dataFlow;
                
                return S_OK;
            }
            finally
            {
                if (endpoint != null)
                {
                    endpoint->Release();
                    endpoint = null;
                }
            }
        }

        /// <summary>
        /// Converts one PROPVARIANT to a managed T. Supported variant types are read directly; if
        /// the result is already a T it is returned, otherwise Convert.ChangeType tries to convert
        /// it (a VT_UI4 of 5 read as int gives 5). Unsupported types and read failures give
        /// default(T), and conversion exceptions reach the caller's catch.
        /// </summary>
        private static unsafe T GetPropertyValue<T>(IPropertyStore* pProperties, PROPERTYKEY key)
        {
            HRESULT hresult = pProperties->GetValue(in key, out PROPVARIANT v);
            if (hresult.Failed)
            {
                Logger.Error($"Failed to get property value: {hresult}");
                return default(T);
            }

            try
            {
                object value = null;
                switch ((VarEnum)(v.Anonymous.Anonymous.vt))
                {
                    case VarEnum.VT_LPWSTR:
                        value = v.Anonymous.Anonymous.Anonymous.pwszVal.ToString();
                        break;
                    case VarEnum.VT_BSTR:
                        value = v.Anonymous.Anonymous.Anonymous.bstrVal.ToString();
                        break;
                    case VarEnum.VT_BOOL:
                        value = (short)v.Anonymous.Anonymous.Anonymous.boolVal != 0;
                        break;
                    case VarEnum.VT_I4:
                        value = v.Anonymous.Anonymous.Anonymous.lVal;
                        break;
                    case VarEnum.VT_UI4:
                        value = v.Anonymous.Anonymous.Anonymous.ulVal;
                        break;
                    case VarEnum.VT_CLSID:
                        // puuid points to a GUID owned by the variant, so it is copied into a
                        // managed Guid before the variant is cleared.
                        value = Marshal.PtrToStructure<Guid>((nint)v.Anonymous.Anonymous.Anonymous.puuid);
                        break;
                    default:
                        value = null;
                        break;
                }

                if (value is T typedValue)
                    return typedValue;
                else if (value != null)
                    return (T)Convert.ChangeType(value, typeof(T));
                else
                    return default(T);
            }
            finally
            {
                // The variant's strings and GUID memory are freed here; every value above was
                // already copied into managed memory.
                PInvoke.PropVariantClear(ref v);
            }
        }

        private static async Task<string> GetDeviceIdByContainerId(string endpointId, string containerId)
        {
            try
            {
                // Returns the first matching device's ID when it contains VID_ or PID_. Otherwise
                // it returns that device's System.Devices.Parent, or the device's own ID when the
                // parent is empty. Any failure or lack of matches gives an empty string.
                if (string.IsNullOrEmpty(containerId))
                {
                    Logger.Error($"GetDeviceIdByContainerId: container id is null");
                    return string.Empty;
                }

                var properties = new[] { "System.Devices.DeviceInstanceId", "System.Devices.ContainerId", "System.Devices.ClassGuid", "System.Devices.Parent" };

                // The query asks for present devices with the exact container ID and with an
                // instance ID matched by ~= against the endpoint ID, and requests the parent
                // property for the fallback below.
                var endpointAll = await Windows.Devices.Enumeration.DeviceInformation.FindAllAsync(
                        $"System.Devices.Present:=System.StructuredQueryType.Boolean#True" +
                        $" AND System.Devices.ContainerId:=\"{containerId}\"" +
                        $" AND System.Devices.DeviceInstanceId:~=\"{endpointId}\"",
                        properties, DeviceInformationKind.Device);

                if (endpointAll == null || endpointAll.Count == 0)
                {
                    Logger.Error("GetDeviceIdByContainerId: all children is null");
                    return string.Empty;
                }

                // Only the first match is used, so the order FindAllAsync returns decides the
                // result when several devices match.
                var endpoint = endpointAll[0];

                if (endpoint.Id.Contains("VID_") || endpoint.Id.Contains("PID_"))
                    return endpoint.Id;

                var parentId = endpoint.Properties["System.Devices.Parent"] as string ?? string.Empty;
                return string.IsNullOrEmpty(parentId) ? endpoint.Id : parentId;
            }
            catch (Exception err)
            {
                Logger.Error($"GetDeviceIdByContainerId: failed to get device id by container id: {err.Message}");
                return string.Empty;
            }
        }

        /// <summary>
        /// Uses the multimedia role, the same role OnDefaultDeviceChanged reacts to, so the default
        /// flag is set and updated the same way in both places. This method does not check
        /// m_enumerator itself; both of its callers reach it only after CheckEnumerator has passed.
        /// </summary>
        private static unsafe string GetDefaultAudioDeviceId(EDataFlow dataFlow)
        {
            var enumerator = (IMMDeviceEnumerator*)m_enumerator;

            IMMDevice* pDevice = null;
            try
            {
                HRESULT hresult = enumerator->GetDefaultAudioEndpoint(dataFlow, ERole.eMultimedia, &pDevice);
                if (hresult.Failed)
                {
                    Logger.Error($"Failed to get default audio endpoint: {hresult}");
                    return string.Empty;
                }

                hresult = pDevice->GetId(out PWSTR deviceId);
                if (hresult.Failed)
                {
                    Logger.Error($"Failed to get default audio endpoint id: {hresult}");
                    return string.Empty;
                }

                return deviceId.ToString();
            }
            catch (Exception err)
            {
                Logger.Error($"GetDefaultAudioDeviceId failed: {err}");
                return string.Empty;
            }
            finally
            {
                if (pDevice != null)
                {
                    pDevice->Release();
                    pDevice = null;
                }
            }
        }

        private static void CheckEnumerator()
        {
            if (m_enumerator == IntPtr.Zero)
                throw new Exception("Enumerator is null");
        }

        HRESULT IMMNotificationClient.Interface.OnDeviceStateChanged(PCWSTR pwstrDeviceId, DEVICE_STATE dwNewState)
        {
            // The native string is copied before the callback returns because the queued task runs
            // later; the callback itself returns S_OK at once without waiting for the work.
            var deviceId = pwstrDeviceId.ToString();
            Task.Run(async () =>
            {
                Logger.Info($"Audio endpoint `{deviceId}` state changed: {dwNewState}");

                if (dwNewState == DEVICE_STATE.DEVICE_STATE_ACTIVE)
                {
                    // An endpoint that becomes active again while still listed gives an empty ID,
                    // so no replacement and no event follow.
                    var endpointId = BuildAudioDevice(deviceId);
                    Logger.Info($"Audio endpoint `{deviceId}` built device id: {endpointId}");
                    if (!string.IsNullOrEmpty(endpointId))
                    {
                        m_audioDevices.TryGetValue(endpointId, out var device);
                        if (device != null)
                        {
                            var newDeviceId = await GetDeviceIdByContainerId(endpointId, device.ContainerId);
                            var newDevice = new AudioDeviceInfo(
                                device.EndpointId,
                                newDeviceId,
                                device.ContainerId,
                                device.Name,
                                device.DataFlow,
                                device.IsBuiltInAudioDevice,
                                device.IsDefaultAudioDevice);

                            // A new object replaces the entry, and TryUpdate succeeds only if the
                            // entry is still that same object, so a concurrent change is not
                            // overwritten. The event is raised even when the update is skipped.
                            m_audioDevices.TryUpdate(endpointId, newDevice, device);
                            AudioDevicesChanged?.Invoke(Instance, new AudioDeviceChangeEventArgs(newDevice, true));
                        }
                    }
                }
                else
                {
                    // Every state other than active, such as disabled, unplugged or not present,
                    // removes the endpoint and reports it with a false flag.
                    if (m_audioDevices.TryRemove(deviceId, out var device))
                    {
                        AudioDevicesChanged?.Invoke(Instance, new AudioDeviceChangeEventArgs(device, false));
                    }
                }
            });

            return S_OK;
        }

        HRESULT IMMNotificationClient.Interface.OnDeviceAdded(PCWSTR pwstrDeviceId)
        {
            var deviceId = pwstrDeviceId.ToString();
            // Arrival and removal are only logged; the dictionary changes only when the matching
            // state-change callback arrives.
            Task.Run(() =>
            {
                Logger.Info($"Audio endpoint `{deviceId}` arrival");
            });
            return S_OK;
        }

        HRESULT IMMNotificationClient.Interface.OnDeviceRemoved(PCWSTR pwstrDeviceId)
        {
            var deviceId = pwstrDeviceId.ToString();
            Task.Run(() =>
            {
                Logger.Info($"Audio endpoint `{deviceId}` removal");
            });
            return S_OK;
        }

        HRESULT IMMNotificationClient.Interface.OnDefaultDeviceChanged(EDataFlow flow, ERole role, PCWSTR pwstrDefaultDeviceId)
        {
            var currentDefaultDeviceId = pwstrDefaultDeviceId.ToString();
            Task.Run(() =>
            {
                Logger.Info($"Default audio endpoint changed, flow: {flow}, role: {role}, id: {currentDefaultDeviceId}");
                if (role == ERole.eMultimedia)
                {
                    // Directions are compared as integers because the dictionary holds UDataFlow
                    // while the callback gives EDataFlow. For example, if render endpoints A and B
                    // are listed and B becomes the default, A becomes false and B true. No event
                    // is raised for this.
                    var devices = m_audioDevices.Values.Where(d => (int)d.DataFlow == (int)flow).ToList();
                    foreach (var device in devices)
                    {
                        if (string.Compare(device.EndpointId, currentDefaultDeviceId, StringComparison.OrdinalIgnoreCase) == 0)
                            device.IsDefaultAudioDevice = true;
                        else
                            device.IsDefaultAudioDevice = false;
                    }
                }
            });

            return S_OK;
        }

        /// <summary>
        /// Property changes are ignored, so a renamed endpoint keeps the name read when it was
        /// added.
        /// </summary>
        HRESULT IMMNotificationClient.Interface.OnPropertyValueChanged(PCWSTR pwstrDeviceId, PROPERTYKEY key)
        {
            return S_OK;
        }

        /// <summary>
        /// Keyed by endpoint ID and shared by the enumeration code and the callback tasks, which
        /// run on pool threads.
        /// </summary>
        private static readonly ConcurrentDictionary<string, AudioDeviceInfo> m_audioDevices = new ConcurrentDictionary<string, AudioDeviceInfo>();
        /// <summary>
        /// Raw IMMDeviceEnumerator pointer, nonzero only after creation and callback registration
        /// both succeeded.
        /// </summary>
        private static nint m_enumerator = IntPtr.Zero;
        private static readonly HRESULT S_OK = new HRESULT(0);
        private static nint m_notificationClient = IntPtr.Zero;
        private static bool m_isInitialized = false;

        /// <summary>
        /// Declared after all other static fields because static initializers run in textual order,
        /// so the dictionary and the other fields are set before this constructor uses them.
        /// </summary>
        private static readonly AudioApi Instance = new AudioApi();
    }
}
