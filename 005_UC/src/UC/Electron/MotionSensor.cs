/*
 * Exposes a device's motion-sensor settings through five asynchronous entry points, each taking a
 * loosely typed input object and returning a boxed result. Each method reads its arguments from
 * the input through dynamic binding, looks up the device's service through DeviceManager, and
 * forwards the call only if that service implements IMotionSensorSettings. A trace value read from
 * TraceToken.Newest at the start is written into the request line and into the success or error
 * line, so one call's log lines share it. Every failure is logged and rethrown, and no state is
 * kept between calls.
 */
using System;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Logging;
using UC.Core;
using UC.Core.Sytazo;

namespace UC.Electron
{
    public class MotionSensor
    {
        /// <summary>
        /// Returns the enabled flag from the service, boxed as object to fit the shared
        /// Task&lt;object&gt; signature.
        /// </summary>
        public async Task<object> IsMotionSensorEnabledAsync(object input)
        {
            uint trace = TraceToken.Newest;
            try
            {
                // Dynamic member access fails at run time if the input is null or has no deviceId
                // member, and the cast fails if the value is not a string. The catch below still
                // logs such a failure.
                string deviceId = (string)((dynamic)input).deviceId;
                Logger.Info($"[{trace}]MotionSensor.IsMotionSensorEnabledAsync, device: {deviceId}");

                // The type pattern is false both when no service is returned and when the service
                // lacks IMotionSensorSettings, so both cases reach the throw.
                if (!(DeviceManager.GetDeviceService(deviceId) is IMotionSensorSettings service))
                {
                    // This throw sits inside the try, so the unsupported-device case is logged by
                    // the catch before it reaches the caller.
                    throw new Exception($"This device(`{deviceId}`) does not support motion sensor settings");
                }

                bool result = await service.IsMotionSensorEnabledAsync(deviceId);
                Logger.Info($"[{trace}]MotionSensor.IsMotionSensorEnabledAsync success, enabled: {result}");
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]MotionSensor.IsMotionSensorEnabledAsync error: {ex}");
                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Returns true only after the service call finishes; a failure reaches the caller as an
        /// exception, never as false.
        /// </summary>
        public async Task<object> EnableMotionSensorAsync(object input)
        {
            uint trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)((dynamic)input).deviceId;
                // The cast needs a real boolean; a string such as "true" cannot be converted here
                // and raises a binder error.
                bool enable = (bool)((dynamic)input).enable;
                Logger.Info($"[{trace}]MotionSensor.EnableMotionSensorAsync, device: {deviceId}, enable: {enable}");

                if (!(DeviceManager.GetDeviceService(deviceId) is IMotionSensorSettings service))
                {
                    throw new Exception($"This device(`{deviceId}`) does not support motion sensor settings");
                }

                await service.EnableMotionSensorAsync(deviceId, enable);
                Logger.Info($"[{trace}]MotionSensor.EnableMotionSensorAsync success");
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]MotionSensor.EnableMotionSensorAsync error: {ex}");
                throw;
            }
        }

        /// <summary>
        /// The level collection from the service is returned unchanged; Count is read only for the
        /// log line.
        /// </summary>
        public async Task<object> GetSupportedSensitivityLevelsAsync(object input)
        {
            uint trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)((dynamic)input).deviceId;
                Logger.Info($"[{trace}]MotionSensor.GetSupportedSensitivityLevelsAsync, device: {deviceId}");

                if (!(DeviceManager.GetDeviceService(deviceId) is IMotionSensorSettings service))
                {
                    throw new Exception($"This device(`{deviceId}`) does not support motion sensor settings");
                }

                var levels = await service.GetSupportedSensitivityLevelsAsync(deviceId);
                Logger.Info($"[{trace}]MotionSensor.GetSupportedSensitivityLevelsAsync success, levels count: {levels.Count}");
                return levels;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]MotionSensor.GetSupportedSensitivityLevelsAsync error: {ex}");
                throw;
            }
        }

        public async Task<object> GetMotionSensorSensitivityAsync(object input)
        {
            uint trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)((dynamic)input).deviceId;
                Logger.Info($"[{trace}]MotionSensor.GetMotionSensorSensitivityAsync, device: {deviceId}");

                if (!(DeviceManager.GetDeviceService(deviceId) is IMotionSensorSettings service))
                {
                    throw new Exception($"This device(`{deviceId}`) does not support motion sensor settings");
                }

                // The sensitivity's type comes from the service, and the log line uses its string
                // form.
                var sensitivity = await service.GetMotionSensorSensitivityAsync(deviceId);
                Logger.Info($"[{trace}]MotionSensor.GetMotionSensorSensitivityAsync success, sensitivity: {sensitivity}");
                return sensitivity;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]MotionSensor.GetMotionSensorSensitivityAsync error: {ex}");
                throw;
            }
        }

        public async Task<object> SetMotionSensorSensitivityAsync(object input)
        {
            uint trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)((dynamic)input).deviceId;
                // The value is not checked here against the levels from
                // GetSupportedSensitivityLevelsAsync; it goes to the service exactly as given.
                string sensitivity = (string)((dynamic)input).sensitivity;
                Logger.Info($"[{trace}]MotionSensor.SetMotionSensorSensitivityAsync, device: {deviceId}, sensitivity: {sensitivity}");

                if (!(DeviceManager.GetDeviceService(deviceId) is IMotionSensorSettings service))
                {
                    throw new Exception($"This device(`{deviceId}`) does not support motion sensor settings");
                }

                await service.SetMotionSensorSensitivityAsync(deviceId, sensitivity);
                Logger.Info($"[{trace}]MotionSensor.SetMotionSensorSensitivityAsync success");
                // Like EnableMotionSensorAsync, this signals success with true and reports any
                // failure by throwing.
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]MotionSensor.SetMotionSensorSensitivityAsync error: {ex}");
                throw;
            }
        }
    }
}
