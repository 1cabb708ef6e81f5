/*
 * Exposes three video-device operations to a caller that passes loosely typed input objects:
 * switching on-screen-display mirroring, asking whether a camera is streaming, and reading a
 * camera capability value. Each method reads its fields from the input through dynamic binding,
 * looks up the device's service in the device manager, requires it to implement the video-device
 * service interface, awaits the matching service call and returns the result boxed as object.
 * Failures are logged with the same trace value as the entry log and then rethrown unchanged to
 * the caller.
 */
using System;
using System.Threading.Tasks;
using global::UC.Common;
using global::UC.Common.Logging;

namespace UC.Electron
{
    public partial class VideoDevice
    {
        public async Task<object> EnableOsdMirrorAsync(object input)
        {
            var trace = TraceToken.Newest;
            try
            {
                // A missing deviceId or enable member, or a value that cannot be cast, throws here
                // at runtime and is logged and rethrown by the catch below.
                string deviceId = (string)((dynamic)input).deviceId;
                bool enable = (bool)((dynamic)input).enable;

                Logger.Info($"[{trace}]VideoDevice.EnableOsdMirrorAsync, device: {deviceId}, enable: {enable}");

                // A null lookup result and a service that is not a video-device service both fail
                // this pattern test and end in the exception below.
                if (!(UC.Core.DeviceManager.GetDeviceService(deviceId) is UC.Core.IVideoDeviceService service))
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }

                await service.EnableOsdMirrorAsync(deviceId, enable);

                Logger.Info($"[{trace}]VideoDevice.EnableOsdMirrorAsync success");
                // True is returned only after the awaited call completes without throwing; a
                // failure never yields false.
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.EnableOsdMirrorAsync error: {ex}");
                throw;
            }
        }

        public async Task<object> IsCameraStreamingAsync(object input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)((dynamic)input).deviceId;

                Logger.Info($"[{trace}]VideoDevice.IsCameraStreamingAsync, device: {deviceId}");


                UC.Core.IVideoDeviceService service = UC.Core.DeviceManager.GetDeviceService(deviceId) as UC.Core.IVideoDeviceService;
                
                if(service == null)
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }
                
                    
                bool isStreaming = await service.IsCameraStreamingAsync(deviceId);
                

                Logger.Info($"[{trace}]VideoDevice.IsCameraStreamingAsync success, isStreaming: {isStreaming}");
                // The bool is boxed into the object result.
                return isStreaming;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.IsCameraStreamingAsync error: {ex}");
                throw;
            }
        }

        public async Task<object> GetCameraCapabilitiesAsync(object input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)((dynamic)input).deviceId;

                Logger.Info($"[{trace}]VideoDevice.GetCameraCapabilitiesAsync, device: {deviceId}");

                if (!(UC.Core.DeviceManager.GetDeviceService(deviceId) is UC.Core.IVideoDeviceService service))
                {
                    throw new Exception($"This device(`{deviceId}`) is not a video device");
                }

                long caps = await service.GetCameraCapabilitiesAsync(deviceId);

                // The cast to SytazoCameraCapabilities only changes how the same value is printed
                // for the log; the caller still receives the raw long.
                Logger.Info($"[{trace}]VideoDevice.GetCameraCapabilitiesAsync success, caps: {caps}, dis: {(UC.Model.Sytazo.SytazoCameraCapabilities)caps}");
                return caps;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]VideoDevice.GetCameraCapabilitiesAsync error: {ex}");
                throw;
            }
        }
    }
}
