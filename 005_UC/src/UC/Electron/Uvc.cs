/*
 * Bridges calls from JS, arriving through edge-js, to a UVC camera's DirectShow interfaces. Start
 * turns a device path into IAMCameraControl and IAMVideoProcAmp COM pointers and caches them per
 * path in CameraControls and VideoProcAmps. The pan, tilt and zoom methods then look up the cached
 * camera control by that same path and call NativeMethods to read or write one property. Start
 * must therefore run for a path before any getter or setter, or they throw. Each entry point tags
 * its log lines with a trace token, logs any failure and rethrows it so the JS side sees the
 * error.
 */
using UC.Common;
using UC.Common.Logging;
using UC.Model;
using Windows.Win32;
using Windows.Win32.Media.DirectShow;

namespace UC.Electron;

public partial class Uvc
{
    /// <summary>
    /// Flattens the native result into an anonymous object whose camelCase member names are what
    /// the JS caller reads. PropertyType goes over as its enum name string rather than a number.
    /// </summary>
    private static object ConvertToPropertyResponse(UvcPropertyValues result)
    {
        return new
        {
            propertyType = result.PropertyType.ToString(),
            isPropertySupported = result.IsPropertySupported,
            maxValue = result.MaxValue,
            minValue = result.MinValue,
            step = result.Step,
            currentValue = result.CurrentValue,
            defaultValue = result.DefaultValue,
            isAutoSetSupported = result.IsAutoSetSupported,
            isManualSetSupported = result.IsManualSetSupported,
            isCurrentAutoSet = result.IsCurrentAutoSet
        };
    }

    /// <summary>
    /// edge-js hands a JS object over as an ExpandoObject, where reading a member the caller left
    /// out throws; a missing or null isAuto means a manual set.
    /// </summary>
    private static bool IsAuto(object input)
    {
        // The unboxing to bool throws if the caller sent an isAuto that is not a boolean. For
        // example, {isAuto: true} yields true, while {} or {isAuto: null} yields false.
        return ((IDictionary<string, object?>)input).TryGetValue("isAuto", out var isAuto) && (bool)(isAuto ?? false);
    }

    public unsafe Task<object> Start(dynamic input)
    {
        var trace = TraceToken.Newest;
        // Both pointers start null so the finally block can tell which ones were acquired. If
        // camera control succeeds but video proc amp fails, only the first is released.
        IAMCameraControl* pCameraControl = null;
        IAMVideoProcAmp* pVideoProcAmp = null;
        try
        {
            // Reading devicePath throws when the caller left it out, and that exception is logged
            // and rethrown like any other.
            var devicePath = (string)input.devicePath;
            Logger.Info($"[{trace}]Uvc.Start, devicePath: {devicePath}");

            pCameraControl = NativeMethods.GetCameraControl(devicePath);

            // A zero pointer means the lookup failed, and throwing here lets finally release
            // whatever was already acquired.
            if ((nuint)pCameraControl == 0)
            {
                throw new InvalidOperationException("Failed to get camera control.");
            }

            pVideoProcAmp = NativeMethods.GetVideoProcAmp(devicePath);

            if ((nuint)pVideoProcAmp == 0)
            {
                throw new InvalidOperationException("Failed to get video proc amp.");
            }

            // Ownership of both pointers moves into the per-path maps. Calling Start again for the
            // same path overwrites the stored entry with the new pointer.
            CameraControls.AddOrUpdate(devicePath, (nint)pCameraControl, (k, v) => (nint)pCameraControl);
            VideoProcAmps.AddOrUpdate(devicePath, (nint)pVideoProcAmp, (k, v) => (nint)pVideoProcAmp);

            // Prevent release in finally block
            pCameraControl = null;
            pVideoProcAmp = null;

            Logger.Info($"[{trace}]Uvc.Start success");
            // The empty object only signals completion to JS and carries no data.
            return Task.FromResult<object>(new object());
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Uvc.Start error: {ex}");
            throw;
        }
        finally
        {
            // Non-zero here only when the method did not reach the hand-off to the maps above.
            if ((nuint)pCameraControl != 0)
            {
                pCameraControl->Release();
            }
            if ((nuint)pVideoProcAmp != 0)
            {
                pVideoProcAmp->Release();
            }
        }
    }

    public async Task<object> GetPanValues(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            var devicePath = (string)input.devicePath;
            Logger.Info($"[{trace}]Uvc.GetPanValues, devicePath: {devicePath}");

            // Pan, tilt and zoom all go through the camera-control pointer; VideoProcAmps is
            // filled by Start but not read by these methods.
            if (CameraControls.TryGetValue(devicePath, out var control))
            {
                var result = NativeMethods.GetCameraControlValues(control, CameraControlProperty.CameraControl_Pan, UvcPropertyType.CameraControlPan);
                Logger.Info($"[{trace}]Uvc.GetPanValues success, values: {result}");
                // Task.FromResult is already complete, so the await returns at once and the method
                // runs synchronously on the caller's thread.
                return await Task.FromResult(ConvertToPropertyResponse(result));
            }
            // Reached when Start has not stored this exact device path, including when Start
            // failed for it.
            throw new InvalidOperationException("Camera control not initialized. Please call Start method first.");
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Uvc.GetPanValues error: {ex}");
            // A bare throw keeps the original stack trace in the exception the JS side receives.
            throw;
        }
    }

    public async Task<object> SetPanValue(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            var devicePath = (string)input.devicePath;
            // value is read before IsAuto, so omitting it throws even when the caller asks for an
            // auto set.
            var value = (int)input.value;
            var isAuto = IsAuto((object)input);
            Logger.Info($"[{trace}]Uvc.SetPanValue, devicePath: {devicePath}, value: {value}, isAuto: {isAuto}");

            if (CameraControls.TryGetValue(devicePath, out var control))
            {
                NativeMethods.SetCameraControlValue(control, CameraControlProperty.CameraControl_Pan, value, isAuto);
                Logger.Info($"[{trace}]Uvc.SetPanValue success");
                // Returns a boxed true; a failure never returns false but surfaces as the rethrown
                // exception.
                return await Task.FromResult(true);
            }
            throw new InvalidOperationException("Camera control not initialized. Please call Start method first.");
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Uvc.SetPanValue error: {ex}");
            throw;
        }
    }

    public async Task<object> GetTiltValues(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            var devicePath = (string)input.devicePath;
            Logger.Info($"[{trace}]Uvc.GetTiltValues, devicePath: {devicePath}");

            if (CameraControls.TryGetValue(devicePath, out var control))
            {
                // Same lookup as pan, with the tilt property and its own UvcPropertyType tag for
                // the response.
                var result = NativeMethods.GetCameraControlValues(control, CameraControlProperty.CameraControl_Tilt, UvcPropertyType.CameraControlTilt);
                Logger.Info($"[{trace}]Uvc.GetTiltValues success, values: {result}");
                return await Task.FromResult(ConvertToPropertyResponse(result));
            }
            throw new InvalidOperationException("Camera control not initialized. Please call Start method first.");
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Uvc.GetTiltValues error: {ex}");
            throw;
        }
    }

    public async Task<object> SetTiltValue(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            var devicePath = (string)input.devicePath;
            var value = (int)input.value;
            var isAuto = IsAuto((object)input);
            Logger.Info($"[{trace}]Uvc.SetTiltValue, devicePath: {devicePath}, value: {value}, isAuto: {isAuto}");

            if (CameraControls.TryGetValue(devicePath, out var control))
            {
                // Writes tilt through the same cached camera-control pointer, passing the value
                // and auto flag on unchanged.
                NativeMethods.SetCameraControlValue(control, CameraControlProperty.CameraControl_Tilt, value, isAuto);
                Logger.Info($"[{trace}]Uvc.SetTiltValue success");
                return await Task.FromResult(true);
            }
            throw new InvalidOperationException("Camera control not initialized. Please call Start method first.");
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Uvc.SetTiltValue error: {ex}");
            throw;
        }
    }

    public async Task<object> GetZoomValues(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            var devicePath = (string)input.devicePath;
            Logger.Info($"[{trace}]Uvc.GetZoomValues, devicePath: {devicePath}");

            if (CameraControls.TryGetValue(devicePath, out var control))
            {
                // Zoom is read through the same camera-control pointer as pan and tilt, tagged as
                // CameraControlZoom in the response.
                var result = NativeMethods.GetCameraControlValues(control, CameraControlProperty.CameraControl_Zoom, UvcPropertyType.CameraControlZoom);
                Logger.Info($"[{trace}]Uvc.GetZoomValues success, values: {result}");
                return await Task.FromResult(ConvertToPropertyResponse(result));
            }
            throw new InvalidOperationException("Camera control not initialized. Please call Start method first.");
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Uvc.GetZoomValues error: {ex}");
            throw;
        }
    }
}
