/*
 * Relays audio settings of one device between a caller and that device's service. Each public
 * method reads `deviceId` from a loosely typed `dynamic` input and gets the device's service from
 * `DeviceManager.GetDeviceService`. It requires that service to implement `IAudioDeviceService`,
 * forwards the call with the same id, and returns either the service's value, `true` for commands,
 * or a small anonymous object. The class keeps no state of its own, so the only sharing between
 * calls is whatever the device service holds. Every method follows the same pattern: read a trace
 * token, log the start, call, log success, or log the error and rethrow it.
 */
using System;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Logging;
using UC.Core;
using UC.InfoCollection;
using UC.Model;
using UC.Model.Sytazo;

namespace UC.Electron
{
    /// <summary>
    /// Holds no fields, so all context for a call comes from its input. Every method uses the same
    /// lookup-and-cast steps, so a change to how services are resolved must be repeated in all of
    /// them.
    /// </summary>
    public class AudioDevice
    {
        /// <summary>
        /// Returns identity and endpoint data for the device. The properties of `info` are copied
        /// into a new anonymous object, not returned directly.
        /// </summary>
        public async Task<object> GetAudioDeviceInfoAsync(dynamic input)
        {
            // Read once and kept in a local, so the start, success and error lines of this call
            // all carry the same token, even if other calls run in between.
            var trace = TraceToken.Newest;
            try
            {
                // Assigning the `dynamic` member to `string` makes the runtime binder resolve and
                // convert it. If binding or conversion fails, the exception is raised inside the
                // `try`, so it is logged and rethrown like any other failure.
                string deviceId = input.deviceId;
                Logger.Info($"[{trace}]AudioDevice.GetAudioDeviceInfoAsync, device: {deviceId}");
                // `as` gives null when the service found does not implement `IAudioDeviceService`
                // or is itself null. Both cases end in the same exception on the next lines.
                var device = DeviceManager.GetDeviceService(deviceId) as IAudioDeviceService;
                if (device == null)
                    throw new Exception($"This device(`{deviceId}`) is not a audio device");
                var info = await device.GetAudioDeviceInfoAsync(deviceId);
                // Logs the device name, instance id and both endpoint ids. Log entries can then be
                // matched to a physical device without the full path fields.
                Logger.Info($"[{trace}]AudioDevice.GetAudioDeviceInfoAsync success, name: {info.DeviceName}, instance: {info.InstanceId}, capture: {info.EndpointCaptureId}, render: {info.EndpointRenderId}");
                // These camelCase property names are the shape the caller receives. Renaming one
                // changes what the caller reads, even though nothing in this class depends on
                // them.
                return new
                {
                    instanceId = info.InstanceId,
                    deviceName = info.DeviceName,
                    vendorId = info.VendorId,
                    productId = info.ProductId,
                    audioDevicePath = info.AudioDevicePath,
                    captureDevicePath = info.CaptureDevicePath,
                    renderDevicePath = info.RenderDevicePath,
                    endpointCaptureId = info.EndpointCaptureId,
                    endpointRenderId = info.EndpointRenderId,
                };
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]AudioDevice.GetAudioDeviceInfoAsync error: {e}");
                // A bare `throw` rethrows the same exception with its original stack trace. The
                // caller therefore sees the service's own error, with no wrapper added here.
                throw;
            }
        }

        /// <summary>
        /// Passes the service's answer back as `object` without converting it. Whatever type the
        /// service returns is what the caller gets.
        /// </summary>
        public async Task<object> IsAudioFenceSupportedAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = input.deviceId;
                Logger.Info($"[{trace}]AudioDevice.IsAudioFenceSupportedAsync, device: {deviceId}");
                var device = DeviceManager.GetDeviceService(deviceId) as IAudioDeviceService;
                if (device == null)
                    throw new Exception($"This device(`{deviceId}`) is not a audio device");
                var support = await device.IsAudioFenceSupportedAsync(deviceId);
                Logger.Info($"[{trace}]AudioDevice.IsAudioFenceSupportedAsync success, supported: {support}");
                // The value is returned exactly as received, with no mapping to another form.
                return support;
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]AudioDevice.IsAudioFenceSupportedAsync error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Same lookup and forwarding as the other queries. The enabled state comes from the
        /// service, and this class keeps no copy of it.
        /// </summary>
        public async Task<object> IsAudioFenceEnabledAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = input.deviceId;
                Logger.Info($"[{trace}]AudioDevice.IsAudioFenceEnabledAsync, device: {deviceId}");
                var device = DeviceManager.GetDeviceService(deviceId) as IAudioDeviceService;
                if (device == null)
                    throw new Exception($"This device(`{deviceId}`) is not a audio device");
                var enabled = await device.IsAudioFenceEnabledAsync(deviceId);
                Logger.Info($"[{trace}]AudioDevice.IsAudioFenceEnabledAsync success, enabled: {enabled}");
                return enabled;
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]AudioDevice.IsAudioFenceEnabledAsync error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Forwards the availability query unchanged. This method does not combine it with the
        /// supported or enabled answers; the service alone decides the result.
        /// </summary>
        public async Task<object> IsAudioFenceAvailableAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = input.deviceId;
                Logger.Info($"[{trace}]AudioDevice.IsAudioFenceAvailableAsync, device: {deviceId}");
                var device = DeviceManager.GetDeviceService(deviceId) as IAudioDeviceService;
                if (device == null)
                    throw new Exception($"This device(`{deviceId}`) is not a audio device");
                var available = await device.IsAudioFenceAvailableAsync(deviceId);
                Logger.Info($"[{trace}]AudioDevice.IsAudioFenceAvailableAsync success, available: {available}");
                return available;
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]AudioDevice.IsAudioFenceAvailableAsync error: {e}");
                throw;
            }
        }

        /// <summary>
        /// A command with no result from the service. The method returns `true` only to mark
        /// completion, and any failure reaches the caller as an exception instead of `false`.
        /// </summary>
        public async Task<object> DisableAudioFenceAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = input.deviceId;
                Logger.Info($"[{trace}]AudioDevice.DisableAudioFenceAsync, device: {deviceId}");
                var device = DeviceManager.GetDeviceService(deviceId) as IAudioDeviceService;
                if (device == null)
                    throw new Exception($"This device(`{deviceId}`) is not a audio device");
                await device.DisableAudioFenceAsync(deviceId);
                Logger.Info($"[{trace}]AudioDevice.DisableAudioFenceAsync success");
                // Reached only after the awaited call finishes without throwing, so `true` never
                // stands for a partial or failed change.
                return true;
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]AudioDevice.DisableAudioFenceAsync error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Fetches the fence angle range and flattens it into two plain numbers for the caller.
        /// </summary>
        public async Task<object> GetAudioFenceAngleRangeAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = input.deviceId;
                Logger.Info($"[{trace}]AudioDevice.GetAudioFenceAngleRangeAsync, device: {deviceId}");
                var device = DeviceManager.GetDeviceService(deviceId) as IAudioDeviceService;
                if (device == null)
                    throw new Exception($"This device(`{deviceId}`) is not a audio device");
                var range = await device.GetAudioFenceAngleRangeAsync(deviceId);
                // Logs the range as start-end, for example "angle: 30-150" when the service
                // reports 30 and 150.
                Logger.Info($"[{trace}]AudioDevice.GetAudioFenceAngleRangeAsync success, angle: {range.StartAngle}-{range.EndAngle}");
                // Only `StartAngle` and `EndAngle` are copied. Any other members of the range
                // object do not reach the caller.
                return new
                {
                    startAngle = range.StartAngle,
                    endAngle = range.EndAngle,
                };
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]AudioDevice.GetAudioFenceAngleRangeAsync error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Expects input shaped like `{ deviceId, angleRange: { startAngle, endAngle } }`. A
        /// missing `angleRange` makes the member access fail inside the `try`.
        /// </summary>
        public async Task<object> SetAudioFenceAngleRangeAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = input.deviceId;
                // The explicit `int` cast on a `dynamic` value truncates a fractional number, so
                // 30.7 becomes 30. A value that cannot be converted to `int` throws here, before
                // any device lookup.
                var startAngle = (int)input.angleRange.startAngle;
                var endAngle = (int)input.angleRange.endAngle;
                Logger.Info($"[{trace}]AudioDevice.SetAudioFenceAngleRangeAsync, device: {deviceId}, angle: {startAngle}-{endAngle}");
                // Built from the two truncated ints before the service is looked up. This method
                // itself checks neither their order nor their bounds.
                var range = new AudioFenceAngleRange(startAngle, endAngle);
                var device = DeviceManager.GetDeviceService(deviceId) as IAudioDeviceService;
                if (device == null)
                    throw new Exception($"This device(`{deviceId}`) is not a audio device");
                // The device id is passed again alongside the range, because the service methods
                // take the id on every call.
                await device.SetAudioFenceAngleRangeAsync(deviceId, range);
                Logger.Info($"[{trace}]AudioDevice.SetAudioFenceAngleRangeAsync success");
                return true;
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]AudioDevice.SetAudioFenceAngleRangeAsync error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Returns the current noise reduction level as the service reports it.
        /// </summary>
        public async Task<object> GetAudioNoiseReductionAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = input.deviceId;
                Logger.Info($"[{trace}]AudioDevice.GetAudioNoiseReductionAsync, device: {deviceId}");
                var device = DeviceManager.GetDeviceService(deviceId) as IAudioDeviceService;
                if (device == null)
                    throw new Exception($"This device(`{deviceId}`) is not a audio device");
                var level = await device.GetAudioNoiseReductionAsync(deviceId);
                Logger.Info($"[{trace}]AudioDevice.GetAudioNoiseReductionAsync success, level: {level}");
                return level;
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]AudioDevice.GetAudioNoiseReductionAsync error: {e}");
                throw;
            }
        }

        public async Task<object> SetAudioNoiseReductionAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = input.deviceId;
                // Same `dynamic`-to-`int` cast as the angle values: fractions are truncated, and a
                // value that cannot be converted throws before the lookup.
                var level = (int)input.level;
                Logger.Info($"[{trace}]AudioDevice.SetAudioNoiseReductionAsync, device: {deviceId}, level: {level}");
                var device = DeviceManager.GetDeviceService(deviceId) as IAudioDeviceService;
                if (device == null)
                    throw new Exception($"This device(`{deviceId}`) is not a audio device");
                // The level is forwarded unchanged. Any range it must fall in is not enforced in
                // this method.
                await device.SetAudioNoiseReductionAsync(deviceId, level);
                Logger.Info($"[{trace}]AudioDevice.SetAudioNoiseReductionAsync success");
                return true;
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]AudioDevice.SetAudioNoiseReductionAsync error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Returns the current equalization mode as the service reports it, typed as `object`.
        /// </summary>
        public async Task<object> GetAudioEqualizationModeAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = input.deviceId;
                Logger.Info($"[{trace}]AudioDevice.GetAudioEqualizationModeAsync, device: {deviceId}");
                var device = DeviceManager.GetDeviceService(deviceId) as IAudioDeviceService;
                if (device == null)
                    throw new Exception($"This device(`{deviceId}`) is not a audio device");
                var mode = await device.GetAudioEqualizationModeAsync(deviceId);
                Logger.Info($"[{trace}]AudioDevice.GetAudioEqualizationModeAsync success, mode: {mode}");
                return mode;
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]AudioDevice.GetAudioEqualizationModeAsync error: {e}");
                throw;
            }
        }

        public async Task<object> SetAudioEqualizationModeAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = input.deviceId;
                // Converts the mode to a string without checking it against any list of known
                // modes. Whatever text arrives is passed to the service.
                string mode = input.mode;
                Logger.Info($"[{trace}]AudioDevice.SetAudioEqualizationModeAsync, device: {deviceId}, mode: {mode}");
                var device = DeviceManager.GetDeviceService(deviceId) as IAudioDeviceService;
                if (device == null)
                    throw new Exception($"This device(`{deviceId}`) is not a audio device");
                // The service receives the raw mode string, so validating or rejecting it is left
                // to the service.
                await device.SetAudioEqualizationModeAsync(deviceId, mode);
                Logger.Info($"[{trace}]AudioDevice.SetAudioEqualizationModeAsync success");
                return true;
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]AudioDevice.SetAudioEqualizationModeAsync error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Starts the AI equalization through the service. This class does not record that it
        /// started, so a second start call is simply forwarded again.
        /// </summary>
        public async Task<object> StartAiEqualizationAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = input.deviceId;
                Logger.Info($"[{trace}]AudioDevice.StartAiEqualizationAsync, device: {deviceId}");
                var device = DeviceManager.GetDeviceService(deviceId) as IAudioDeviceService;
                if (device == null)
                    throw new Exception($"This device(`{deviceId}`) is not a audio device");
                // Awaited to completion before `true` is returned. A caller that gets `true`
                // therefore knows the service call finished.
                await device.StartAiEqualizationAsync(deviceId);
                Logger.Info($"[{trace}]AudioDevice.StartAiEqualizationAsync success");
                return true;
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]AudioDevice.StartAiEqualizationAsync error: {e}");
                throw;
            }
        }

        /// <summary>
        /// Counterpart of `StartAiEqualizationAsync`. No check here that a start came first; the
        /// stop is forwarded whatever the current state is.
        /// </summary>
        public async Task<object> StopAiEqualizationAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = input.deviceId;
                Logger.Info($"[{trace}]AudioDevice.StopAiEqualizationAsync, device: {deviceId}");
                var device = DeviceManager.GetDeviceService(deviceId) as IAudioDeviceService;
                if (device == null)
                    throw new Exception($"This device(`{deviceId}`) is not a audio device");
                // Any error from the service, including one for stopping when nothing is running,
                // reaches the catch below and is logged and rethrown.
                await device.StopAiEqualizationAsync(deviceId);
                Logger.Info($"[{trace}]AudioDevice.StopAiEqualizationAsync success");
                return true;
            }
            catch (Exception e)
            {
                Logger.Error($"[{trace}]AudioDevice.StopAiEqualizationAsync error: {e}");
                throw;
            }
        }
    }
}
