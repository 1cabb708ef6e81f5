/*
 * Exposes Jabra camera operations to callers that pass loosely typed input objects. Each method
 * reads a deviceId from its input and resolves that device's service through DeviceManager. It
 * forwards the call only when that service implements IJabraDeviceService. Every method follows
 * the same order: take a trace token, log the request, resolve and check the service, call it, log
 * success, then return a plain result; any exception is logged with the same token and rethrown.
 * No state is kept between calls.
 */
using System;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Logging;
using UC.Core;
using UC.Core.Jabra;

namespace UC.Electron
{
    public class JabraDevice
    {
        public async Task<object> GetJabraCameraIsStreaming(dynamic input)
        {
            // The token is captured once, before the try, so both the success logs and the catch
            // log carry the same value and one call's lines can be matched.
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;

                Logger.Info($"[{trace}]JabraDevice.GetJabraCameraIsStreaming, device: {deviceId}");

                // The as-cast yields null both when the lookup returns null and when the service
                // is not a Jabra one, so the single check below covers both cases.
                var service = DeviceManager.GetDeviceService(deviceId) as IJabraDeviceService;
                if (service == null)
                {
                    throw new Exception("This device(`" + deviceId + "`) is not a Jabra device");
                }

                var isStreaming = service.GetJabraCameraIsStreaming(deviceId);

                Logger.Info($"[{trace}]JabraDevice.GetJabraCameraIsStreaming success, result: {isStreaming}");

                // The service call is synchronous; Task.FromResult only wraps its value, so the
                // method completes without yielding.
                return await Task.FromResult(isStreaming);
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]JabraDevice.GetJabraCameraIsStreaming error: {ex}");
                // A bare throw rethrows the original exception with its stack trace, so callers
                // see the service's own error after it has been logged.
                throw;
            }
        }

        public async Task<object> SetJabraDevicePropertiesAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                dynamic properties = input.properties;
                // Each value is read from properties by dynamic member access and converted to the
                // declared property type at runtime, so a conversion failure surfaces here, inside
                // the try, and is logged.
                var jabraProperties = new JabraDeviceProperties
                {
                    PlazaMode = properties.plazaMode,
                    ZoomMode2 = properties.zoomMode2,
                    IntelligentZoomLatency = properties.intelligentZoomLatency
                };

                Logger.Info($"[{trace}]JabraDevice.SetJabraDevicePropertiesAsync, device: {deviceId}, plaza: {jabraProperties.PlazaMode}, zoomModo2: {jabraProperties.ZoomMode2}, izml: {jabraProperties.IntelligentZoomLatency}");

                var service = DeviceManager.GetDeviceService(deviceId) as IJabraDeviceService;
                if (service == null)
                {
                    throw new Exception("This device(`" + deviceId + "`) is not a Jabra device");
                }

                await service.SetJabraDevicePropertiesAsync(deviceId, jabraProperties);

                Logger.Info($"[{trace}]JabraDevice.SetJabraDevicePropertiesAsync success");

                // The result is a constant true; a failed set is reported only through the
                // exception path.
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]JabraDevice.SetJabraDevicePropertiesAsync error: {ex}");
                throw;
            }
        }

        public async Task<object> GetJabraDevicePropertiesAsync(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;

                Logger.Info($"[{trace}]JabraDevice.GetJabraDevicePropertiesAsync, device: {deviceId}");

                var service = DeviceManager.GetDeviceService(deviceId) as IJabraDeviceService;
                if (service == null)
                {
                    throw new Exception("This device(`" + deviceId + "`) is not a Jabra device");
                }

                var properties = await service.GetJabraDevicePropertiesAsync(deviceId);

                Logger.Info($"[{trace}]JabraDevice.GetJabraDevicePropertiesAsync success, plaza: {properties?.PlazaMode}, zoomModo2: {properties?.ZoomMode2}, izml: {properties?.IntelligentZoomLatency}");

                // If the service returns null, the null-conditional reads make all three fields
                // null instead of throwing. The field names match those that
                // SetJabraDevicePropertiesAsync reads, so this result can be passed back as its
                // properties input.
                return new
                {
                    plazaMode = properties?.PlazaMode,
                    zoomMode2 = properties?.ZoomMode2,
                    intelligentZoomLatency = properties?.IntelligentZoomLatency
                };
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]JabraDevice.GetJabraDevicePropertiesAsync error: {ex}");
                throw;
            }
        }

        public async Task<object> SetJabraIntelligentZoomLatency(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                // The explicit cast converts the dynamic latency to int at runtime; a value that
                // cannot convert throws inside the try and is logged like any service error.
                int latency = (int)input.latency;

                Logger.Info($"[{trace}]JabraDevice.SetJabraIntelligentZoomLatency, device: {deviceId}, latency: {latency}");

                var service = DeviceManager.GetDeviceService(deviceId) as IJabraDeviceService;
                if (service == null)
                {
                    throw new Exception("This device(`" + deviceId + "`) is not a Jabra device");
                }

                service.SetJabraIntelligentZoomLatency(deviceId, latency);

                Logger.Info($"[{trace}]JabraDevice.SetJabraIntelligentZoomLatency success");

                // Returns true once the synchronous setter returns without throwing; the latency
                // is not read back to confirm it.
                return await Task.FromResult(true);
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]JabraDevice.SetJabraIntelligentZoomLatency error: {ex}");
                throw;
            }
        }

        public async Task<object> GetJabraIntelligentZoomLatency(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;

                Logger.Info($"[{trace}]JabraDevice.GetJabraIntelligentZoomLatency, device: {deviceId}");

                var service = DeviceManager.GetDeviceService(deviceId) as IJabraDeviceService;
                if (service == null)
                {
                    throw new Exception("This device(`" + deviceId + "`) is not a Jabra device");
                }

                var latency = service.GetJabraIntelligentZoomLatency(deviceId);

                Logger.Info($"[{trace}]JabraDevice.GetJabraIntelligentZoomLatency success, latency: {latency}");

                // As with the streaming query, the synchronous result is only wrapped, so the
                // latency value reaches the caller unchanged.
                return await Task.FromResult(latency);
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]JabraDevice.GetJabraIntelligentZoomLatency error: {ex}");
                throw;
            }
        }
    }
}
