/*
 * Bridges a dynamic caller to a video device's auto-exposure controls (values, compensation and
 * limitation). Each method reads fields from the dynamic input, looks up the device's service
 * through DeviceManager, and delegates to IVideoDeviceService. Getters reshape the returned range
 * into an anonymous object, and setters return true once the device call finishes. A trace token
 * tags each call's log lines, and every failure is logged and rethrown.
 */
using System;
using System.Threading.Tasks;
using UC.Common.Logging;
using UC.Core;
using UC.Model;
using Task = System.Threading.Tasks.Task;
namespace UC.Electron {
	public partial class VideoDevice {
		//* AutoExposure
		public async Task<object> GetAutoExposureValuesAsync(dynamic input) {
			// The token is taken before the try block so the catch can tag its error log with the
			// same value as the start log.
			var trace = Common.TraceToken.Newest;
			try {
				// Casts on dynamic members bind at run time, so a missing or mistyped deviceId or
				// flags throws here, inside the try, and is logged like any other failure.
				var deviceId = (string)input.deviceId;
				// The dynamic value is converted to int first, so the enum cast is then a plain
				// numeric conversion.
				var flags = (UvcValueFlags)(int)input.flags;
				Logger.Info($"[{trace}]VideoDevice.GetAutoExposureValuesAsync, device: {deviceId}, flags: {flags}");

				// The `as` cast gives null both when the lookup returns null and when the service
				// is not an IVideoDeviceService, so both cases reach the throw below.
				var videoDevice = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
				if (videoDevice is null) {
					throw new Exception("This device(`" + deviceId + "`) is not a video device");
				}
				var values = await videoDevice.GetAutoExposureValuesAsync(deviceId, flags);
				Logger.Info($"[{trace}]VideoDevice.GetAutoExposureValuesAsync success, values: ({values})");
				// The service result's fields are renamed for the caller, for example Step becomes
				// stepSize and MaxValue becomes maximumValue.
				return new {
					maximumValue = values.MaxValue,
					minimumValue = values.MinValue,
					stepSize = values.Step,
					currentValue = values.CurrentValue,
					defaultValue = values.DefaultValue,
				};
			} catch (Exception e) {
				Logger.Error($"[{trace}]VideoDevice.GetAutoExposureValuesAsync error: {e}");
				// A bare throw rethrows the same exception and keeps its original stack trace.
				throw;
			}
		}

		/// <summary>
		/// Follows the getter's lookup pattern, but reads an int value instead of flags and passes
		/// it on without any range check.
		/// </summary>
		public async Task<object> SetAutoExposureCompensationAsync(dynamic input) {
			var trace = Common.TraceToken.Newest;
			try {
				var deviceId = (string)input.deviceId;
				var value = (int)input.value;
				Logger.Info($"[{trace}]VideoDevice.SetAutoExposureCompensationAsync, device: {deviceId}, value: {value}");

				var videoDevice = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
				if (videoDevice is null) {
					throw new Exception("This device(`" + deviceId + "`) is not a video device");
				}
				await videoDevice.SetAutoExposureCompensationAsync(deviceId, value);
				Logger.Info($"[{trace}]VideoDevice.SetAutoExposureCompensationAsync success");
				// True is returned only after the awaited set completes, because any exception
				// skips this line.
				return true;
			} catch (Exception e) {
				Logger.Error($"[{trace}]VideoDevice.SetAutoExposureCompensationAsync error: {e}");
				throw;
			}
		}

		/// <summary>
		/// Same flow as GetAutoExposureValuesAsync, but it reads the compensation range through the
		/// service.
		/// </summary>
		public async Task<object> GetAutoExposureCompensationAsync(dynamic input) {
			var trace = Common.TraceToken.Newest;
			try {
				var deviceId = (string)input.deviceId;
				var flags = (UvcValueFlags)(int)input.flags;
				Logger.Info($"[{trace}]VideoDevice.GetAutoExposureCompensationAsync, device: {deviceId}, flags: {flags}");

				var videoDevice = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
				if (videoDevice is null) {
					throw new Exception("This device(`" + deviceId + "`) is not a video device");
				}
				var values = await videoDevice.GetAutoExposureCompensationAsync(deviceId, flags);
				Logger.Info($"[{trace}]VideoDevice.GetAutoExposureCompensationAsync success, values: ({values})");
				return new {
					maximumValue = values.MaxValue,
					minimumValue = values.MinValue,
					stepSize = values.Step,
					currentValue = values.CurrentValue,
					defaultValue = values.DefaultValue,
				};
			} catch (Exception e) {
				Logger.Error($"[{trace}]VideoDevice.GetAutoExposureCompensationAsync error: {e}");
				throw;
			}
		}

		public async Task<object> SetAutoExposureLimitationAsync(dynamic input) {
			var trace = Common.TraceToken.Newest;
			try {
				var deviceId = (string)input.deviceId;
				var value = (int)input.value;
				Logger.Info($"[{trace}]VideoDevice.SetAutoExposureLimitationAsync, device: {deviceId}, value: {value}");

				var videoDevice = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
				if (videoDevice is null) {
					throw new Exception("This device(`" + deviceId + "`) is not a video device");
				}
				await videoDevice.SetAutoExposureLimitationAsync(deviceId, value);
				Logger.Info($"[{trace}]VideoDevice.SetAutoExposureLimitationAsync success");
				return true;
			} catch (Exception e) {
				Logger.Error($"[{trace}]VideoDevice.SetAutoExposureLimitationAsync error: {e}");
				throw;
			}
		}

		/// <summary>
		/// Same flow as the other getters, applied to the limitation setting.
		/// </summary>
		public async Task<object> GetAutoExposureLimitationAsync(dynamic input) {
			var trace = Common.TraceToken.Newest;
			try {
				var deviceId = (string)input.deviceId;
				var flags = (UvcValueFlags)(int)input.flags;
				Logger.Info($"[{trace}]VideoDevice.GetAutoExposureLimitationAsync, device: {deviceId}, flags: {flags}");

				var videoDevice = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
				if (videoDevice is null) {
					throw new Exception("This device(`" + deviceId + "`) is not a video device");
				}
				var values = await videoDevice.GetAutoExposureLimitationAsync(deviceId, flags);
				Logger.Info($"[{trace}]VideoDevice.GetAutoExposureLimitationAsync success, values: ({values})");
				return new {
					maximumValue = values.MaxValue,
					minimumValue = values.MinValue,
					stepSize = values.Step,
					currentValue = values.CurrentValue,
					defaultValue = values.DefaultValue,
				};
			} catch (Exception e) {
				Logger.Error($"[{trace}]VideoDevice.GetAutoExposureLimitationAsync error: {e}");
				throw;
			}
		}

	}
}
