/*
 * Reads and writes four camera video-processing-amplifier properties (sharpness, gamma, color
 * enable and white balance) from a loosely typed input object carrying devicePath and, for
 * setters, value. Each method looks up the native video proc amp pointer stored for the device
 * path in the shared VideoProcAmps map and passes it to NativeMethods to get or set one
 * VideoProcAmpProperty. Getters wrap the native result with ConvertToPropertyResponse, and setters
 * return true. A device path missing from the map raises InvalidOperationException, whose message
 * tells the caller to call Start first. All failures are logged under one trace token per call and
 * rethrown.
 */
using System.Collections.Concurrent;

using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.Media.MediaFoundation;

using UC.Byod;
using UC.Common;
using UC.Common.Logging;
using UC.Model;
using UC.CoreAudio;

using Windows.Win32.Media.DirectShow;

namespace UC.Electron
{
    public partial class Uvc
    {
        /// <summary>
        /// Sets sharpness; devicePath and value are read through dynamic binding, so a missing
        /// member fails at runtime inside the try and is logged and rethrown like any other error.
        /// </summary>
        public async Task<object> SetSharpnessValue(object input)
        {
            // Taken once at entry so the start, success and error log lines of this call share the
            // same token.
            var trace = TraceToken.Newest;
            try
            {
                var devicePath = (string)((dynamic)input).devicePath;
                var value = (int)((dynamic)input).value;
                // The flag from IsAuto is passed with the value, so the setter can hand the
                // property to automatic control rather than only fixing a number.
                var isAuto = IsAuto(input);
                
                Logger.Info($"[{trace}]Uvc.SetSharpnessValue, devicePath: {devicePath}, value: {value}, isAuto: {isAuto}");
                // The pointer exists only after the device path was registered in VideoProcAmps;
                // an unknown or differently spelled path takes the else branch.
                if (VideoProcAmps.TryGetValue(devicePath, out var videoProcAmpPtr))
                {
                    NativeMethods.SetVideoProcAmpValue(videoProcAmpPtr, VideoProcAmpProperty.VideoProcAmp_Sharpness, value, isAuto);
                    Logger.Info($"[{trace}]Uvc.SetSharpnessValue success");
                    // Task.FromResult is already complete, so the native call and the result both
                    // happen synchronously on the caller's thread before the returned task is
                    // awaited.
                    return await Task.FromResult(true);
                }
                else
                {
                    throw new InvalidOperationException("Video proc amp not initialized. Please call Start method first.");
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]Uvc.SetSharpnessValue error: {ex}");
                // A bare throw keeps the original stack trace, so callers see the native or
                // binding failure rather than a new exception from this frame.
                throw;
            }
        }

        /// <summary>
        /// Reads gamma for one device; only devicePath is needed because the getter takes no value
        /// or auto flag.
        /// </summary>
        public async Task<object> GetGammaValues(object input)
        {
            var trace = TraceToken.Newest;
            try
            {
                var devicePath = (string)((dynamic)input).devicePath;
                
                Logger.Info($"[{trace}]Uvc.GetGammaValues, devicePath: {devicePath}");
                if (VideoProcAmps.TryGetValue(devicePath, out var videoProcAmpPtr))
                {
                    // UvcPropertyType.VideoProcAmpGamma must match the VideoProcAmp_Gamma property. Passing
                    // another type would label the values as a different setting.
                    var values = NativeMethods.GetVideoProcAmpValues(videoProcAmpPtr, VideoProcAmpProperty.VideoProcAmp_Gamma,UvcPropertyType.VideoProcAmpGamma);
                    Logger.Info($"[{trace}]Uvc.GetGammaValues success, values: {values}");
                    // ConvertToPropertyResponse turns the native values into the object returned
                    // to the caller instead of returning the native result directly.
                    return await Task.FromResult(ConvertToPropertyResponse(values));
                }
                else
                {
                    throw new InvalidOperationException("Video proc amp not initialized. Please call Start method first.");
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]Uvc.GetGammaValues error: {ex}");
                throw;
            }
        }

        /// <summary>
        /// Writes gamma the same way SetSharpnessValue writes sharpness, differing only in the
        /// VideoProcAmp_Gamma property passed to the native setter.
        /// </summary>
        public async Task<object> SetGammaValue(object input)
        {
            var trace = TraceToken.Newest;
            try
            {
                var devicePath = (string)((dynamic)input).devicePath;
                var value = (int)((dynamic)input).value;
                var isAuto = IsAuto(input);
                
                Logger.Info($"[{trace}]Uvc.SetGammaValue, devicePath: {devicePath}, value: {value}, isAuto: {isAuto}");
                if (VideoProcAmps.TryGetValue(devicePath, out var videoProcAmpPtr))
                {
                    NativeMethods.SetVideoProcAmpValue(videoProcAmpPtr, VideoProcAmpProperty.VideoProcAmp_Gamma, value, isAuto);
                    Logger.Info($"[{trace}]Uvc.SetGammaValue success");
                    return await Task.FromResult(true);
                }
                else
                {
                    throw new InvalidOperationException("Video proc amp not initialized. Please call Start method first.");
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]Uvc.SetGammaValue error: {ex}");
                throw;
            }
        }

        /// <summary>
        /// Reads color enable; the property constant and the UvcPropertyType label are passed
        /// together, as in the gamma getter.
        /// </summary>
        public async Task<object> GetColorEnableValues(object input)
        {
            var trace = TraceToken.Newest;
            try
            {
                var devicePath = (string)((dynamic)input).devicePath;
                
                Logger.Info($"[{trace}]Uvc.GetColorEnableValues, devicePath: {devicePath}");
                if (VideoProcAmps.TryGetValue(devicePath, out var videoProcAmpPtr))
                {
                    // If the property and label were mismatched, the returned values would be
                    // tagged as a different setting.
                    var values = NativeMethods.GetVideoProcAmpValues(videoProcAmpPtr, VideoProcAmpProperty.VideoProcAmp_ColorEnable,UvcPropertyType.VideoProcAmpColorEnable);
                    Logger.Info($"[{trace}]Uvc.GetColorEnableValues success, values: {values}");
                    return await Task.FromResult(ConvertToPropertyResponse(values));
                }
                else
                {
                    throw new InvalidOperationException("Video proc amp not initialized. Please call Start method first.");
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]Uvc.GetColorEnableValues error: {ex}");
                throw;
            }
        }

        /// <summary>
        /// Writes color enable; value is still an int, so any on/off meaning comes from the numbers
        /// the device accepts for this property.
        /// </summary>
        public async Task<object> SetColorEnableValue(object input)
        {
            var trace = TraceToken.Newest;
            try
            {
                var devicePath = (string)((dynamic)input).devicePath;
                var value = (int)((dynamic)input).value;
                var isAuto = IsAuto(input);
                
                Logger.Info($"[{trace}]Uvc.SetColorEnableValue, devicePath: {devicePath}, value: {value}, isAuto: {isAuto}");
                if (VideoProcAmps.TryGetValue(devicePath, out var videoProcAmpPtr))
                {
                    NativeMethods.SetVideoProcAmpValue(videoProcAmpPtr, VideoProcAmpProperty.VideoProcAmp_ColorEnable, value, isAuto);
                    Logger.Info($"[{trace}]Uvc.SetColorEnableValue success");
                    return await Task.FromResult(true);
                }
                else
                {
                    throw new InvalidOperationException("Video proc amp not initialized. Please call Start method first.");
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]Uvc.SetColorEnableValue error: {ex}");
                throw;
            }
        }

        /// <summary>
        /// Reads the white balance values.
        /// </summary>
        public async Task<object> GetWhiteBalanceValues(object input)
        {
            // Unlike the other methods in this class, no setter for white balance appears here, so
            // these values can only be read through this file.
            var trace = TraceToken.Newest;
            try
            {
                var devicePath = (string)((dynamic)input).devicePath;

                Logger.Info($"[{trace}]Uvc.GetWhiteBalanceValues, devicePath: {devicePath}");
                if (VideoProcAmps.TryGetValue(devicePath, out var videoProcAmpPtr))
                {
                    // Uses the white-balance pair of property and label, following the same
                    // read-then-convert path as the gamma and color enable getters.
                    var values = NativeMethods.GetVideoProcAmpValues(videoProcAmpPtr, VideoProcAmpProperty.VideoProcAmp_WhiteBalance, UvcPropertyType.VideoProcAmpWhiteBalance);
                    Logger.Info($"[{trace}]Uvc.GetWhiteBalanceValues success, values: {values}");
                    return await Task.FromResult(ConvertToPropertyResponse(values));
                }
                else
                {
                    throw new InvalidOperationException("Video proc amp not initialized. Please call Start method first.");
                }
            }
            catch (Exception ex)
            {
                // Logged with the same trace token as the entry line, so a failed read can be
                // matched to the device path logged above.
                Logger.Error($"[{trace}]Uvc.GetWhiteBalanceValues error: {ex}");
                throw;
            }
        }
    }
}
