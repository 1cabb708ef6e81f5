/*
 * Runs three device operations for a caller that passes a dynamic input object. Each method reads
 * the device id (and, for one operation, a host name) from that input and looks the device's
 * service up through DeviceManager. It refuses any device whose service does not implement
 * IRv1126DeviceService, then delegates to that service. Start and success are logged under one
 * trace token, and any exception is logged with that token and rethrown.
 */
using System;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Logging;
using UC.Core;
using UC.Core.Sytazo.Console;

namespace UC.Electron;

public class Rv1126Device
{
    public async Task<object> ResetLogAsync(dynamic input)
    {
        // The token is taken before the try so the catch block logs under the same token as the
        // start message.
        var trace = TraceToken.Newest;
        try
        {
            // Member access on dynamic is resolved at run time, so a missing or non-string
            // deviceId throws inside the try and is logged like any other failure.
            string deviceId = input.deviceId;
            Logger.Info($"[{trace}]Rv1126Device.ResetLogAsync, device: {deviceId}");

            // The `as` cast yields null both when no service is found and when the service is of
            // another kind, so both cases raise the same exception.
            var deviceService = DeviceManager.GetDeviceService(deviceId) as IRv1126DeviceService;
            if (deviceService == null)
            {
                throw new Exception($"This device(`{deviceId}`) is not a RV1126 device");
            }

            await deviceService.ResetLogAsync(deviceId);

            Logger.Info($"[{trace}]Rv1126Device.ResetLogAsync success");

            return true;
        }
        catch (Exception e)
        {
            Logger.Error($"[{trace}]Rv1126Device.ResetLogAsync error: {e}");
            // A bare throw keeps the original stack trace, so the caller gets the exception
            // unchanged after it has been logged.
            throw;
        }
    }

    public async Task<object> GetPinCodeAsync(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string deviceId = input.deviceId;
            Logger.Info($"[{trace}]Rv1126Device.GetPinCodeAsync, device: {deviceId}");

            var deviceService = DeviceManager.GetDeviceService(deviceId) as IRv1126DeviceService;
            if (deviceService == null)
            {
                throw new Exception($"This device(`{deviceId}`) is not a RV1126 device");
            }

            string pinCode = await deviceService.GetPinCodeAsync(deviceId);

            Logger.Info($"[{trace}]Rv1126Device.GetPinCodeAsync success");
            // The service's string is returned boxed as object without any check, so a null pin
            // code reaches the caller as null.
            return pinCode;
        }
        catch (Exception e)
        {
            Logger.Error($"[{trace}]Rv1126Device.GetPinCodeAsync error: {e}");
            throw;
        }
    }

    public async Task<object> SetMiracastHostNameAsync(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string deviceId = input.deviceId;
            // The host name is not checked here, so a null or empty value goes to the service as
            // given.
            string hostName = input.hostName;
            Logger.Info($"[{trace}]Rv1126Device.SetMiracastHostNameAsync, device: {deviceId}, hostName: {hostName}");

            var deviceService = DeviceManager.GetDeviceService(deviceId) as IRv1126DeviceService;
            if (deviceService == null)
            {
                throw new Exception($"This device(`{deviceId}`) is not a RV1126 device");
            }

            await deviceService.SetMiracastHostNameAsync(deviceId, hostName);

            Logger.Info($"[{trace}]Rv1126Device.SetMiracastHostNameAsync success");
            return true;
        }
        catch (Exception e)
        {
            Logger.Error($"[{trace}]Rv1126Device.SetMiracastHostNameAsync error: {e}");
            throw;
        }
    }
}
