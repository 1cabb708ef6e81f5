/*
 * Tracks the board's current BYOD camera, microphone and default speaker ids and pushes them to
 * ByodApi. Call Init first, because every camera and microphone lookup passes _deviceId to
 * DeviceManager.GetDeviceService. InitializeDeviceIdsAsync fills the three cached ids through the
 * Get... methods and then sends them. The monitoring methods attach handlers to the static
 * CameraApi and AudioApi change events. After a delay, each handler refreshes the matching id,
 * sends it again and raises this class's own changed event. The lookup methods log failures and
 * return null or an empty list instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Byod;
using Byod.Services;
using Microsoft.Win32;
using UC.Audio;
using UC.Byod;
using UC.Camera;
using UC.Common;
using UC.Common.Logging;
using UC.Core;
using UC.Core.Sytazo;

namespace Byod.Services
{
    public class ByodService
    {
        /// <summary>
        /// With the default Lazy mode the constructor runs once, on the first read of Instance,
        /// even if several threads read it at the same time.
        /// </summary>
        private static readonly Lazy<ByodService> _instance = new Lazy<ByodService>(() => new ByodService());
        public static ByodService Instance => _instance.Value;

        /// <summary>
        /// Raised only from the change handlers, after the refreshed id has been sent to ByodApi.
        /// The arguments carry the device and IsActived flag of the source event.
        /// </summary>
        public event EventHandler<CameraDeviceChangedEventArgs> CameraDeviceChanged;
        public event EventHandler<MicrophoneDeviceChangedEventArgs> MicrophoneDeviceChanged;
        public event EventHandler<SpeakerDeviceChangedEventArgs> SpeakerDeviceChanged;

        /// <summary>
        /// Board id stored by Init. It stays null until Init runs, and the lookups pass it on
        /// unchanged.
        /// </summary>
        private string _deviceId;
        /// <summary>
        /// These three ids are written only after a lookup succeeds, so a failed lookup keeps the
        /// previous value. On a first failure the value is null.
        /// </summary>
        private string _cameraDeviceId;
        private string _microphoneDeviceId;
        private string _speakerDeviceId;

        // Monitoring status flags (thread-safe via Interlocked)
        private static int _cameraMonitorFlag = 0;
        /// <summary>
        /// Only the call that changes a flag from 0 to 1 subscribes its handler, and only the call
        /// that changes it from 1 to 0 unsubscribes it. Repeated Enable or Disable calls therefore
        /// never attach a handler twice or remove one that is not attached.
        /// </summary>
        private static int _microphoneMonitorFlag = 0;

        private ByodService()
        {
            Logger.Info("ByodService initialized");
        }

        /// <summary>
        /// Initialize ByodService with device ID
        /// </summary>
        /// <param name="deviceId">Board device ID</param>
        public void Init(string deviceId)
        {
            // Only stores the id. Calling Init again redirects later lookups but leaves the cached
            // device ids as they are.
            _deviceId = deviceId;
            Logger.Info($"ByodService.Init called with deviceId: {deviceId ?? "null"}");
        }

        /// <summary>
        /// Initialize device IDs by calling all getter methods at service startup
        /// </summary>
        public async Task InitializeDeviceIdsAsync()
        {
            // The three fetches log their own errors and do not throw, so this catch mainly covers
            // the ByodApi calls. If one setter throws, the setters after it are skipped.
            try
            {
                Logger.Info("Initializing device IDs");

                // Initialize device IDs
                await GetByodCurrentCameraAsync();
                await GetByodCurrentMicrophoneAsync();
                await GetAudioDeviceListAsync();

                // The ids come from the cached fields, not from the fetch results, so a failed
                // fetch falls back to whatever id was cached before.
                var cameraDeviceId = GetCameraDeviceId();
                var microphoneDeviceId = GetMicrophoneDeviceId();
                var speakerDeviceId = GetSpeakerDeviceId();

                Logger.Info($"Initializing device IDs - Camera: {cameraDeviceId}, Microphone: {microphoneDeviceId}, Speaker: {speakerDeviceId}");

                // Null ids are sent to ByodApi as empty strings, never as null. The camera goes
                // last: the panel rejects an id without VID/PID, which must not keep the
                // microphone and speaker unset.
                ByodApi.SetMicrophoneDevice(microphoneDeviceId ?? string.Empty);
                ByodApi.SetSpeakerDevice(speakerDeviceId ?? string.Empty);
                await ByodApi.SetCameraDevice(cameraDeviceId ?? string.Empty);

                Logger.Info("Device IDs initialized and set to ByodApi");
            }
            catch (Exception ex)
            {
                Logger.Error($"Error initializing device IDs: {ex.Message}");
            }
        }

        public string GetSpeakerDeviceId()
        {
            return _speakerDeviceId;
        }

        public string GetCameraDeviceId()
        {
            return _cameraDeviceId;
        }

        public string GetMicrophoneDeviceId()
        {
            return _microphoneDeviceId;
        }

        public string GetDeviceId()
        {
            return _deviceId;
        }

        // ========== New Camera API Methods ==========

        /// <summary>
        /// Get BYOD current camera info
        /// </summary>
        public async Task<CameraDeviceInfo> GetByodCurrentCameraAsync()
        {
            try
            {
                Logger.Info($"Getting BYOD current camera deviceId: {_deviceId}");

                // If the service does not implement IScreenShareSettings, the as-cast gives null.
                // The call below then throws, and the catch returns null.
                var api = DeviceManager.GetDeviceService(_deviceId) as IScreenShareSettings;
                var result = api.GetByodCurrentCamera(_deviceId);
                // A null result throws when DeviceId is read, before the assignment, which leaves
                // the cached camera id unchanged.
                this._cameraDeviceId = result.DeviceId;
                Logger.Info($"BYOD current camera retrieved successfully: {result.DeviceId}");
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to get BYOD current camera: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Get BYOD supported camera list
        /// </summary>
        public async Task<IEnumerable<CameraDeviceInfo>> GetByodSupportedCameraListAsync()
        {
            try
            {
                Logger.Info($"Getting BYOD supported camera list deviceId: {_deviceId}");

                var api = DeviceManager.GetDeviceService(_deviceId) as IScreenShareSettings;
                // ToArray enumerates inside the try, so errors raised during enumeration are
                // caught here as well.
                var result = api.GetByodSupportedCameraList(_deviceId).ToArray();
                Logger.Info($"BYOD supported camera list retrieved successfully, count: {result.Length}");
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to get BYOD supported camera list: {ex.Message}");
                return null;
            }
        }

        // ========== New Microphone API Methods ==========

        /// <summary>
        /// Get BYOD current microphone info
        /// </summary>
        public async Task<AudioDeviceInfo> GetByodCurrentMicrophoneAsync()
        {
            try
            {
                Logger.Info($"Getting BYOD current microphone deviceId: {_deviceId}");

                var api = DeviceManager.GetDeviceService(_deviceId) as IScreenShareSettings;
                var result = await api.GetByodCurrentMicrophoneAsync(_deviceId);
                // The microphone is cached by its EndpointId, and that same value is later sent to
                // ByodApi.SetMicrophoneDevice.
                this._microphoneDeviceId = result.EndpointId;
                Logger.Info($"BYOD current microphone retrieved successfully: {result.EndpointId}");
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to get BYOD current microphone: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Get BYOD supported microphone list
        /// </summary>
        public async Task<IEnumerable<AudioDeviceInfo>> GetByodSupportedMicrophoneListAsync()
        {
            try
            {
                Logger.Info($"Getting BYOD supported microphone list deviceId: {_deviceId}");

                var api = DeviceManager.GetDeviceService(_deviceId) as IScreenShareSettings;
                // The list is materialised inside the try, so an enumeration failure also ends in
                // the null return.
                return (await api.GetByodSupportedMicrophoneListAsync(_deviceId)).ToArray();
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to get BYOD supported microphone list: {ex.Message}");
                return null;
            }
        }

        public async Task<IEnumerable<AudioDeviceInfo>> GetAudioDeviceListAsync()
        {
            try
            {
                // The list holds both capture and render devices. The speaker id becomes the
                // EndpointId of the first render device marked as default. If there is no such
                // device, _speakerDeviceId keeps its earlier value.
                var result = await AudioApi.GetAudioDeviceListAsync();

                var speaker = result.FirstOrDefault(m =>
                    m.IsDefaultAudioDevice && m.DataFlow == UDataFlow.eRender);

                if (speaker != null)
                {
                    _speakerDeviceId = speaker.EndpointId;
                }

                return result;
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to get audio device list: {ex.Message}");
                // This method returns an empty sequence on failure, unlike the other lookups,
                // which return null.
                return Enumerable.Empty<AudioDeviceInfo>();
            }
        }

        // ========== Device Monitoring ==========

        /// <summary>
        /// Enable camera device monitoring
        /// </summary>
        public void EnableCameraMonitoring()
        {
            // Exchange sets the flag before the subscription, so a concurrent second call reads 1
            // and only logs.
            try
            {
                // Check if already enabled using Interlocked
                if (Interlocked.Exchange(ref _cameraMonitorFlag, 1) == 0)
                {
                    Logger.Info("Enabling camera device monitoring");
                    // Subscribe to static event
                    CameraApi.CameraDevicesChanged += CameraApi_CameraDevicesChanged;
                    Logger.Info("Camera device monitoring enabled");
                }
                else
                {
                    Logger.Debug("Camera device monitoring already enabled");
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error enabling camera device monitoring: {ex.Message}");
            }
        }

        /// <summary>
        /// Disable camera device monitoring
        /// </summary>
        public void DisableCameraMonitoring()
        {
            // If monitoring was never enabled, the exchange returns 0 and nothing is unsubscribed.
            try
            {
                // Check if monitoring is enabled and set to disabled using Interlocked
                if (Interlocked.Exchange(ref _cameraMonitorFlag, 0) == 1)
                {
                    // Unsubscribe from static event
                    CameraApi.CameraDevicesChanged -= CameraApi_CameraDevicesChanged;
                    Logger.Info("Camera device monitoring disabled");
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error disabling camera device monitoring: {ex.Message}");
            }
        }

        /// <summary>
        /// Enable microphone device monitoring
        /// </summary>
        public void EnableMicrophoneMonitoring()
        {
            // The same one-time guard as the camera monitor, using the separate microphone flag;
            // that flag also controls speaker handling.
            try
            {
                // Check if already enabled using Interlocked
                if (Interlocked.Exchange(ref _microphoneMonitorFlag, 1) == 0)
                {
                    // Subscribe to static event
                    AudioApi.AudioDevicesChanged += AudioApi_AudioDevicesChanged;
                    Logger.Info("Microphone device monitoring enabled");
                }
                else
                {
                    Logger.Debug("Microphone device monitoring already enabled");
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error enabling microphone device monitoring: {ex.Message}");
            }
        }

        /// <summary>
        /// Disable microphone device monitoring
        /// </summary>
        public void DisableMicrophoneMonitoring()
        {
            try
            {
                // Check if monitoring is enabled and set to disabled using Interlocked
                if (Interlocked.Exchange(ref _microphoneMonitorFlag, 0) == 1)
                {
                    // Unsubscribe from static event
                    AudioApi.AudioDevicesChanged -= AudioApi_AudioDevicesChanged;
                    Logger.Info("Microphone device monitoring disabled");
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error disabling microphone device monitoring: {ex.Message}");
            }
        }

        // ========== Event Handlers ==========

        /// <summary>
        /// Handle camera device change events
        /// </summary>
        private async void CameraApi_CameraDevicesChanged(object sender, CameraDeviceChangeEventArgs e)
        {
            try
            {
                // Each change event starts its own 3.5 s wait, so three events in quick succession
                // lead to three refreshes and three calls to SetCameraDevice. The id is refreshed
                // and sent before CameraDeviceChanged is raised, so subscribers that call
                // GetCameraDeviceId see the new value.
                await Task.Delay(3500);
                await GetByodCurrentCameraAsync();
                await ByodApi.SetCameraDevice(GetCameraDeviceId() ?? "");
                CameraDeviceChanged?.Invoke(this, new CameraDeviceChangedEventArgs(e.CameraDevice, e.IsActived));
            }
            catch (Exception ex)
            {
                Logger.Error($"Error processing camera device change: {ex.Message}");
            }
        }

        /// <summary>
        /// Handle microphone device change events
        /// </summary>
        private async void AudioApi_AudioDevicesChanged(object sender, AudioDeviceChangeEventArgs e)
        {
            try
            {
                await Task.Delay(3500);
                // A single audio event goes to the capture branch or the render branch, depending
                // on its DataFlow. Events with any other DataFlow value are ignored.
                if (e.AudioDevice.DataFlow == UDataFlow.eCapture)
                {
                    // This branch sends the returned device, not the cached field. If the lookup
                    // fails, an empty string is sent even though _microphoneDeviceId still holds
                    // the old id.
                    var device = await GetByodCurrentMicrophoneAsync(); // 刷新BYOD当前麦克风设备信息
                    Logger.Info($"Microphone device changed: {e.AudioDevice.Name}, IsActived: {e.IsActived}, microphoneDeviceId: {device?.EndpointId ?? ""}");

                    ByodApi.SetMicrophoneDevice(device?.EndpointId ?? "");

                    // 触发麦克风设备变化事件
                    MicrophoneDeviceChanged?.Invoke(this, new MicrophoneDeviceChangedEventArgs(e.AudioDevice, e.IsActived));
                }

                if (e.AudioDevice.DataFlow == UDataFlow.eRender)
                {
                    // The speaker id comes from the cached field. If the list fetch fails, the
                    // previously cached speaker id is sent again.
                    await GetAudioDeviceListAsync(); // 刷新当前所有输出设备
                    var speakerDeviceId = GetSpeakerDeviceId();

                    ByodApi.SetSpeakerDevice(speakerDeviceId ?? "");

                    // 触发扬声器设备变化事件
                    SpeakerDeviceChanged?.Invoke(this, new SpeakerDeviceChangedEventArgs(e.AudioDevice, e.IsActived));
                    Logger.Info($"Speaker device changed: {e.AudioDevice.Name}, IsActived: {e.IsActived}, speakerDeviceId: {speakerDeviceId}");
                }
            }
            catch (Exception ex)
            {
                // This handler is async void, so the catch is what keeps a failed refresh from
                // escaping the event callback.
                Logger.Error($"Error processing microphone device change: {ex.Message}");
            }
        }

    }
}
