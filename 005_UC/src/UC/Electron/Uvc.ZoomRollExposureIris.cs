/*
 * Gets and sets the zoom, roll, exposure and iris controls of a camera identified by its device
 * path, taking loosely typed input objects. Each method looks up the device's camera-control
 * handle in the shared CameraControls dictionary, so an entry for that path must already exist. It
 * then calls NativeMethods to read or write one DirectShow CameraControlProperty. Setters pass the
 * value and the auto flag through and return true, while getters convert the native result with
 * ConvertToPropertyResponse. Every failure is logged under the call's trace token and rethrown to
 * the caller.
 */
using UC.Common;
using UC.Common.Logging;
using UC.Model;
using Windows.Win32.Media.DirectShow;

namespace UC.Electron;

public partial class Uvc
{
    public async Task<object> SetZoomValue(dynamic input)
    {
        // Declared outside the try so the catch block can tag its error log with the same token as
        // the entry log.
        var trace = TraceToken.Newest;
        try
        {
            string devicePath = input.devicePath;
            // The dynamic member is converted to int at runtime, so a missing member or a value
            // with no implicit int conversion throws a RuntimeBinderException, which the catch
            // below logs and rethrows.
            int value = input.value;
            bool isAuto = IsAuto(input);

            Logger.Info($"[{trace}]Uvc.SetZoomValue, devicePath: {devicePath}, value: {value}, isAuto: {isAuto}");

            // A path with no entry is treated as an uninitialised device rather than a silent
            // no-op.
            if (CameraControls.TryGetValue(devicePath, out var cameraControl))
            {
                // The auto flag goes along with the value, so the same call can either fix the
                // zoom at a value or switch the control to automatic mode.
                NativeMethods.SetCameraControlValue(cameraControl, CameraControlProperty.CameraControl_Zoom, value, isAuto);
                Logger.Info($"[{trace}]Uvc.SetZoomValue success");
                // The work above is synchronous, so awaiting an already completed task just yields
                // the boxed true.
                return await Task.FromResult(true);
            }
            else
            {
                // This is thrown inside the try, so it is logged by the catch below like any
                // native failure.
                throw new InvalidOperationException("Camera control not initialized. Please call Start method first.");
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Uvc.SetZoomValue error: {ex}");
            // A bare rethrow keeps the original stack trace for the caller.
            throw;
        }
    }

    public async Task<object> GetRollValues(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            // The explicit cast binds at runtime just as the setters' typed assignments do, so a
            // missing devicePath member fails here.
            var devicePath = (string)input.devicePath;
            Logger.Info($"[{trace}]Uvc.GetRollValues, devicePath: {devicePath}");
            if (CameraControls.TryGetValue(devicePath, out var cameraControl))
            {
                // The DirectShow property and the UvcPropertyType tag must name the same control,
                // since the tag travels with the values that are read.
                UvcPropertyValues values = NativeMethods.GetCameraControlValues(cameraControl, CameraControlProperty.CameraControl_Roll, UvcPropertyType.CameraControlRoll);
                
                Logger.Info($"[{trace}]Uvc.GetRollValues success, values: {values}");
                // The converted response is returned as object to match the loosely typed
                // signature shared by every method here.
                return await Task.FromResult<object>(ConvertToPropertyResponse(values));
            }
            else
            {
                throw new InvalidOperationException("Camera control not initialized. Please call Start method first.");
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Uvc.GetRollValues error: {ex}");
            throw;
        }
    }

    public async Task<object> SetRollValue(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string devicePath = input.devicePath;
            int value = input.value;
            // The auto flag is read the same way as in the other setters, so a roll request can
            // also switch the control to automatic mode.
            bool isAuto = IsAuto(input);

            Logger.Info($"[{trace}]Uvc.SetRollValue, devicePath: {devicePath}, value: {value}, isAuto: {isAuto}");
            if (CameraControls.TryGetValue(devicePath, out var cameraControl))
            {
                // Writes the roll control, following the same handle lookup and error path as
                // zoom.
                NativeMethods.SetCameraControlValue(cameraControl, CameraControlProperty.CameraControl_Roll, value, isAuto);
                Logger.Info($"[{trace}]Uvc.SetRollValue success");
                return await Task.FromResult(true);
            }
            else
            {
                throw new InvalidOperationException("Camera control not initialized. Please call Start method first.");
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Uvc.SetRollValue error: {ex}");
            throw;
        }
    }

    public async Task<object> GetExposureValues(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            var devicePath = (string)input.devicePath;
            Logger.Info($"[{trace}]Uvc.GetExposureValues, devicePath: {devicePath}");
            if (CameraControls.TryGetValue(devicePath, out var cameraControl))
            {
                // Reads the exposure control with the same property and tag pairing rule as roll.
                UvcPropertyValues values = NativeMethods.GetCameraControlValues(cameraControl, CameraControlProperty.CameraControl_Exposure, UvcPropertyType.CameraControlExposure);

                Logger.Info($"[{trace}]Uvc.GetExposureValues success, values: {values}");
                return await Task.FromResult<object>(ConvertToPropertyResponse(values));
            }
            else
            {
                throw new InvalidOperationException("Camera control not initialized. Please call Start method first.");
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Uvc.GetExposureValues error: {ex}");
            throw;
        }
    }

    public async Task<object> SetExposureValue(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string devicePath = input.devicePath;
            int value = input.value;
            bool isAuto = IsAuto(input);

            Logger.Info($"[{trace}]Uvc.SetExposureValue, devicePath: {devicePath}, value: {value}, isAuto: {isAuto}");

            if (CameraControls.TryGetValue(devicePath, out var cameraControl))
            {
                // Writes exposure with the caller's value and auto flag, unchanged.
                NativeMethods.SetCameraControlValue(cameraControl, CameraControlProperty.CameraControl_Exposure, value, isAuto);
                Logger.Info($"[{trace}]Uvc.SetExposureValue success");
                return await Task.FromResult(true);
            }
            else
            {
                throw new InvalidOperationException("Camera control not initialized. Please call Start method first.");
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Uvc.SetExposureValue error: {ex}");
            throw;
        }
    }

    public async Task<object> GetIrisValues(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            var devicePath = (string)input.devicePath;
            Logger.Info($"[{trace}]Uvc.GetIrisValues, devicePath: {devicePath}");
            if (CameraControls.TryGetValue(devicePath, out var cameraControl))
            {
                // Reads the iris control. The Iris property and tag pair must stay in step here
                // too.
                UvcPropertyValues values = NativeMethods.GetCameraControlValues(cameraControl, CameraControlProperty.CameraControl_Iris, UvcPropertyType.CameraControlIris);

                Logger.Info($"[{trace}]Uvc.GetIrisValues success, values: {values}");
                return await Task.FromResult<object>(ConvertToPropertyResponse(values));
            }
            else
            {
                throw new InvalidOperationException("Camera control not initialized. Please call Start method first.");
            }
        }
        catch (Exception ex)
        {
            // Logs the error under the same trace token as the entry log before the exception is
            // rethrown.
            Logger.Error($"[{trace}]Uvc.GetIrisValues error: {ex}");
            throw;
        }
    }
}
