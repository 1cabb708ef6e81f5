/*
 * Each method takes a dynamic input object, reads its fields, and forwards the request to the
 * IVideoDeviceService that DeviceManager returns for the given deviceId. All five share one shape:
 * capture a trace token, log the call, check the service type, await the service, log success, and
 * return true or, for position adjustment, the service's result. Any failure, from a non-video
 * device to an input field that cannot be converted, is logged under the same trace token and
 * rethrown. This class keeps no state and enforces no order between entering, adjusting, resetting
 * and exiting calibration mode.
 */
#pragma warning disable IDE0060
using System;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Logging;
using UC.Core;
using UC.Model;
using UC.Model.Sytazo;

namespace UC.Electron;

public partial class VideoDevice
{
    public async Task<dynamic> SetNetworkConfigAsync(dynamic input)
    {
        // Taken before the try so that the catch block can log under the same token as the opening
        // log line.
        var trace = TraceToken.Newest;
        try
        {
            string deviceId = input.deviceId;
            // The value is converted through the runtime binder, so a value that cannot become an
            // int throws here and is logged by the catch.
            int nicNo = (int)input.nicNo;
            var networkInfoInput = input.networkInfo;
            // Null ipAddress, mask or gateway values become empty strings, but isDhcpEnabled has
            // no such fallback: a null value makes the bool cast throw.
            var networkInfo = new NetworkInfo
            {
                IsDhcpEnabled = (bool)networkInfoInput.isDhcpEnabled,
                IpAddress = (string)networkInfoInput.ipAddress ?? string.Empty,
                Mask = (string)networkInfoInput.mask ?? string.Empty,
                Gateway = (string)networkInfoInput.gateway ?? string.Empty
            };
            
            Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(SetNetworkConfigAsync)}, device: {deviceId}, nicNo: {nicNo}, isDhcp: {networkInfo.IsDhcpEnabled}, ip: {networkInfo.IpAddress}");
            // A null service also fails this check, so an unknown deviceId gets the same "not a
            // video device" error as a device of another kind.
            if (DeviceManager.GetDeviceService(deviceId) is not IVideoDeviceService videoDeviceService)
            {
                throw new Exception($"This device(`{deviceId}`) is not a video device");
            }

            await videoDeviceService.SetNetworkConfigAsync(deviceId, networkInfo, nicNo);
            Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(SetNetworkConfigAsync)} success");
            // Success is always reported as true; failure never yields false and surfaces only as
            // the rethrown exception.
            return true;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]{nameof(VideoDevice)}.{nameof(SetNetworkConfigAsync)} error: {ex}");
            // A bare throw keeps the original stack trace for the caller after logging.
            throw;
        }
    }

    public async Task<dynamic> EnterPtzCalibrationModeAsync(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string deviceId = input.deviceId;
            
            Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(EnterPtzCalibrationModeAsync)}, device: {deviceId}");
            if (DeviceManager.GetDeviceService(deviceId) is not IVideoDeviceService videoDeviceService)
            {
                throw new Exception($"This device(`{deviceId}`) is not a video device");
            }

            await videoDeviceService.EnterPtzCalibrationModeAsync(deviceId);
            Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(EnterPtzCalibrationModeAsync)} success");
            return true;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]{nameof(VideoDevice)}.{nameof(EnterPtzCalibrationModeAsync)} error: {ex}");
            throw;
        }
    }

    public async Task<dynamic> ExitPtzCalibrationModeAsync(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string deviceId = input.deviceId;
            // Converted to bool at runtime, so a null or non-boolean value throws before any
            // service call is made.
            bool discardChanges = input.discardChanges;
            
            Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(ExitPtzCalibrationModeAsync)}, device: {deviceId}, discardChanges: {discardChanges}");
            if (DeviceManager.GetDeviceService(deviceId) is not IVideoDeviceService videoDeviceService)
            {
                throw new Exception($"This device(`{deviceId}`) is not a video device");
            }

            await videoDeviceService.ExitPtzCalibrationModeAsync(deviceId, discardChanges);
            Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(ExitPtzCalibrationModeAsync)} success");
            return true;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]{nameof(VideoDevice)}.{nameof(ExitPtzCalibrationModeAsync)} error: {ex}");
            throw;
        }
    }

    public async Task<dynamic> ResetPtzCalibrationParametersAsync(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string deviceId = input.deviceId;
            
            Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(ResetPtzCalibrationParametersAsync)}, device: {deviceId}");
            if (DeviceManager.GetDeviceService(deviceId) is not IVideoDeviceService videoDeviceService)
            {
                throw new Exception($"This device(`{deviceId}`) is not a video device");
            }

            await videoDeviceService.ResetPtzCalibrationParametersAsync(deviceId);
            Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(ResetPtzCalibrationParametersAsync)} success");
            return true;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]{nameof(VideoDevice)}.{nameof(ResetPtzCalibrationParametersAsync)} error: {ex}");
            throw;
        }
    }

    public async Task<dynamic> AdjustPtzCalibrationPositionAsync(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string deviceId = input.deviceId;
            // The value passes through int before the enum cast; an integer with no named
            // CalibrationMoveMode member still converts without error and is logged as the plain
            // number.
            var moveMode = (CalibrationMoveMode)(int)input.moveMode;
            
            Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(AdjustPtzCalibrationPositionAsync)}, device: {deviceId}, moveMode: {moveMode}");
            if (DeviceManager.GetDeviceService(deviceId) is not IVideoDeviceService videoDeviceService)
            {
                throw new Exception($"This device(`{deviceId}`) is not a video device");
            }

            // The service result is returned unchanged to the caller, unlike the other methods,
            // which return true.
            var boundary = await videoDeviceService.AdjustPtzCalibrationPositionAsync(deviceId, moveMode);
            Logger.Info($"[{trace}]{nameof(VideoDevice)}.{nameof(AdjustPtzCalibrationPositionAsync)} success, boundary: {boundary}");
            return boundary;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]{nameof(VideoDevice)}.{nameof(AdjustPtzCalibrationPositionAsync)} error: {ex}");
            throw;
        }
    }
}
