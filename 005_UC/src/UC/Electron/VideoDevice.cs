/*
 * Exposes camera operations as asynchronous methods that each take one untyped input object and
 * return a boxed result. Every method follows the same path: take a trace token, read named
 * properties from the input through dynamic binding, look up the device's service in
 * DeviceManager, require it to implement IVideoDeviceService, forward the call, and log the
 * outcome. Any failure on that path is logged with the same trace token and rethrown unchanged, so
 * callers see the original exception.
 */
using System;
using System.Threading.Tasks;
using UC.Common;
using UC.Core;
using UC.Model;

namespace UC.Electron
{
	public partial class VideoDevice
	{
		/// <summary>
		/// Reads only deviceId from the input and returns a new anonymous object that copies seven
		/// fields of the service's camera info under the same PascalCase names.
		/// </summary>
		public async Task<object> GetCameraDeviceInfoAsync(object input)
		{
			// Taken before the try block so the error log in the catch carries the same token as
			// the entry log.
			var trace = TraceToken.Newest;
			try
			{
				// Bound at run time: an input without a deviceId member, or with a value that
				// cannot be cast to string, throws inside the try and reaches the error log.
				var deviceId = (string)((dynamic)input).deviceId;
				UC.Common.Logging.Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(GetCameraDeviceInfoAsync)}, device: {deviceId}");
				// The type pattern also fails when the lookup yields null, so both an unmatched
				// lookup and a non-video service end in this exception.
				if (DeviceManager.GetDeviceService(deviceId) is not IVideoDeviceService service)
				{
					throw new Exception($"This device(`{deviceId}`) is not a video device");
				}
				var cameraInfo = await service.GetCameraDeviceInfoAsync(deviceId);
				// Reading cameraInfo members here means a null result from the service throws
				// before the return and is logged as an error.
				UC.Common.Logging.Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(GetCameraDeviceInfoAsync)} success, name: {cameraInfo.DeviceName}, instance: {cameraInfo.InstanceId}");
				return new
				{
					InstanceId = cameraInfo.InstanceId,
					DeviceName = cameraInfo.DeviceName,
					VendorId = cameraInfo.VendorId,
					ProductId = cameraInfo.ProductId,
					VideoDevicePath = cameraInfo.VideoDevicePath,
					CaptureDevicePath = cameraInfo.CaptureDevicePath,
					CameraDevicePath = cameraInfo.CameraDevicePath,
				};
			}
			catch (Exception ex)
			{
				UC.Common.Logging.Logger.Error($"[{trace}]{nameof(VideoDevice)}.{nameof(GetCameraDeviceInfoAsync)} error: {ex}");
				// A bare throw rethrows the caught exception with its original stack trace once it
				// has been logged.
				throw;
			}
		}

		/// <summary>
		/// Returns the service's mode value as it is, boxed as object, with no translation.
		/// </summary>
		public async Task<object> GetCameraModeAsync(object input)
		{
			var trace = TraceToken.Newest;
			try
			{
				var deviceId = (string)((dynamic)input).deviceId;
				UC.Common.Logging.Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(GetCameraModeAsync)}, device: {deviceId}");
				if (DeviceManager.GetDeviceService(deviceId) is not IVideoDeviceService service)
				{
					throw new Exception($"This device(`{deviceId}`) is not a video device");
				}
				var cameraMode = await service.GetCameraModeAsync(deviceId);
				UC.Common.Logging.Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(GetCameraModeAsync)} success, mode: {cameraMode}");
				return cameraMode;
			}
			catch (Exception ex)
			{
				UC.Common.Logging.Logger.Error($"[{trace}]{nameof(VideoDevice)}.{nameof(GetCameraModeAsync)} error: {ex}");
				throw;
			}
		}

		public async Task<object> SetCameraModeAsync(object input)
		{
			var trace = TraceToken.Newest;
			try
			{
				var deviceId = (string)((dynamic)input).deviceId;
				// The int cast is bound at run time against the property's actual type. A missing
				// or non-convertible mode throws and is logged with the trace token.
				var mode = (int)((dynamic)input).mode;
				UC.Common.Logging.Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(SetCameraModeAsync)}, device: {deviceId}, mode: {mode}");
				if (DeviceManager.GetDeviceService(deviceId) is not IVideoDeviceService service)
				{
					throw new Exception($"This device(`{deviceId}`) is not a video device");
				}
				await service.SetCameraModeAsync(deviceId, mode);
				UC.Common.Logging.Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(SetCameraModeAsync)} success");
				// True is returned only after the awaited service call completes. A failure never
				// yields false; it surfaces as the rethrown exception.
				return await Task.FromResult(true);
			}
			catch (Exception ex)
			{
				UC.Common.Logging.Logger.Error($"[{trace}]{nameof(VideoDevice)}.{nameof(SetCameraModeAsync)} error: {ex}");
				throw;
			}
		}

		/// <summary>
		/// Uses the same lookup and error path as the mode methods and passes an integer preset
		/// number through to the service. The three preset methods differ only in which service
		/// method they call.
		/// </summary>
		public async Task<object> SetPresetPositionAsync(object input)
		{
			var trace = TraceToken.Newest;
			try
			{
				var deviceId = (string)((dynamic)input).deviceId;
				var preset = (int)((dynamic)input).preset;
				UC.Common.Logging.Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(SetPresetPositionAsync)}, device: {deviceId}, preset: {preset}");
				if (DeviceManager.GetDeviceService(deviceId) is not IVideoDeviceService service)
				{
					throw new Exception($"This device(`{deviceId}`) is not a video device");
				}
				await service.SetPresetPositionAsync(deviceId, preset);
				UC.Common.Logging.Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(SetPresetPositionAsync)} success");
				return true;
			}
			catch (Exception ex)
			{
				UC.Common.Logging.Logger.Error($"[{trace}]{nameof(VideoDevice)}.{nameof(SetPresetPositionAsync)} error: {ex}");
				throw;
			}
		}

		/// <summary>
		/// Returns true on completion, like the other preset methods; nothing is read back from the
		/// service.
		/// </summary>
		public async Task<object> InvokePresetPositionAsync(object input)
		{
			var trace = TraceToken.Newest;
			try
			{
				var deviceId = (string)((dynamic)input).deviceId;
				var preset = (int)((dynamic)input).preset;
				UC.Common.Logging.Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(InvokePresetPositionAsync)}, device: {deviceId}, preset: {preset}");
				if (DeviceManager.GetDeviceService(deviceId) is not IVideoDeviceService service)
				{
					throw new Exception($"This device(`{deviceId}`) is not a video device");
				}
				await service.InvokePresetPositionAsync(deviceId, preset);
				UC.Common.Logging.Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(InvokePresetPositionAsync)} success");
				return true;
			}
			catch (Exception ex)
			{
				UC.Common.Logging.Logger.Error($"[{trace}]{nameof(VideoDevice)}.{nameof(InvokePresetPositionAsync)} error: {ex}");
				throw;
			}
		}

		public async Task<object> DeletePresetPositionAsync(object input)
		{
			var trace = TraceToken.Newest;
			try
			{
				var deviceId = (string)((dynamic)input).deviceId;
				var preset = (int)((dynamic)input).preset;
				UC.Common.Logging.Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(DeletePresetPositionAsync)}, device: {deviceId}, preset: {preset}");
				if (DeviceManager.GetDeviceService(deviceId) is not IVideoDeviceService service)
				{
					throw new Exception($"This device(`{deviceId}`) is not a video device");
				}
				await service.DeletePresetPositionAsync(deviceId, preset);
				UC.Common.Logging.Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(DeletePresetPositionAsync)} success");
				return true;
			}
			catch (Exception ex)
			{
				UC.Common.Logging.Logger.Error($"[{trace}]{nameof(VideoDevice)}.{nameof(DeletePresetPositionAsync)} error: {ex}");
				throw;
			}
		}

		/// <summary>
		/// Reads only deviceId, logs the mirror type the service reports, and returns that value
		/// boxed.
		/// </summary>
		public async Task<object> GetCameraMirrorTypeAsync(object input)
		{
			var trace = TraceToken.Newest;
			try
			{
				var deviceId = (string)((dynamic)input).deviceId;
				UC.Common.Logging.Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(GetCameraMirrorTypeAsync)}, device: {deviceId}");
				if (DeviceManager.GetDeviceService(deviceId) is not IVideoDeviceService service)
				{
					throw new Exception($"This device(`{deviceId}`) is not a video device");
				}
				var mirrorType = await service.GetCameraMirrorTypeAsync(deviceId);
				UC.Common.Logging.Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(GetCameraMirrorTypeAsync)} success, mirrorType: {mirrorType}");
				return mirrorType;
			}
			catch (Exception ex)
			{
				UC.Common.Logging.Logger.Error($"[{trace}]{nameof(VideoDevice)}.{nameof(GetCameraMirrorTypeAsync)} error: {ex}");
				throw;
			}
		}
	}
}
