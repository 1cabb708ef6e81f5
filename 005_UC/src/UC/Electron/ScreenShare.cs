/*
 * Exposes a device's screen-share settings to callers that pass loosely typed input. Each public
 * method reads fields such as deviceId from a dynamic argument and resolves that device's service
 * through DeviceManager.GetDeviceService. It requires that service to implement
 * IScreenShareSettings, makes one call on it, and turns the result into an anonymous object, a
 * boxed bool or a string. Every call logs entry, success or error under a shared trace token and
 * rethrows failures. The class keeps no state between calls, so methods may be called in any
 * order.
 */
using UC.Core.Sytazo;
using System;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Logging;
using System.Collections.Generic;
using System.Linq;
using UC.Audio;
using UC.Camera;
using UC.Core;


namespace UC.Electron
{
    /// <summary>
    /// Has no fields, so each call works only on its input and on what DeviceManager returns. Every
    /// public method takes one dynamic argument and returns Task&lt;object&gt;, whatever the real
    /// result type is.
    /// </summary>
    public class ScreenShare
    {
        #region Convert

        /// <summary>
        /// Builds the anonymous object returned by GetSupportFunctionsAsync; its property names are
        /// the keys the caller receives. The key connectionVerification carries DongleAccelerate
        /// and connectVerification carries ConnectionVerification, so renaming or reordering these
        /// mappings changes which flag the caller sees under each name.
        /// </summary>
        private static object ConvertScreenShareFunctions(ScreenShareFunctions functions)
        {
            return new
            {
                airplay = functions.Airplay,
                miracast = functions.Miracast,
                connectionVerification = functions.DongleAccelerate,
                connectVerification = functions.ConnectionVerification,
                remoteInput = functions.RemoteInput,
                hideUdisk = functions.HideUdisk

            };
        }

        /// <summary>
        /// Same projection for current states as for supported functions, with an Enabled suffix on
        /// each key. It uses the same pairing: connectionVerificationEnabled holds DongleAccelerate
        /// and connectVerificationEnabled holds ConnectionVerification, so keep it in step with
        /// ConvertScreenShareFunctions when either changes.
        /// </summary>
        private static object ConvertScreenShareStates(ScreenShareStates states)
        {
            return new
            {
                airplayEnabled = states.Airplay,
                miracastEnabled = states.Miracast,
                connectionVerificationEnabled = states.DongleAccelerate,
                connectVerificationEnabled = states.ConnectionVerification,
                hideUdiskEnabled = states.HideUdisk,
                remoteInputEnabled = states.RemoteInput
            };
        }

        /// <summary>
        /// Flattens an audio device into ID, Name, Type and IsSelected. Type is the string from
        /// ConvertDataFlowToType, not the enum, and IsSelected is copied from IsBuiltInAudioDevice
        /// rather than read from any selection state. Used for both the single current microphone
        /// and each entry of the supported list.
        /// </summary>
        private static object ConvertAudioDeviceInfo(AudioDeviceInfo audioDevice)
        {
            return new
            {
                ID = audioDevice.EndpointId,
                Name = audioDevice.Name,
                Type = ConvertDataFlowToType(audioDevice.DataFlow),
                IsSelected = audioDevice.IsBuiltInAudioDevice
            };
        }

        /// <summary>
        /// Camera counterpart of ConvertAudioDeviceInfo with no Type key; IsSelected comes from
        /// IsBuiltInCamera. Shared by GetByodCurrentCamera and GetByodSupportedCameraList, so both
        /// return entries of the same shape.
        /// </summary>
        private static object ConvertCameraDeviceInfo(CameraDeviceInfo cameraDevice)
        {
            return new
            {
                ID = cameraDevice.DeviceId,
                Name = cameraDevice.Name,
                IsSelected = cameraDevice.IsBuiltInCamera
            };
        }

        /// <summary>
        /// Maps the data-flow enum to a lower-case string, for example UDataFlow.eRender gives
        /// "render" and eCapture gives "capture".
        /// </summary>
        private static string ConvertDataFlowToType(UDataFlow dataFlow)
        {
            switch (dataFlow)
            {
                case UDataFlow.eRender:
                    return "render";
                case UDataFlow.eCapture:
                    return "capture";
                // Any other value, including one added to UDataFlow later, becomes "unknown"
                // instead of throwing, so the conversion never fails on the enum.
                default:
                    return "unknown";
            }
        }

        #endregion


        /// <summary>
        /// Answers whether the given device supports screen share. The service call is synchronous,
        /// so the whole method completes without yielding despite being async.
        /// </summary>
        public async Task<object> IsScreenShareSupported(dynamic input)
        {
            // Taken before the try block so the catch can put the same token in the error line,
            // linking it to the entry and success lines of this call.
            var trace = TraceToken.Newest;
            try
            {
                // Reading and casting the dynamic field happens inside the try, so a missing or
                // wrongly typed deviceId is logged by the catch and rethrown like any other
                // failure.
                string deviceId = (string)input.deviceId;

                Logger.Info($"[{trace}]ScreenShare.IsScreenShareSupported, device: {deviceId}");

                // The as-cast yields null both when no service comes back for the id and when the
                // service does not implement IScreenShareSettings; the two cases throw the same
                // message below.
                var screenShareSettings = DeviceManager.GetDeviceService(deviceId) as IScreenShareSettings;
                if (screenShareSettings == null)
                {
                    // Thrown inside the try, so it passes through the catch and is logged once
                    // before reaching the caller.
                    throw new Exception($"This device(`{deviceId}`) is not a XBoard device");
                }

                bool supported = screenShareSettings.IsScreenShareSupported(deviceId);

                Logger.Info($"[{trace}]ScreenShare.IsScreenShareSupported success, supported: {supported}");

                // The bool is boxed to object; awaiting an already completed task returns
                // immediately.
                return await Task.FromResult(supported);
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]ScreenShare.IsScreenShareSupported error: {e}");
                // A bare throw rethrows the original exception with its stack trace intact after
                // logging.
                throw;
            }
        }

        /// <summary>
        /// Unlike the plain boolean queries, this awaits the service, so the method may yield until
        /// the device answers.
        /// </summary>
        public async Task<object> GetSupportFunctionsAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;

                Logger.Info($"[{trace}]ScreenShare.GetSupportFunctionsAsync, device: {deviceId}");

                var screenShareSettings = DeviceManager.GetDeviceService(deviceId) as IScreenShareSettings;
                if (screenShareSettings == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a XBoard device");
                }

                ScreenShareFunctions supportFunctions = await screenShareSettings.GetSupportFunctionsAsync(deviceId);

                Logger.Info($"[{trace}]ScreenShare.GetSupportFunctionsAsync success");

                // The functions are converted to the anonymous key set before returning, so the
                // caller never sees the ScreenShareFunctions type itself.
                return await Task.FromResult(ConvertScreenShareFunctions(supportFunctions));
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]ScreenShare.GetSupportFunctionsAsync error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Reads the current on/off state of each screen-share function for the device.
        /// </summary>
        public async Task<object> GetFunctionStatesAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;

                Logger.Info($"[{trace}]ScreenShare.GetFunctionStatesAsync, device: {deviceId}");

                var screenShareSettings = DeviceManager.GetDeviceService(deviceId) as IScreenShareSettings;
                if (screenShareSettings == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a XBoard device");
                }

                ScreenShareStates states = await screenShareSettings.GetFunctionStatesAsync(deviceId);

                Logger.Info($"[{trace}]ScreenShare.GetFunctionStatesAsync success");

                // Converted through ConvertScreenShareStates, so the keys carry the Enabled suffix
                // and differ from those returned by GetSupportFunctionsAsync.
                return await Task.FromResult(ConvertScreenShareStates(states));
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]ScreenShare.GetFunctionStatesAsync error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Requires input.enable to cast to bool in addition to deviceId. The service call is
        /// synchronous and returns nothing.
        /// </summary>
        public async Task<object> EnableAirplay(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                var enable = (bool)input.enable;

                Logger.Info($"[{trace}]ScreenShare.EnableAirplay, device: {deviceId}, enable: {enable}");

                var screenShareSettings = DeviceManager.GetDeviceService(deviceId) as IScreenShareSettings;
                if (screenShareSettings == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a XBoard device");
                }

                screenShareSettings.EnableAirplay(deviceId, enable);

                Logger.Info($"[{trace}]ScreenShare.EnableAirplay success");

                // True only means EnableAirplay returned without throwing; a failure reaches the
                // caller as an exception, never as false.
                return await Task.FromResult(true);
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]ScreenShare.EnableAirplay error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Same flow as EnableAirplay, reading deviceId and enable and calling the synchronous
        /// Miracast setter on the resolved service.
        /// </summary>
        public async Task<object> EnableMiracast(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                var enable = (bool)input.enable;

                Logger.Info($"[{trace}]ScreenShare.EnableMiracast, device: {deviceId}, enable: {enable}");

                var screenShareSettings = DeviceManager.GetDeviceService(deviceId) as IScreenShareSettings;
                if (screenShareSettings == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a XBoard device");
                }

                screenShareSettings.EnableMiracast(deviceId, enable);

                Logger.Info($"[{trace}]ScreenShare.EnableMiracast success");

                return await Task.FromResult(true);
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]ScreenShare.EnableMiracast error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Unlike the other setters, this reads an int from a lower-case key connectverify rather
        /// than a bool from enable. The value goes to the service unchanged, with no range check
        /// here.
        /// </summary>
        public async Task<object> EnableConnectionVerificationAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                var connectVerification = (int)input.connectverify;

                Logger.Info($"[{trace}]ScreenShare.EnableConnectionVerificationAsync, device: {deviceId}, connectverify: {connectVerification}");

                var screenShareSettings = DeviceManager.GetDeviceService(deviceId) as IScreenShareSettings;
                if (screenShareSettings == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a XBoard device");
                }

                // Awaited, so any failure from the service surfaces here and is logged by the
                // catch before the true result is produced.
                await screenShareSettings.EnableConnectionVerificationAsync(deviceId, connectVerification);

                Logger.Info($"[{trace}]ScreenShare.EnableConnectionVerificationAsync success");

                return await Task.FromResult(true);
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]ScreenShare.EnableConnectionVerificationAsync error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Reads a bool enable and awaits the service's dongle-accelerate setter; returns true once
        /// that call completes.
        /// </summary>
        public async Task<object> EnableDongleAccelerateAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                var enable = (bool)input.enable;

                Logger.Info($"[{trace}]ScreenShare.EnableDongleAccelerateAsync, device: {deviceId}, enable: {enable}");

                var screenShareSettings = DeviceManager.GetDeviceService(deviceId) as IScreenShareSettings;
                if (screenShareSettings == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a XBoard device");
                }

                await screenShareSettings.EnableDongleAccelerateAsync(deviceId, enable);

                Logger.Info($"[{trace}]ScreenShare.EnableDongleAccelerateAsync success");

                return await Task.FromResult(true);
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]ScreenShare.EnableDongleAccelerateAsync error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Returns the service's pin code string directly, without Task.FromResult or any
        /// conversion. The success log line leaves the code itself out.
        /// </summary>
        public async Task<object> GetPinCodeAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;

                Logger.Info($"[{trace}]ScreenShare.GetPinCodeAsync, device: {deviceId}");

                var screenShareSettings = DeviceManager.GetDeviceService(deviceId) as IScreenShareSettings;
                if (screenShareSettings == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a XBoard device");
                }

                string pinCode = await screenShareSettings.GetPinCodeAsync(deviceId);

                Logger.Info($"[{trace}]ScreenShare.GetPinCodeAsync success");

                return pinCode;
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]ScreenShare.GetPinCodeAsync error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Synchronous query of pin-code support on the resolved service; the result is logged
        /// under the label enabled and returned boxed.
        /// </summary>
        public async Task<object> IsPinCodeSupported(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;

                Logger.Info($"[{trace}]ScreenShare.IsPinCodeSupported, device: {deviceId}");

                var screenShareSettings = DeviceManager.GetDeviceService(deviceId) as IScreenShareSettings;
                if (screenShareSettings == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a XBoard device");
                }

                bool supported = screenShareSettings.IsPinCodeSupported(deviceId);

                Logger.Info($"[{trace}]ScreenShare.IsPinCodeSupported success, enabled: {supported}");

                return await Task.FromResult(supported);
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]ScreenShare.IsPinCodeSupported error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Reads whether showing the pin code is switched on; like IsPinCodeSupported, the service
        /// call does not await.
        /// </summary>
        public async Task<object> IsShowPinCodeEnabled(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;

                Logger.Info($"[{trace}]ScreenShare.IsShowPinCodeEnabled, device: {deviceId}");

                var screenShareSettings = DeviceManager.GetDeviceService(deviceId) as IScreenShareSettings;
                if (screenShareSettings == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a XBoard device");
                }

                bool enabled = screenShareSettings.IsShowPinCodeEnabled(deviceId);

                Logger.Info($"[{trace}]ScreenShare.IsShowPinCodeEnabled success, enabled: {enabled}");

                return await Task.FromResult(enabled);
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]ScreenShare.IsShowPinCodeEnabled error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Setter for pin-code display, following the read-enable, resolve, call, return-true order
        /// of the other boolean setters.
        /// </summary>
        public async Task<object> EnableShowPinCode(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                var enable = (bool)input.enable;

                Logger.Info($"[{trace}]ScreenShare.EnableShowPinCode, device: {deviceId}, enable: {enable}");

                var screenShareSettings = DeviceManager.GetDeviceService(deviceId) as IScreenShareSettings;
                if (screenShareSettings == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a XBoard device");
                }

                screenShareSettings.EnableShowPinCode(deviceId, enable);

                Logger.Info($"[{trace}]ScreenShare.EnableShowPinCode success");

                return await Task.FromResult(true);
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]ScreenShare.EnableShowPinCode error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Passes the enable flag to the service's synchronous HideUdisk setter; the current value
        /// can be read back through GetFunctionStatesAsync as hideUdiskEnabled.
        /// </summary>
        public async Task<object> EnableHideUdisk(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                var enable = (bool)input.enable;

                Logger.Info($"[{trace}]ScreenShare.EnableHideUdisk, device: {deviceId}, enable: {enable}");

                var screenShareSettings = DeviceManager.GetDeviceService(deviceId) as IScreenShareSettings;
                if (screenShareSettings == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a XBoard device");
                }

                screenShareSettings.EnableHideUdisk(deviceId, enable);

                Logger.Info($"[{trace}]ScreenShare.EnableHideUdisk success");

                return await Task.FromResult(true);
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]ScreenShare.EnableHideUdisk error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Passes the enable flag to the service's synchronous RemoteInput setter; its value reads
        /// back as remoteInputEnabled in GetFunctionStatesAsync.
        /// </summary>
        public async Task<object> EnableRemoteInput(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                var enable = (bool)input.enable;

                Logger.Info($"[{trace}]ScreenShare.EnableRemoteInput, device: {deviceId}, enable: {enable}");

                var screenShareSettings = DeviceManager.GetDeviceService(deviceId) as IScreenShareSettings;
                if (screenShareSettings == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a XBoard device");
                }

                screenShareSettings.EnableRemoteInput(deviceId, enable);

                Logger.Info($"[{trace}]ScreenShare.EnableRemoteInput success");

                return await Task.FromResult(true);
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]ScreenShare.EnableRemoteInput error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Awaits the service for the microphone currently in use on the device and returns it in
        /// the ID, Name, Type, IsSelected shape.
        /// </summary>
        public async Task<object> GetByodCurrentMicrophoneAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;

                Logger.Info($"[{trace}]ScreenShare.GetByodCurrentMicrophoneAsync, device: {deviceId}");

                var screenShareSettings = DeviceManager.GetDeviceService(deviceId) as IScreenShareSettings;
                if (screenShareSettings == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a XBoard device");
                }

                AudioDeviceInfo microphone = await screenShareSettings.GetByodCurrentMicrophoneAsync(deviceId);

                // The Name access runs before conversion, so a null microphone from the service
                // throws here and is handled by the catch like any other error.
                Logger.Info($"[{trace}]ScreenShare.GetByodCurrentMicrophoneAsync success, microphone: {microphone.Name}");

                return await Task.FromResult(ConvertAudioDeviceInfo(microphone));
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]ScreenShare.GetByodCurrentMicrophoneAsync error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Synchronous counterpart for the camera; the result is converted with
        /// ConvertCameraDeviceInfo, so it has no Type key.
        /// </summary>
        public async Task<object> GetByodCurrentCamera(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;

                Logger.Info($"[{trace}]ScreenShare.GetByodCurrentCamera, device: {deviceId}");

                var screenShareSettings = DeviceManager.GetDeviceService(deviceId) as IScreenShareSettings;
                if (screenShareSettings == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a XBoard device");
                }

                CameraDeviceInfo camera = screenShareSettings.GetByodCurrentCamera(deviceId);

                // As with the microphone, a null camera fails at this Name access and goes to the
                // catch.
                Logger.Info($"[{trace}]ScreenShare.GetByodCurrentCamera success, camera: {camera.Name}");

                return await Task.FromResult(ConvertCameraDeviceInfo(camera));
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]ScreenShare.GetByodCurrentCamera error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Lists the microphones the service offers for the device, each converted to the same
        /// shape as the current microphone.
        /// </summary>
        public async Task<object> GetByodSupportedMicrophoneListAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;

                Logger.Info($"[{trace}]ScreenShare.GetByodSupportedMicrophoneListAsync, device: {deviceId}");

                var screenShareSettings = DeviceManager.GetDeviceService(deviceId) as IScreenShareSettings;
                if (screenShareSettings == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a XBoard device");
                }

                IEnumerable<AudioDeviceInfo> microphones = await screenShareSettings.GetByodSupportedMicrophoneListAsync(deviceId);

                // Count() walks the sequence once for the log, and the Select below walks it
                // again.
                Logger.Info($"[{trace}]ScreenShare.GetByodSupportedMicrophoneListAsync success, microphones: {microphones.Count()}");

                // ToArray materializes the converted entries before returning; an empty sequence
                // gives an empty array, not null.
                return await Task.FromResult(microphones.Select(ConvertAudioDeviceInfo).ToArray());
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]ScreenShare.GetByodSupportedMicrophoneListAsync error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Camera list counterpart; the service call is synchronous here, unlike the awaited
        /// microphone list.
        /// </summary>
        public async Task<object> GetByodSupportedCameraList(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;

                Logger.Info($"[{trace}]ScreenShare.GetByodSupportedCameraList, device: {deviceId}");

                var screenShareSettings = DeviceManager.GetDeviceService(deviceId) as IScreenShareSettings;
                if (screenShareSettings == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a XBoard device");
                }

                IEnumerable<CameraDeviceInfo> cameras = screenShareSettings.GetByodSupportedCameraList(deviceId);

                Logger.Info($"[{trace}]ScreenShare.GetByodSupportedCameraList success, cameras: {cameras.Count()}");

                // Materialized with ToList rather than ToArray, so the camera list comes back as a
                // List while the microphone list is an array.
                return await Task.FromResult(cameras.Select(ConvertCameraDeviceInfo).ToList());
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]ScreenShare.GetByodSupportedCameraList error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Reads microphoneId as a string alongside deviceId. It is passed straight to the service
        /// without checking it against GetByodSupportedMicrophoneListAsync, so any rejection must
        /// come from the service as an exception.
        /// </summary>
        public async Task<object> ConfigByodMicrophone(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                string microphoneId = (string)input.microphoneId;

                Logger.Info($"[{trace}]ScreenShare.ConfigByodMicrophone, device: {deviceId}, microphone: {microphoneId}");

                var screenShareSettings = DeviceManager.GetDeviceService(deviceId) as IScreenShareSettings;
                if (screenShareSettings == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a XBoard device");
                }

                screenShareSettings.ConfigByodMicrophone(deviceId, microphoneId);

                Logger.Info($"[{trace}]ScreenShare.ConfigByodMicrophone success");

                return await Task.FromResult(true);
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]ScreenShare.ConfigByodMicrophone error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Camera counterpart of ConfigByodMicrophone: cameraId is forwarded unchecked to the
        /// synchronous ConfigByodCamera call, and true is returned once it returns.
        /// </summary>
        public async Task<object> ConfigByodCamera(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                string cameraId = (string)input.cameraId;

                Logger.Info($"[{trace}]ScreenShare.ConfigByodCamera, device: {deviceId}, camera: {cameraId}");

                var screenShareSettings = DeviceManager.GetDeviceService(deviceId) as IScreenShareSettings;
                if (screenShareSettings == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a XBoard device");
                }

                screenShareSettings.ConfigByodCamera(deviceId, cameraId);

                Logger.Info($"[{trace}]ScreenShare.ConfigByodCamera success");

                return await Task.FromResult(true);
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]ScreenShare.ConfigByodCamera error: {e}");
                throw;
            }
        }
    }
}
