/*
 * Reads and writes the contrast, hue, saturation and sharpness image properties of a video device
 * chosen by its device path. Every method follows the same path: it reads fields from the dynamic
 * input, logs them under one trace token, then looks up the per-device handle in VideoProcAmps.
 * Setters pass the value and auto flag to NativeMethods.SetVideoProcAmpValue and return true.
 * Getters call NativeMethods.GetVideoProcAmpValues and shape the result with
 * ConvertToPropertyResponse. The handle must already be in VideoProcAmps, which the error message
 * says Start provides; any failure is logged and rethrown.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Logging;
using Windows.Win32.Media.DirectShow;
using UC.Model;

namespace UC.Electron;

public partial class Uvc
{
    /// <summary>
    /// 设置对比度值
    /// </summary>
    /// <param name="input">包含设备路径、对比度值和自动调节标志的对象</param>
    /// <returns>设置是否成功</returns>
    public async Task<object> SetContrastValue(dynamic input)
    {
        // The trace is read once, so the entry, success and error log lines of one call all carry
        // the same token and can be matched up.
        var trace = TraceToken.Newest;
        try
        {
            // These fields are bound at run time, so a missing devicePath or value fails here and
            // is handled by the catch below like any other error.
            string devicePath = input.devicePath;
            // A value that cannot be implicitly converted to int fails the runtime binding instead
            // of being truncated, so a fractional value such as 12.5 is rejected rather than sent
            // as 12.
            int value = input.value;
            // IsAuto reads the auto-adjust flag from the input. The flag is passed to the native
            // setter along with the value, and no range check is done on either here.
            bool isAuto = IsAuto(input);

            Logger.Info($"[{trace}]Uvc.SetContrastValue, devicePath: {devicePath}, value: {value}, isAuto: {isAuto}");

            // A device path is found only if an entry was added for it earlier. Without a match,
            // nothing is sent to the device.
            if (VideoProcAmps.TryGetValue(devicePath, out var videoProcAmp))
            {
                NativeMethods.SetVideoProcAmpValue(videoProcAmp, VideoProcAmpProperty.VideoProcAmp_Contrast, value, isAuto);
                Logger.Info($"[{trace}]Uvc.SetContrastValue success");
                // Task.FromResult is already completed, so the method runs synchronously and
                // returns a boxed true through the object-typed task.
                return await Task.FromResult(true);
            }
            else
            {
                // This is thrown inside the try, so it is logged by the catch below before it
                // reaches the caller.
                throw new InvalidOperationException("Video proc amp not initialized. Please call Start method first.");
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Uvc.SetContrastValue error: {ex}");
            // A bare throw rethrows the original exception with its stack trace intact, so callers
            // see the real source of a native or binding failure.
            throw;
        }
    }

    /// <summary>
    /// 获取色相值
    /// </summary>
    /// <param name="input">包含设备路径的对象</param>
    /// <returns>色相属性值和范围信息</returns>
    public async Task<object> GetHueValues(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string devicePath = input.devicePath;
            Logger.Info($"[{trace}]Uvc.GetHueValues, devicePath: {devicePath}");

            if (VideoProcAmps.TryGetValue(devicePath, out var videoProcAmp))
            {
                // The UvcPropertyType tag travels with the values, so the response can say which
                // property it describes.
                var values = NativeMethods.GetVideoProcAmpValues(videoProcAmp, VideoProcAmpProperty.VideoProcAmp_Hue, UvcPropertyType.VideoProcAmpHue);
                Logger.Info($"[{trace}]Uvc.GetHueValues success, values: {values}");
                // ConvertToPropertyResponse turns the native result into the object the caller
                // gets, described as the hue value with its range information.
                return await Task.FromResult<object>(ConvertToPropertyResponse(values));
            }
            else
            {
                throw new InvalidOperationException("Video proc amp not initialized. Please call Start method first.");
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Uvc.GetHueValues error: {ex}");
            throw;
        }
    }

    /// <summary>
    /// 设置色相值
    /// </summary>
    /// <param name="input">包含设备路径、色相值和自动调节标志的对象</param>
    /// <returns>设置是否成功</returns>
    public async Task<object> SetHueValue(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string devicePath = input.devicePath;
            int value = input.value;
            bool isAuto = IsAuto(input);

            Logger.Info($"[{trace}]Uvc.SetHueValue, devicePath: {devicePath}, value: {value}, isAuto: {isAuto}");

            if (VideoProcAmps.TryGetValue(devicePath, out var videoProcAmp))
            {
                // Hue uses the same set path as contrast, and only the VideoProcAmpProperty
                // selector changes.
                NativeMethods.SetVideoProcAmpValue(videoProcAmp, VideoProcAmpProperty.VideoProcAmp_Hue, value, isAuto);
                Logger.Info($"[{trace}]Uvc.SetHueValue success");
                return await Task.FromResult(true);
            }
            else
            {
                throw new InvalidOperationException("Video proc amp not initialized. Please call Start method first.");
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Uvc.SetHueValue error: {ex}");
            throw;
        }
    }

    /// <summary>
    /// 获取饱和度值
    /// </summary>
    /// <param name="input">包含设备路径的对象</param>
    /// <returns>饱和度属性值和范围信息</returns>
    public async Task<object> GetSaturationValues(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string devicePath = input.devicePath;
            Logger.Info($"[{trace}]Uvc.GetSaturationValues, devicePath: {devicePath}");

            if (VideoProcAmps.TryGetValue(devicePath, out var videoProcAmp))
            {
                // Saturation pairs VideoProcAmp_Saturation with VideoProcAmpSaturation. A
                // mismatched pair here would mislabel the values returned to the caller.
                var values = NativeMethods.GetVideoProcAmpValues(videoProcAmp, VideoProcAmpProperty.VideoProcAmp_Saturation, UvcPropertyType.VideoProcAmpSaturation);
                Logger.Info($"[{trace}]Uvc.GetSaturationValues success, values: {values}");
                return await Task.FromResult<object>(ConvertToPropertyResponse(values));
            }
            else
            {
                throw new InvalidOperationException("Video proc amp not initialized. Please call Start method first.");
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Uvc.GetSaturationValues error: {ex}");
            throw;
        }
    }

    /// <summary>
    /// 设置饱和度值
    /// </summary>
    /// <param name="input">包含设备路径、饱和度值和自动调节标志的对象</param>
    /// <returns>设置是否成功</returns>
    public async Task<object> SetSaturationValue(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string devicePath = input.devicePath;
            int value = input.value;
            bool isAuto = IsAuto(input);

            Logger.Info($"[{trace}]Uvc.SetSaturationValue, devicePath: {devicePath}, value: {value}, isAuto: {isAuto}");

            if (VideoProcAmps.TryGetValue(devicePath, out var videoProcAmp))
            {
                // A failure inside the native setter skips the success log and goes straight to
                // the error log and rethrow.
                NativeMethods.SetVideoProcAmpValue(videoProcAmp, VideoProcAmpProperty.VideoProcAmp_Saturation, value, isAuto);
                Logger.Info($"[{trace}]Uvc.SetSaturationValue success");
                return await Task.FromResult(true);
            }
            else
            {
                throw new InvalidOperationException("Video proc amp not initialized. Please call Start method first.");
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Uvc.SetSaturationValue error: {ex}");
            throw;
        }
    }

    /// <summary>
    /// 获取锐度值
    /// </summary>
    /// <param name="input">包含设备路径的对象</param>
    /// <returns>锐度属性值和范围信息</returns>
    public async Task<object> GetSharpnessValues(dynamic input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string devicePath = input.devicePath;
            Logger.Info($"[{trace}]Uvc.GetSharpnessValues, devicePath: {devicePath}");

            if (VideoProcAmps.TryGetValue(devicePath, out var videoProcAmp))
            {
                // Sharpness is read through the same video proc amp interface as hue and
                // saturation, with its own selector and type tag.
                var values = NativeMethods.GetVideoProcAmpValues(videoProcAmp, VideoProcAmpProperty.VideoProcAmp_Sharpness, UvcPropertyType.VideoProcAmpSharpness);
                Logger.Info($"[{trace}]Uvc.GetSharpnessValues success, values: {values}");
                return await Task.FromResult<object>(ConvertToPropertyResponse(values));
            }
            else
            {
                throw new InvalidOperationException("Video proc amp not initialized. Please call Start method first.");
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]Uvc.GetSharpnessValues error: {ex}");
            // As in every method here, the exception is logged with its full details and then
            // passed on to the caller unchanged.
            throw;
        }
    }
}
