/*
 * Bridges Jabra camera hardware into the UC device model through two SDK layers: the managed Jabra
 * SDK (IManualApi with a property factory) tracks devices and reads or writes named properties,
 * and the native LibJabra API handles video mode, zoom latency, streaming state and PTZ presets by
 * numeric device ID. The constructor starts SDK setup in the background. Device arrival builds a
 * UcDeviceInfo, stores it in m_devices and raises an Arrival event, and removal raises Removal.
 * Every public call maps the caller's prefixed ID back to a managed device, and native calls then
 * match that device's serial number against the natively attached devices.
 */
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Windows.Win32;
using Jabra.NET.Sdk;
using Jabra.NET.Sdk.Core;
using Jabra.NET.Sdk.Core.Types;
using Jabra.NET.Sdk.Properties;
using UC.Common.Logging;
using UC.Model;

namespace UC.Core.Jabra;

[UcDeviceService(0)]
internal class JabraDeviceService : UcDeviceServiceBase, IVideoDeviceService, IJabraDeviceService
{
    public override string DeviceIdPrefix => "jabradevice-";

    /// <summary>
    /// Keyed by the raw managed SDK device ID, not the prefixed ID handed to callers. A repeated
    /// add for the same ID overwrites the entry and raises Arrival again.
    /// </summary>
    private readonly ConcurrentDictionary<string, UcDeviceInfo> m_devices = new();

    private const string JabraPartnerKey = "<jabra-partner-key>";

    /// <summary>
    /// Inclusive range for intelligent zoom latency, enforced by both the property-based and the
    /// native setters: 0 and 30 pass, 31 or -1 throws.
    /// </summary>
    private const int IntelligentZoomLatencyMin = 0;
    private const int IntelligentZoomLatencyMax = 30;

    /// <summary>
    /// Only devices whose SDK-reported name matches an entry exactly are turned into UcDeviceInfo.
    /// Others are logged and ignored.
    /// </summary>
    private static readonly string[] SupportModelNames =
    [
        "Jabra PanaCast 50",
    ];

    /// <summary>
    /// Held in a field so the delegate passed to native code stays reachable and is not
    /// garbage-collected while the native library can still call it.
    /// </summary>
    private LibJabra.FirstScanForDevicesDoneFunc m_firstScanForDevicesDoneFunc;
    private IManualApi m_sdk;
    private IPropertyFactory m_propFactory;

    /// <summary>
    /// Windows device names accepted when picking the camera node in
    /// GetCameraDeviceInformationAsync. Any interface whose name is not listed is skipped.
    /// </summary>
    private static readonly string[] CameraNames =
        [
            "Jabra PanaCast 50",
            "Jabra PanaCast 50 Composite",
            "Jabra PanaCast 50 180"
        ];

    private JabraDeviceService()
    {
        m_firstScanForDevicesDoneFunc = new LibJabra.FirstScanForDevicesDoneFunc(FirstScanForDevicesDone);
        // Fire-and-forget, so construction returns at once. Until StartJabraAsync has set m_sdk,
        // device lookups throw KeyNotFoundException because of the null-conditional in
        // GetJabraDeviceV4.
        _ = Task.Run(StartJabraAsync);
    }

    private void FirstScanForDevicesDone()
    {
        Logger.Info("JabraV2 first scan done");
    }

    private void HandleLog(LogEvent log)
    {
        var message = "[Jabra]" + log.Message;
        // Levels other than the four handled here fall to the default branch and are dropped.
        switch (log.Level)
        {
            case global::Jabra.NET.Sdk.Core.Types.LogLevel.Error:
                Logger.Error(message);
                break;

            case global::Jabra.NET.Sdk.Core.Types.LogLevel.Warning:
                Logger.Warn(message);
                break;

            case global::Jabra.NET.Sdk.Core.Types.LogLevel.Info:
                Logger.Info(message);
                break;

            case global::Jabra.NET.Sdk.Core.Types.LogLevel.Debug:
                Logger.Debug(message);
                break;

            default:
                break;
        }
    }

    private void Jabra_FatalError(object sender, EventArgs e)
    {
        Logger.Fatal("Jabra has a fatal error");
    }

    private async Task StartJabraAsync()
    {
        // Startup waits one second before touching either SDK.
        await Task.Delay(1000);

        try
        {
            // The native layer is initialised first and then the managed SDK. The property factory
            // and the event subscriptions are set up before Start, so devices reported at start
            // are handled with a ready factory.
            LibJabra.Jabra_SetAppID(JabraPartnerKey);
            LibJabra.Jabra_InitializeV2(m_firstScanForDevicesDoneFunc, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, false, IntPtr.Zero);

            var config = new Config(JabraPartnerKey, "sollevo-align", "SOLLEVO Align");
            m_sdk = Init.InitManualSdk(config);
            m_sdk.FatalError += Jabra_FatalError;
            m_sdk.LogEvents.Subscribe(HandleLog);
            m_propFactory = await new PropertyModule(m_sdk).CreatePropertyFactory();
            // The async handler catches everything itself, so a failing firmware read for one
            // device is logged and does not escape the subscription callback.
            m_sdk.DeviceAdded.Subscribe(async device =>
            {
                try
                {
                    await HandleDeviceConneted(device);
                }
                catch (Exception ex)
                {
                    Logger.Error($"Jabra device added error: {ex}");
                }
            });
            m_sdk.DeviceRemoved.Subscribe(HandleDeviceDisconneted);

            // Any failure up to here is only logged. The service then stays without an SDK, and
            // every lookup reports the device as not found.
            await m_sdk.Start();

            Logger.Info("Jabra sdk start success");
        }
        catch (Exception ex)
        {
            Logger.Error($"Jabra sdk start error: {ex}");
        }
    }

    private async Task HandleDeviceConneted(global::Jabra.NET.Sdk.Core.Types.IDevice device)
    {
        Logger.Info($"Jabra added: {device.Id}, Name: {device.Name}, Type: {device.Type}, Serial: {device.SerialNumber}, Conn: {device.IsConnected}, vid:{device.VendorId:X4}, pid:{device.ProductId:X4}");

        if (SupportModelNames.Contains(device.Name))
        {
            await BuildDeviceInfoAsync(device);
        }
    }

    /// <summary>
    /// Reads firmwareVersion through the property factory before registering the device. If that
    /// read throws, the device is never added and no Arrival is raised.
    /// </summary>
    private async Task BuildDeviceInfoAsync(global::Jabra.NET.Sdk.Core.Types.IDevice device)
    {
        var propertyKeysToRetrieve = new[] { "firmwareVersion" };

        var properties = await m_propFactory.CreateProperties(device, propertyKeysToRetrieve);
        var deviceFirmwareProp = await properties[propertyKeysToRetrieve[0]].Get();

        var deviceInfo = new UcDeviceInfo
        {
            DeviceId = FakeDeviceId(device.Id.Id),
            DeviceType = UcDeviceType.WebCamera,
            DeviceName = device.Name,
            FirmwareVersion = deviceFirmwareProp.AsString(),
            Manufacturer = UcManufacturer.Jabra,
            CanLog = false,
            DeviceModel = UcDeviceModel.PanaCast50,
            DeviceFeature = UcDeviceFeature.Camera,
        };
        m_devices[device.Id.Id] = deviceInfo;

        OnDeviceChanged(deviceInfo.DeviceId, deviceInfo.DeviceModel, UcChangeType.Arrival);
    }

    private void HandleDeviceDisconneted(global::Jabra.NET.Sdk.Core.Types.IDevice device)
    {
        Logger.Info($"Jabra removed: {device.Id}, Name: {device.Name}, Type: {device.Type}, Serial: {device.SerialNumber}, Conn: {device.IsConnected}, vid:{device.VendorId:X4}, pid:{device.ProductId:X4}");

        // Only USB removals are acted on. TryRemove means a device that was never registered, such
        // as an unsupported model, raises no Removal event.
        if (device.Type == global::Jabra.NET.Sdk.Core.Types.DeviceType.Usb
            && m_devices.TryRemove(device.Id.Id, out var deviceInfo))
        {
            OnDeviceChanged(deviceInfo.DeviceId, deviceInfo.DeviceModel, UcChangeType.Removal);
        }
    }

    /// <summary>
    /// Returns the Windows camera node for a device, or null when no present camera matches both
    /// the USB vendor prefix and the serial number.
    /// </summary>
    public async Task<Windows.Devices.Enumeration.DeviceInformation> GetCameraDeviceInformationAsync(string deviceId)
    {
        var device = GetJabraDeviceV4(deviceId);

        // For a vendor ID of 0x1234 this yields "USB\VID_1234&PID_", so any product ID from that
        // vendor passes the starts-with test.
        var parentId = $"USB\\VID_{device.VendorId:X4}&PID_";

        // AQS filter: the device is present, is in the camera device class, its parent starts with
        // the vendor prefix (~<) and its parent contains the serial followed by a dash (~~).
        var deviceInfos = await Windows.Devices.Enumeration.DeviceInformation.FindAllAsync(
            $"System.Devices.Present:=System.StructuredQueryType.Boolean#True AND System.Devices.ClassGuid:=\"{PInvoke.GUID_DEVCLASS_CAMERA:B}\" AND System.Devices.Parent:~<\"{parentId}\" AND System.Devices.Parent:~~\"{device.SerialNumber}-\"",
            null,
            Windows.Devices.Enumeration.DeviceInformationKind.Device);

        return deviceInfos.FirstOrDefault(a => CameraNames.Contains(a.Name));
    }

    /// <summary>
    /// Errors are swallowed, so an unknown device or a failed property read gives an empty list
    /// rather than an exception.
    /// </summary>
    public override async Task<IReadOnlyCollection<UcFirmwareInfo>> GetFirmwareInfosAsync(string deviceId)
    {
        var results = new List<UcFirmwareInfo>();

        try
        {
            var device = GetJabraDeviceV4(deviceId);
            var propertyKeysToRetrieve = new[] { "firmwareVersion" };

            var properties = await m_propFactory.CreateProperties(device, propertyKeysToRetrieve);
            var deviceFirmwareProp = await properties[propertyKeysToRetrieve[0]].Get();

            results.Add(new UcFirmwareInfo
            {
                FirmwareType = UcFirmwareType.Camera,
                FirmwareName = "",
                OtaKey = "",
                FirmwareVersion = deviceFirmwareProp.AsString(),
                CanLocalUpgrade = false,
            });
        }
        catch { }

        return results;
    }

    /// <summary>
    /// Returns an empty string when the device cannot be resolved.
    /// </summary>
    public override Task<string> GetSerialNumberAsync(string deviceId)
    {
        var result = string.Empty;

        try
        {
            var device = GetJabraDeviceV4(deviceId);
            result = device.SerialNumber;
        }
        catch { }

        return Task.FromResult(result);
    }

    public override IReadOnlyCollection<UcDeviceInfo> GetDeviceInfos()
    {
        // Copies the values into a new list, so callers get a snapshot that later arrivals and
        // removals do not change.
        return m_devices.Values.ToList();
    }

    public async Task<int> GetCameraModeAsync(string deviceId)
    {
        // Synchronous native call wrapped in a Task. Any return code other than JABRA_OK becomes
        // an InvalidOperationException.
        var result = LibJabra.Jabra_GetVideoMode(GetJabraDeviceIdV2(deviceId), out var mode);
        if (result != LibJabra.Jabra_ReturnCode.JABRA_OK)
        {
            throw new InvalidOperationException($"Get video mode failed, {result}");
        }

        return await Task.FromResult((int)mode);
    }

    public async Task SetCameraModeAsync(string deviceId, int mode)
    {
        // Enum.IsDefined on the int accepts only values that are declared members of
        // Jabra_VideoMode, so out-of-range numbers are refused before reaching native code.
        if (!Enum.IsDefined(typeof(LibJabra.Jabra_VideoMode), mode))
        {
            throw new NotSupportedException($"Jabra camera does not support this mode: {mode}");
        }

        var result = LibJabra.Jabra_SetVideoMode(GetJabraDeviceIdV2(deviceId), (LibJabra.Jabra_VideoMode)mode);
        if (result != LibJabra.Jabra_ReturnCode.JABRA_OK)
        {
            throw new InvalidOperationException($"Set video mode failed, {result}");
        }

        await Task.CompletedTask;
    }

    private const string PlazaModePropertyName = "plazaMode";
    private const string ZoomMode2PropertyName = "zoomMode2";
    private const string IntelligentZoomLatencyPropertyName = "intelligentZoomLatency";

    /// <summary>
    /// Allowed string values for each property. Matching is exact and case-sensitive because
    /// Contains on a string array uses the default comparer.
    /// </summary>
    private static readonly string[] PlazaModeValues =
    [
        "off",
        "mode1",
        "mode2",
    ];

    private static readonly string[] ZoomMode2Values =
    [
        "fullScreen",
        "intelligentZoom",
        "activeSpeaker",
    ];

    /// <summary>
    /// Creates all three properties in one factory call, then reads them one after another. A
    /// failure on any read throws out of the method.
    /// </summary>
    public async Task<JabraDeviceProperties> GetJabraDevicePropertiesAsync(string deviceId)
    {
        var device = GetJabraDeviceV4(deviceId);
        var propertyKeysToRetrieve = new[] { PlazaModePropertyName, ZoomMode2PropertyName, IntelligentZoomLatencyPropertyName };

        var properties = await m_propFactory.CreateProperties(device, propertyKeysToRetrieve);
        var plazaModeProp = await properties[PlazaModePropertyName].Get();
        var zoomMode2Prop = await properties[ZoomMode2PropertyName].Get();
        var intelligentZoomLatencyProp = await properties[IntelligentZoomLatencyPropertyName].Get();

        return new JabraDeviceProperties
        {
            PlazaMode = plazaModeProp.AsString(),
            ZoomMode2 = zoomMode2Prop.AsString(),
            IntelligentZoomLatency = intelligentZoomLatencyProp.AsInteger(),
        };
    }

    /// <summary>
    /// Null, empty or whitespace strings and a null latency mean "leave unchanged". At least one
    /// field must carry a value, otherwise the call throws.
    /// </summary>
    public async Task SetJabraDevicePropertiesAsync(string deviceId, JabraDeviceProperties properties)
    {
        if (string.IsNullOrWhiteSpace(properties.PlazaMode)
            && string.IsNullOrWhiteSpace(properties.ZoomMode2)
            && properties.IntelligentZoomLatency == null)
        {
            throw new InvalidOperationException("There are no valid properties.");
        }

        // All validation happens before the device is resolved, so invalid input never opens a
        // transaction.
        if (!string.IsNullOrWhiteSpace(properties.PlazaMode)
            && !PlazaModeValues.Contains(properties.PlazaMode))
        {
            throw new InvalidEnumArgumentException("The value of `PlazaMode` is invalid");
        }

        if (!string.IsNullOrWhiteSpace(properties.ZoomMode2)
            && !ZoomMode2Values.Contains(properties.ZoomMode2))
        {
            throw new InvalidEnumArgumentException("The value of `ZoomMode2` is invalid");
        }

        if (properties.IntelligentZoomLatency != null
            && (properties.IntelligentZoomLatency < IntelligentZoomLatencyMin
            || properties.IntelligentZoomLatency > IntelligentZoomLatencyMax))
        {
            throw new ArgumentOutOfRangeException("The value of `IntelligentZoomLatency` is out of range");
        }

        var device = GetJabraDeviceV4(deviceId);
        var propertyKeysToRetrieve = new[] { PlazaModePropertyName, ZoomMode2PropertyName, IntelligentZoomLatencyPropertyName };

        var propertyMap = await m_propFactory.CreateProperties(device, propertyKeysToRetrieve);

        // Only the fields that were supplied are staged, and Commit sends them together. For
        // example, PlazaMode "mode1" with the other two fields empty writes only plazaMode.
        var transaction = propertyMap.StartTransaction();

        if (!string.IsNullOrWhiteSpace(properties.PlazaMode))
        {
            transaction.Set(PlazaModePropertyName, new StringPropertyValue(properties.PlazaMode));
        }

        if (!string.IsNullOrWhiteSpace(properties.ZoomMode2))
        {
            transaction.Set(ZoomMode2PropertyName, new StringPropertyValue(properties.ZoomMode2));
        }

        if (properties.IntelligentZoomLatency != null)
        {
            transaction.Set(IntelligentZoomLatencyPropertyName, new IntegerPropertyValue((int)properties.IntelligentZoomLatency));
        }

        await transaction.Commit();
    }

    public int GetJabraIntelligentZoomLatency(string deviceId)
    {
        var result = LibJabra.Jabra_GetIntelligentZoomLatency(GetJabraDeviceIdV2(deviceId), out var latency);
        if (result != LibJabra.Jabra_ReturnCode.JABRA_OK)
        {
            throw new InvalidOperationException($"Get intelligent zoom latency failed, {result}");
        }

        return latency;
    }

    public void SetJabraIntelligentZoomLatency(string deviceId, int latency)
    {
        // Same 0 to 30 range as the property-based setter, checked here because this path writes
        // through the native API.
        if (latency is < IntelligentZoomLatencyMin or > IntelligentZoomLatencyMax)
        {
            throw new ArgumentOutOfRangeException("The value of `latency` is out of range");
        }

        var result = LibJabra.Jabra_SetIntelligentZoomLatency(GetJabraDeviceIdV2(deviceId), latency);
        if (result != LibJabra.Jabra_ReturnCode.JABRA_OK)
        {
            throw new InvalidOperationException($"Set intelligent zoom latency failed, {result}");
        }
    }

    public bool GetJabraCameraIsStreaming(string deviceId)
    {
        var isStreaming = false;
        // The native call fills the bool by reference. On a non-OK code the value is discarded and
        // an exception is thrown.
        var result = LibJabra.Jabra_IsCameraStreaming(GetJabraDeviceIdV2(deviceId), ref isStreaming);
        if (result != LibJabra.Jabra_ReturnCode.JABRA_OK)
        {
            throw new InvalidOperationException($"Get is streaming failed, {result}");
        }

        return isStreaming;
    }

    /// <summary>
    /// Applies a stored pan/tilt/zoom preset, whereas SetPresetPositionAsync stores the current
    /// position into that preset slot. Both check the index against Jabra_PTZPreset first.
    /// </summary>
    public async Task InvokePresetPositionAsync(string deviceId, int preset)
    {
        if (!Enum.IsDefined(typeof(LibJabra.Jabra_PTZPreset), preset))
        {
            throw new NotSupportedException($"The preset index is invalid: {preset}");
        }

        var result = LibJabra.Jabra_ApplyPTZPreset(GetJabraDeviceIdV2(deviceId), (LibJabra.Jabra_PTZPreset)preset);
        if (result != LibJabra.Jabra_ReturnCode.JABRA_OK)
        {
            throw new InvalidOperationException($"Apply PTZ (Pan, Tilt and Zoom) preset failed, {result}");
        }

        await Task.CompletedTask;
    }

    public async Task SetPresetPositionAsync(string deviceId, int preset)
    {
        if (!Enum.IsDefined(typeof(LibJabra.Jabra_PTZPreset), preset))
        {
            throw new NotSupportedException($"The preset index is invalid: {preset}");
        }

        var result = LibJabra.Jabra_StorePTZPreset(GetJabraDeviceIdV2(deviceId), (LibJabra.Jabra_PTZPreset)preset);
        if (result != LibJabra.Jabra_ReturnCode.JABRA_OK)
        {
            throw new InvalidOperationException($"Store PTZ (Pan, Tilt and Zoom) preset failed, {result}");
        }

        await Task.CompletedTask;
    }

    /// <summary>
    /// Bridges the two SDK layers: resolves the managed device, then finds the native device with
    /// the same serial number. KeyNotFoundException is thrown if either lookup fails.
    /// </summary>
    private ushort GetJabraDeviceIdV2(string deviceId)
    {
        var device = GetJabraDeviceV4(deviceId);
        var findDevice = LibJabra.GetAttachedJabraDevices().FirstOrDefault(a => a.SerialNumber == device.SerialNumber);
        return findDevice?.DeviceID ?? throw new KeyNotFoundException($"The device sn associated with`{device.SerialNumber}` does not exist");
    }

    /// <summary>
    /// Searches the SDK's current device list rather than m_devices, so a connected device of an
    /// unsupported model can still be resolved by its prefixed ID.
    /// </summary>
    private IDevice GetJabraDeviceV4(string deviceId)
    {
        var realId = RealDeviceId(deviceId);
        var device = m_sdk?.CurrentDevices?.FirstOrDefault(a => a.Id.Id == realId);
        return device ?? throw new KeyNotFoundException($"The device associated with `{deviceId}` does not exist");
    }

    /// <summary>
    /// The static initializer runs the private constructor, so the first access to the type also
    /// starts the background SDK setup.
    /// </summary>
    public static readonly JabraDeviceService Instance = new();
}
