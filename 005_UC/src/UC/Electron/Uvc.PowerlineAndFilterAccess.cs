/*
 * Reads and writes UVC camera settings through the DirectShow IAMCameraControl and IAMVideoProcAmp
 * COM interfaces. Raw interface pointers are stored per device path in two static concurrent
 * dictionaries, and SetPowerlineFrequencyValue looks up the stored video proc amp pointer for the
 * requested device and passes it to NativeMethods. NativeMethods can obtain such pointers by
 * enumerating video input devices, matching each one's DevicePath case-insensitively and querying
 * the bound filter for the wanted interface. It also wraps the GetRange/Get/Set calls and turns
 * failed HRESULTs into InvalidOperationException. A device's pointer must already be in its
 * dictionary before the setter can act on it.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Concurrent;
using System.Text.Json;
using System.Threading.Tasks;
using UC.Model;
using UC.Common;
using UC.Common.Logging;
using UC.Camera;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.Media.DirectShow;
using Windows.Win32.System.Com;
using Windows.Win32.System.Variant;
namespace UC.Electron
{
    public partial class Uvc
    {
        /// <summary>
        /// Reads devicePath and value from a dynamic payload and returns true on success; any
        /// failure is logged with the trace token and then rethrown to the caller.
        /// </summary>
        public async Task<object> SetPowerlineFrequencyValue(object input)
        {
            // One trace token is captured up front so every log line of this call, including the
            // error line, carries the same tag.
            var trace = TraceToken.Newest;
            try
            {
                // A missing member or a value of the wrong type throws here, and the catch below
                // logs it and rethrows it.
                var devicePath = (string)((dynamic)input).devicePath;
                var value = (int)((dynamic)input).value;
                var isAuto = IsAuto(input);
                Logger.Info($"[{trace}]Uvc.SetPowerlineFrequencyValue, devicePath: {devicePath}, value: {value}, isAuto: {isAuto}");
                // Only devices already present in VideoProcAmps can be set, and the lookup uses
                // the dictionary's default, case-sensitive key comparison. An unknown path skips
                // this block and reaches the throw below.
                if (VideoProcAmps.TryGetValue(devicePath, out var videoProcAmp))
                {
                    // The fixed property id 13 goes through the int overload unchanged, so it is
                    // never checked against the VideoProcAmpProperty enum.
                    NativeMethods.SetVideoProcAmpValue(videoProcAmp, 13, value, isAuto);
                    Logger.Info($"[{trace}]Uvc.SetPowerlineFrequencyValue success");
                    return await Task.FromResult(true);
                }
                throw new InvalidOperationException("Video proc amp not initialized. Please call Start method first.");
            }
            catch(Exception ex)
            {
                Logger.Error($"[{trace}]Uvc.SetPowerlineFrequencyValue error: {ex}");
                // A bare throw keeps the original exception and stack trace for the caller after
                // logging.
                throw;
            }
        }
        /// <summary>
        /// Keys are device paths and values are raw COM interface pointers held as IntPtr. The
        /// fields are static, so every Uvc instance shares them.
        /// </summary>
        private static readonly ConcurrentDictionary<string, IntPtr> CameraControls = new();
        private static readonly ConcurrentDictionary<string, IntPtr> VideoProcAmps = new();
        /// <summary>
        /// UVC 相机控制接口
        /// </summary>
        private class NativeMethods
        {
            /// <summary>
            /// Calls GetRange before Get. If the property is unsupported, the returned object has
            /// only PropertyType set and IsPropertySupported left at its default.
            /// </summary>
            public static UvcPropertyValues GetCameraControlValues(IntPtr cameraControl, CameraControlProperty property, UvcPropertyType propertyType)
            {
                unsafe
                {
                    // A zero IntPtr becomes a null pointer here and is rejected before any COM
                    // call is made.
                    IAMCameraControl* pCameraControl = (IAMCameraControl*)cameraControl.ToPointer();
                    if (pCameraControl == null)
                    {
                        throw new InvalidOperationException("Camera control interface is null");
                    }

                    var result = new UvcPropertyValues
                    {
                        PropertyType = propertyType
                    };

                    // E_PROP_ID_UNSUPPORTED is treated as "property absent" rather than as an
                    // error; any other failed HRESULT throws with the code in hex.
                    var hResult = pCameraControl->GetRange((int)property, out var minValue, out var maxValue, out var step, out var defaultValue, out var capsFlags);
                    if (hResult == HRESULT.E_PROP_ID_UNSUPPORTED)
                    {
                        return result;
                    }
                    if (hResult.Failed)
                    {
                        throw new InvalidOperationException($"Get camera control range failed, prop: {property}, HRESULT: 0x{hResult:X8}");
                    }

                    // The current value is read only after the range call has succeeded, so a
                    // supported result always has both range and current data.
                    hResult = pCameraControl->Get((int)property, out var currentValue, out var controlFlags);
                    if (hResult.Failed)
                    {
                        throw new InvalidOperationException($"Get camera control current value failed, prop: {property}, HRESULT: 0x{hResult:X8}");
                    }

                    var caps = (CameraControlFlags)capsFlags;
                    var control = (CameraControlFlags)controlFlags;
                    result.MinValue = minValue;
                    result.MaxValue = maxValue;
                    result.Step = step;
                    result.DefaultValue = defaultValue;
                    // Capabilities come from GetRange and the current mode from Get. For example,
                    // capsFlags holding only the Manual bit gives IsAutoSetSupported false and
                    // IsManualSetSupported true.
                    result.IsAutoSetSupported = caps.HasFlag(CameraControlFlags.CameraControl_Flags_Auto);
                    result.IsManualSetSupported = caps.HasFlag(CameraControlFlags.CameraControl_Flags_Manual);
                    result.CurrentValue = currentValue;
                    result.IsCurrentAutoSet = control.HasFlag(CameraControlFlags.CameraControl_Flags_Auto);
                    result.IsPropertySupported = true;
                    return result;
                }
            }

            /// <summary>
            /// Same range-then-current flow as the camera control reader. Taking an int property
            /// lets callers pass ids that are not in VideoProcAmpProperty.
            /// </summary>
            public static UvcPropertyValues GetVideoProcAmpValues(IntPtr videoProcAmp, int property, UvcPropertyType propertyType)
            {
                unsafe
                {
                    IAMVideoProcAmp* pVideoProcAmp = (IAMVideoProcAmp*)videoProcAmp.ToPointer();
                    if (pVideoProcAmp == null)
                    {
                        throw new InvalidOperationException("Video proc amp interface is null");
                    }

                    var result = new UvcPropertyValues
                    {
                        PropertyType = propertyType
                    };
                    var hResult = pVideoProcAmp->GetRange(property, out var minValue, out var maxValue, out var step, out var defaultValue, out var capsFlags);
                    if (hResult == HRESULT.E_PROP_ID_UNSUPPORTED)
                    {
                        return result;
                    }
                    if (hResult.Failed)
                    {
                        throw new InvalidOperationException($"Get video proc amp range failed, prop: {property}, HRESULT: 0x{hResult:X8}");
                    }

                    hResult = pVideoProcAmp->Get(property, out var currentValue, out var controlFlags);
                    if (hResult.Failed)
                    {
                        throw new InvalidOperationException($"Get video proc amp current value failed, prop: {property}, HRESULT: 0x{hResult:X8}");
                    }

                    var caps = (VideoProcAmpFlags)capsFlags;
                    var control = (VideoProcAmpFlags)controlFlags;
                    result.MinValue = minValue;
                    result.MaxValue = maxValue;
                    result.Step = step;
                    result.DefaultValue = defaultValue;
                    result.IsAutoSetSupported = caps.HasFlag(VideoProcAmpFlags.VideoProcAmp_Flags_Auto);
                    result.IsManualSetSupported = caps.HasFlag(VideoProcAmpFlags.VideoProcAmp_Flags_Manual);
                    result.CurrentValue = currentValue;
                    result.IsCurrentAutoSet = control.HasFlag(VideoProcAmpFlags.VideoProcAmp_Flags_Auto);
                    result.IsPropertySupported = true;
                    return result;
                }
            }

            /// <summary>
            /// Enum overload that casts to int and delegates, so both entry points share one
            /// implementation.
            /// </summary>
            public static UvcPropertyValues GetVideoProcAmpValues(IntPtr videoProcAmp, VideoProcAmpProperty property, UvcPropertyType propertyType)
            {
                return GetVideoProcAmpValues(videoProcAmp, (int)property, propertyType);
            }

            /// <summary>
            /// Exactly one flag is sent: Auto when isAuto is true, otherwise Manual. The value is
            /// passed in both cases.
            /// </summary>
            public static void SetCameraControlValue(IntPtr cameraControl, CameraControlProperty property, int value, bool isAuto)
            {
                unsafe
                {
                    IAMCameraControl* pCameraControl = (IAMCameraControl*)cameraControl.ToPointer();
                    if (pCameraControl == null)
                    {
                        throw new InvalidOperationException("Camera control interface is null");
                    }
                    var flags = isAuto
                        ? CameraControlFlags.CameraControl_Flags_Auto
                        : CameraControlFlags.CameraControl_Flags_Manual;
                    // A failed Set throws with the property and hex HRESULT. A successful call
                    // returns nothing and is not read back.
                    HRESULT hResult = pCameraControl->Set((int)property, value, (int)flags);
                    if (hResult.Failed)
                    {
                        throw new InvalidOperationException($"Set camera control value failed, prop: {property}, HRESULT: 0x{hResult:X8}");
                    }
                }
            }

            public static void SetVideoProcAmpValue(IntPtr videoProcAmp, int property, int value, bool isAuto)
            {
                unsafe
                {
                    IAMVideoProcAmp* pVideoProcAmp = (IAMVideoProcAmp*)videoProcAmp.ToPointer();
                    if (pVideoProcAmp == null)
                    {
                        throw new InvalidOperationException("Video proc amp interface is null");
                    }
                    var flags = isAuto
                        ? VideoProcAmpFlags.VideoProcAmp_Flags_Auto
                        : VideoProcAmpFlags.VideoProcAmp_Flags_Manual;
                    HRESULT hResult = pVideoProcAmp->Set(property, value, (int)flags);
                    if (hResult.Failed)
                    {
                        throw new InvalidOperationException($"Set video proc amp failed, prop: {property}, HRESULT: 0x{hResult:X8}");
                    }
                }
            }

            public static void SetVideoProcAmpValue(IntPtr videoProcAmp, VideoProcAmpProperty property, int value, bool isAuto)
            {
                SetVideoProcAmpValue(videoProcAmp, (int)property, value, isAuto);
            }

            /// <summary>
            /// Returns null when no device path matches or the interface query fails. A non-null
            /// result comes from QueryInterface, so it carries a COM reference that its owner must
            /// release.
            /// </summary>
            public static unsafe IAMCameraControl* GetCameraControl(string devicePath)
            {
                return (IAMCameraControl*)GetFilterObject(devicePath, typeof(IAMCameraControl).GUID);
            }

            public static unsafe IAMVideoProcAmp* GetVideoProcAmp(string devicePath)
            {
                return (IAMVideoProcAmp*)GetFilterObject(devicePath, typeof(IAMVideoProcAmp).GUID);
            }

            /// <summary>
            /// Enumerates the video input category one moniker at a time, stops at the first device
            /// whose DevicePath matches, and returns the queried interface or null.
            /// </summary>
            private static unsafe void* GetFilterObject(string devicePath, Guid filterId)
            {
                // Starting these pointers at null lets the cleanup after the catch release only
                // what was actually created.
                ICreateDevEnum* pDevEnum = null;
                IEnumMoniker* pClassEnum = null;
                var result = HRESULT.S_OK;
                void* pDevice = null;
                try
                {
                    // A failed HRESULT or a null enumerator throws into the catch below, so the
                    // method returns null instead of propagating.
                    result = PInvoke.CoCreateInstance<ICreateDevEnum>(PInvoke.CLSID_SystemDeviceEnum, null, CLSCTX.CLSCTX_INPROC_SERVER, out pDevEnum);
                    if (result.Failed || pDevEnum == null)
                    {
                        throw new Exception($"Failed to create System Device Enumerator, HRESULT: {result}");
                    }

                    // A success code that still leaves pClassEnum null is also treated as failure,
                    // so the loop never runs on a null enumerator.
                    result = pDevEnum->CreateClassEnumerator(PInvoke.CLSID_VideoInputDeviceCategory, &pClassEnum, 0);
                    if (result.Failed || pClassEnum == null)
                    {
                        throw new Exception($"Failed to create class enumerator for video input devices, HRESULT: {result}");
                    }

                    IMoniker* moniker;
                    uint fetched;
                    // The loop ends on any result other than S_OK, which includes the end of the
                    // enumeration.
                    while (pClassEnum->Next(1, &moniker, &fetched) == HRESULT.S_OK)
                    {
                        global::Windows.Win32.System.Com.StructuredStorage.IPropertyBag* propBag = null;
                        result = moniker->BindToStorage(null, null, typeof(global::Windows.Win32.System.Com.StructuredStorage.IPropertyBag).GUID, out var propBagPtr);
                        if (result.Succeeded)
                        {
                            string? strDevicePath = null;
                            bool fFoundFilter = false;

                            // 获取设备路径
                            propBag = (global::Windows.Win32.System.Com.StructuredStorage.IPropertyBag*)propBagPtr;
                            VARIANT vt;
                            PInvoke.VariantInit(out vt);
                            // If DevicePath cannot be read, strDevicePath stays null and this
                            // moniker is skipped.
                            result = propBag->Read("DevicePath", ref vt, null);
                            if (result.Succeeded)
                            {
                                // The BSTR is copied into a managed string before VariantClear
                                // frees it, so this must stay ahead of the clear.
                                strDevicePath = new string(vt.Anonymous.Anonymous.Anonymous.bstrVal.Value);
                            }
                            PInvoke.VariantClear(ref vt);

                            // 释放属性包
                            propBag->Release();

                            // Paths are compared ignoring case, unlike the case-sensitive keys of
                            // the dictionaries above.
                            if (!string.IsNullOrWhiteSpace(strDevicePath) && strDevicePath.Equals(devicePath, StringComparison.OrdinalIgnoreCase))
                            {
                                // 将 Moniker 绑定到实际对象
                                IBaseFilter* pFilter = null;
                                // Binding instantiates the filter for this device only after its
                                // path has matched, so non-matching devices are never created.
                                result = moniker->BindToObject(null, null, typeof(IBaseFilter).GUID, out var objPtr);
                                if (result.Succeeded)
                                {
                                    pFilter = (IBaseFilter*)objPtr;

                                    // 查询指定的接口指针
                                    result = pFilter->QueryInterface(filterId, out pDevice);
                                    // A device counts as found only if it exposes the requested
                                    // interface. pDevice holds its own reference, so pFilter can
                                    // be released right after.
                                    fFoundFilter = result.Succeeded;

                                    pFilter->Release();
                                }
                            }
                            // 释放 Moniker
                            moniker->Release();
                            // The moniker has already been released before the break, so leaving
                            // the loop here does not leak it.
                            if (fFoundFilter)
                            {
                                break; // 找到指定的摄像头，退出循环
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and swallowed, so callers see only the returned
                    // pointer, which stays null unless a match was found.
                    Logger.Error($"GetFilterObject error: {ex}");
                }

                // This release code runs both after normal completion and after a caught
                // exception, because it sits outside the try.
                if (pClassEnum != null)
                {
                    pClassEnum->Release();
                    pClassEnum = null;
                }
                if (pDevEnum != null)
                {
                    pDevEnum->Release();
                    pDevEnum = null;
                }
                // Null means no matching device, no such interface on it, or an enumeration
                // failure.
                return pDevice;
            }
        }
    }
}
