/*
 * Exposes iris, focus, brightness and contrast controls of UVC cameras to callers that pass a
 * dynamic input carrying a devicePath and, for setters, a value and an auto flag. Each method
 * looks up a per-device interface by that path, from CameraControls for iris and focus or from
 * VideoProcAmps for brightness and contrast, and delegates the read or write to NativeMethods.
 * Getters convert the native values with ConvertToPropertyResponse, and setters return true. If
 * the path has no entry, the method throws, and the message tells the caller to call Start first.
 * Every method logs its start, success or error under one trace token and rethrows failures after
 * logging them.
 */
using System.Collections.Concurrent;
using UC.Common;
using UC.Common.Logging;
using UC.Model;
using Windows.Win32.Media.DirectShow;

namespace UC.Electron;

public partial class Uvc
{
    /// <summary>
    /// Reads devicePath, value and the auto flag from the dynamic input inside the try, so a
    /// missing or non-convertible field is logged and rethrown like any other failure.
    /// </summary>
    public async Task<object> SetIrisValue(dynamic input)
    {
        // Captured once at entry so the start, success and error log lines of this one call carry
        // the same token.
        var trace = TraceToken.Newest;
        try
        {
            string devicePath = (string)(input.devicePath);
            int value = (int)(input.value);
            bool isAuto = IsAuto(input);
            
            Logger.Info($"[{trace}]Uvc.SetIrisValue, devicePath: {devicePath}, value: {value}, isAuto: {isAuto}");
            
            if (CameraControls.TryGetValue(devicePath, out var cameraControl))
            {
                // The value and auto flag are forwarded unchanged; nothing here checks the value
                // against the property's range, so any limiting is left to the native call or the
                // device.
                NativeMethods.SetCameraControlValue(cameraControl, CameraControlProperty.CameraControl_Iris, value, isAuto);
                Logger.Info($"[{trace}]Uvc.SetIrisValue success");
                // No real asynchronous work happens: the method runs synchronously and awaiting a
                // completed task just yields true, boxed as object for the caller.
                return await Task.FromResult(true);
            }
            else
            {
                // Thrown inside the try, so the catch below logs this case before it propagates.
                throw new InvalidOperationException("Camera control not initialized. Please call Start method first.");
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Uvc.SetIrisValue error: {ex}");
            // A bare throw keeps the original exception and its stack trace for the caller.
            throw;
        }
    }

    // Focus methods
    public async Task<object> GetFocusValues(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string devicePath = (string)(input.devicePath);
            
            Logger.Info($"[{trace}]Uvc.GetFocusValues, devicePath: {devicePath}");
            
            if (CameraControls.TryGetValue(devicePath, out var cameraControl))
            {
                // Focus is read from the camera-control interface, unlike brightness
                // and contrast, which come from the video proc amp.
                UvcPropertyValues values = NativeMethods.GetCameraControlValues(cameraControl, CameraControlProperty.CameraControl_Focus, UvcPropertyType.CameraControlFocus);
                Logger.Info($"[{trace}]Uvc.GetFocusValues success, values: {values}");
                // The same ConvertToPropertyResponse conversion is used by the brightness and
                // contrast getters, so all three getters hand back the same response shape.
                return await Task.FromResult<object>(ConvertToPropertyResponse(values));
            }
            else
            {
                throw new InvalidOperationException("Camera control not initialized. Please call Start method first.");
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Uvc.GetFocusValues error: {ex}");
            throw;
        }
    }

    public async Task<object> SetFocusValue(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string devicePath = (string)(input.devicePath);
            int value = (int)(input.value);
            bool isAuto = IsAuto(input);
            
            Logger.Info($"[{trace}]Uvc.SetFocusValue, devicePath: {devicePath}, value: {value}, isAuto: {isAuto}");
            
            if (CameraControls.TryGetValue(devicePath, out var cameraControl))
            {
                // Identical to the iris setter apart from the property id; both go through the
                // camera-control interface.
                NativeMethods.SetCameraControlValue(cameraControl, CameraControlProperty.CameraControl_Focus, value, isAuto);
                Logger.Info($"[{trace}]Uvc.SetFocusValue success");
                return await Task.FromResult(true);
            }
            else
            {
                throw new InvalidOperationException("Camera control not initialized. Please call Start method first.");
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Uvc.SetFocusValue error: {ex}");
            throw;
        }
    }

    // Brightness methods
    public async Task<object> GetBrightnessValues(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string devicePath = (string)(input.devicePath);
            
            Logger.Info($"[{trace}]Uvc.GetBrightnessValues, devicePath: {devicePath}");
            
            // Brightness and contrast use the separate VideoProcAmps lookup, so the device path
            // must be registered there; an entry in CameraControls alone is not enough.
            if (VideoProcAmps.TryGetValue(devicePath, out var videoProcAmp))
            {
                UvcPropertyValues values = NativeMethods.GetVideoProcAmpValues(videoProcAmp, VideoProcAmpProperty.VideoProcAmp_Brightness, UvcPropertyType.VideoProcAmpBrightness);
                Logger.Info($"[{trace}]Uvc.GetBrightnessValues success, values: {values}");
                return await Task.FromResult<object>(ConvertToPropertyResponse(values));
            }
            else
            {
                throw new InvalidOperationException("Video proc amp not initialized. Please call Start method first.");
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Uvc.GetBrightnessValues error: {ex}");
            throw;
        }
    }

    public async Task<object> SetBrightnessValue(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string devicePath = (string)(input.devicePath);
            int value = (int)(input.value);
            bool isAuto = IsAuto(input);
            
            Logger.Info($"[{trace}]Uvc.SetBrightnessValue, devicePath: {devicePath}, value: {value}, isAuto: {isAuto}");
            
            if (VideoProcAmps.TryGetValue(devicePath, out var videoProcAmp))
            {
                // As with the camera-control setters, the value and auto flag go to the native
                // call unchecked.
                NativeMethods.SetVideoProcAmpValue(videoProcAmp, VideoProcAmpProperty.VideoProcAmp_Brightness, value, isAuto);
                Logger.Info($"[{trace}]Uvc.SetBrightnessValue success");
                return await Task.FromResult(true);
            }
            else
            {
                throw new InvalidOperationException("Video proc amp not initialized. Please call Start method first.");
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Uvc.SetBrightnessValue error: {ex}");
            throw;
        }
    }

    // Contrast methods
    public async Task<object> GetContrastValues(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string devicePath = (string)(input.devicePath);
            
            Logger.Info($"[{trace}]Uvc.GetContrastValues, devicePath: {devicePath}");
            
            if (VideoProcAmps.TryGetValue(devicePath, out var videoProcAmp))
            {
                // Same read path as brightness, differing only in the property id and type tag
                // passed to the native call.
                UvcPropertyValues values = NativeMethods.GetVideoProcAmpValues(videoProcAmp, VideoProcAmpProperty.VideoProcAmp_Contrast, UvcPropertyType.VideoProcAmpContrast);
                Logger.Info($"[{trace}]Uvc.GetContrastValues success, values: {values}");
                return await Task.FromResult<object>(ConvertToPropertyResponse(values));
            }
            else
            {
                // Raised when the path is absent from VideoProcAmps, even if camera-control
                // properties for the same device work.
                throw new InvalidOperationException("Video proc amp not initialized. Please call Start method first.");
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Uvc.GetContrastValues error: {ex}");
            throw;
        }
    }
}
