/*
 * Reads and writes UVC camera image controls for one device at a time: white balance (set only),
 * backlight compensation and gain (get and set), and powerline frequency (get only). Each method
 * takes a dynamic input, reads devicePath and, for setters, value plus the auto flag, then looks
 * up that device's video proc amp in the shared VideoProcAmps map. It then passes the handle to
 * NativeMethods with a VideoProcAmpProperty. Getters shape the result through
 * ConvertToPropertyResponse, while setters return true. A device path must already have an entry
 * in VideoProcAmps, or every call for it fails.
 */
using System;
using System.Threading.Tasks;
using UC.Model;
using UC.Common;
using UC.Common.Logging;
using Windows.Win32.Media.DirectShow;

namespace UC.Electron;

public partial class Uvc
{
    /// <summary>
    /// Set UVC white balance value
    /// </summary>
    /// <param name="input">{devicePath,value,isAuto}</param>
    public async Task<object> SetWhiteBalanceValue(dynamic input)
    {
        // The token is taken before the try so the catch block can tag its error log with the same
        // trace as the entry log.
        var trace = TraceToken.Newest;
        try
        {
            // Members are read from a dynamic object, so a missing or wrongly typed devicePath or
            // value fails at run time inside the try and reaches the error log.
            string devicePath = input.devicePath;
            int value = input.value;
            bool isAuto = IsAuto(input);
            Logger.Info($"[{trace}]Uvc.SetWhiteBalanceValue, devicePath: {devicePath}, value: {value}, isAuto: {isAuto}");
            // The lookup succeeds only for device paths already registered in VideoProcAmps, and
            // the key must match exactly.
            if (VideoProcAmps.TryGetValue(devicePath, out var vpa))
            {
                // Both the value and isAuto are handed to the native setter in one call, so the
                // value is sent even when auto mode is requested.
                NativeMethods.SetVideoProcAmpValue(vpa, VideoProcAmpProperty.VideoProcAmp_WhiteBalance, value, isAuto);
                Logger.Info($"[{trace}]Uvc.SetWhiteBalanceValue success");
                // All the work above is synchronous, so awaiting an already-completed task just
                // wraps true as the Task<object> result.
                return await Task.FromResult(true);
            }
            else
            {
                // This throw is caught by the catch below, logged with the trace token, and then
                // rethrown to the caller.
                throw new InvalidOperationException("Video proc amp not initialized. Please call Start method first.");
            }
        }
        catch (Exception x)
        {
            Logger.Error($"[{trace}]Uvc.SetWhiteBalanceValue error: {x}");
            // A bare throw rethrows the original exception with its stack trace, so callers see
            // the native or binder failure rather than a wrapped one.
            throw;
        }
    }
    /// <summary>
    /// Get UVC backlight compensation values
    /// </summary>
    /// <param name="input">{devicePath}</param>
    public async Task<object> GetBacklightCompensationValues(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string devicePath = input.devicePath;
            Logger.Info($"[{trace}]Uvc.GetBacklightCompensationValues, devicePath: {devicePath}");
            if (VideoProcAmps.TryGetValue(devicePath, out var vpa))
            {
                // The property id selects the control to query, and the UvcPropertyType tag goes
                // with it into the returned values.
                var values = NativeMethods.GetVideoProcAmpValues(vpa, VideoProcAmpProperty.VideoProcAmp_BacklightCompensation, UvcPropertyType.VideoProcAmpBacklightCompensation);
                // The values are written into the log through their string form.
                Logger.Info($"[{trace}]Uvc.GetBacklightCompensationValues success, values: {values}");
                // The native result is converted before returning, so callers get the
                // property-response shape rather than the raw values.
                return await Task.FromResult<object>(ConvertToPropertyResponse(values));
            }
            else
            {
                throw new InvalidOperationException("Video proc amp not initialized. Please call Start method first.");
            }
        }
        catch (Exception x)
        {
            Logger.Error($"[{trace}]Uvc.GetBacklightCompensationValues error: {x}");
            throw;
        }
    }
    /// <summary>
    /// Set UVC backlight compensation value
    /// </summary>
    /// <param name="input">{devicePath,value,isAuto}</param>
    public async Task<object> SetBacklightCompensationValue(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string devicePath = input.devicePath;
            int value = input.value;
            bool isAuto = IsAuto(input);
            Logger.Info($"[{trace}]Uvc.SetBacklightCompensationValue, devicePath: {devicePath}, value: {value}, isAuto: {isAuto}");
            // The same lookup and error path as the white balance setter applies here; only the
            // property id differs.
            if (VideoProcAmps.TryGetValue(devicePath, out var vpa))
            {
                NativeMethods.SetVideoProcAmpValue(vpa, VideoProcAmpProperty.VideoProcAmp_BacklightCompensation, value, isAuto);
                Logger.Info($"[{trace}]Uvc.SetBacklightCompensationValue success");
                return await Task.FromResult(true);
            }
            else
            {
                throw new InvalidOperationException("Video proc amp not initialized. Please call Start method first.");
            }
        }
        catch (Exception x)
        {
            Logger.Error($"[{trace}]Uvc.SetBacklightCompensationValue error: {x}");
            throw;
        }
    }
    /// <summary>
    /// Get UVC gain values
    /// </summary>
    /// <param name="input">{devicePath}</param>
    public async Task<object> GetGainValues(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string devicePath = input.devicePath;
            Logger.Info($"[{trace}]Uvc.GetGainValues, devicePath: {devicePath}");
            if (VideoProcAmps.TryGetValue(devicePath, out var vpa))
            {
                // Gain is read the same way as backlight compensation, with its own property id
                // and type tag.
                var values = NativeMethods.GetVideoProcAmpValues(vpa, VideoProcAmpProperty.VideoProcAmp_Gain, UvcPropertyType.VideoProcAmpGain);
                Logger.Info($"[{trace}]Uvc.GetGainValues success, values: {values}");
                return await Task.FromResult<object>(ConvertToPropertyResponse(values));
            }
            else
            {
                throw new InvalidOperationException("Video proc amp not initialized. Please call Start method first.");
            }
        }
        catch (Exception x)
        {
            Logger.Error($"[{trace}]Uvc.GetGainValues error: {x}");
            throw;
        }
    }
    /// <summary>
    /// Set UVC gain value
    /// </summary>
    /// <param name="input">{devicePath,value,isAuto}</param>
    public async Task<object> SetGainValue(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string devicePath = input.devicePath;
            int value = input.value;
            bool isAuto = IsAuto(input);
            Logger.Info($"[{trace}]Uvc.SetGainValue, devicePath: {devicePath}, value: {value}, isAuto: {isAuto}");
            // If the device is unknown, nothing is sent to the camera, and the exception below is
            // logged and rethrown.
            if (VideoProcAmps.TryGetValue(devicePath, out var vpa))
            {
                NativeMethods.SetVideoProcAmpValue(vpa, VideoProcAmpProperty.VideoProcAmp_Gain, value, isAuto);
                Logger.Info($"[{trace}]Uvc.SetGainValue success");
                return await Task.FromResult(true);
            }
            else
            {
                throw new InvalidOperationException("Video proc amp not initialized. Please call Start method first.");
            }
        }
        catch (Exception x)
        {
            Logger.Error($"[{trace}]Uvc.SetGainValue error: {x}");
            throw;
        }
    }
    /// <summary>
    /// Get UVC powerline frequency values. UVC.KSPROPERTY_VIDEOPROCAMP_POWERLINE_FREQUENCY
    /// </summary>
    /// <param name="input">{devicePath}</param>
    public async Task<object> GetPowerlineFrequencyValues(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string devicePath = input.devicePath;
            Logger.Info($"[{trace}]Uvc.GetPowerlineFrequencyValues, devicePath: {devicePath}");
            if (VideoProcAmps.TryGetValue(devicePath, out var vpa))
            {
                // Here the property id is written as a numeric cast to VideoProcAmpProperty rather
                // than a named member, so it must be kept in step with the UvcPropertyType tag
                // passed beside it.
                var values = NativeMethods.GetVideoProcAmpValues(vpa, (VideoProcAmpProperty)13, UvcPropertyType.VideoProcAmpPowerlineFrequency);
                Logger.Info($"[{trace}]Uvc.GetPowerlineFrequencyValues success, values: {values}");
                return await Task.FromResult<object>(ConvertToPropertyResponse(values));
            }
            else
            {
                throw new InvalidOperationException("Video proc amp not initialized. Please call Start method first.");
            }
        }
        catch (Exception x)
        {
            Logger.Error($"[{trace}]Uvc.GetPowerlineFrequencyValues error: {x}");
            throw;
        }
    }
}
