/*
 * Watches Windows for HID interfaces whose device instance IDs start with one of three fixed
 * prefixes, keeps one record per interface ID, and reports each arrival and removal through
 * OnDeviceChanged. The singleton's constructor starts a background task that creates the watcher.
 * The Added handler reads firmware version and OTA key from the device before storing the record,
 * so a device shows up in GetDeviceInfos only after those reads finish. Public lookups map the
 * caller's ID through RealDeviceId to a stored record, then use its container ID, VID and PID to
 * query Windows for the companion file interface or the camera and media device nodes.
 */
namespace UC.Core.Sytazo.WebCamera;

[UcDeviceService]
internal class WebCameraDeviceService : SytazoVideoDeviceServiceBase, IAudioDeviceService
{
    /// <summary>
    /// Per-interface record built in CreateWebHidDeviceAsync. DevicePath is the interface ID, which
    /// is both the dictionary key and the path handed to the HID utility; DeviceId holds the device
    /// instance ID.
    /// </summary>
    private class WebHidDevice
    {
        public required string DeviceId { get; set; }

        public required string DevicePath { get; set; }

        public required string DeviceName { get; set; }
        
        /// <summary>
        /// Braced GUID text, or an empty string when the watcher gave no container ID; later
        /// queries match sibling interfaces and device nodes on it.
        /// </summary>
        public required string ContainerId { get; set; }

        /// <summary>
        /// VendorId and ProductId are formatted as four hex digits to rebuild instance-ID prefixes
        /// in later queries.
        /// </summary>
        public ushort VendorId { get; set; }

        public ushort ProductId { get; set; }

        public UcDeviceModel DeviceModel { get; set; }

        public UcManufacturer Manufacturer { get; set; }

        public UcDeviceFeature DeviceFeature { get; set; }

        /// <summary>
        /// FirmwareVersion and OtaKey are empty when the read failed; GetFirmwareInfosAsync retries
        /// them then and writes the result back.
        /// </summary>
        public required string FirmwareVersion { get; set; }

        public required string OtaKey { get; set; }
    }

    /// <summary>
    /// Each prefix is used both in the watcher query and in GetDeviceNameAndModel, so a new model
    /// has to be added in both places. The two SC26 variants share a display name and differ only
    /// in product ID.
    /// </summary>
    private const string Sc29aDeviceName = "SOLLEVO UC W31";
    private const string Sc29aUvcHidDeviceIdPrefix = @"HID\VID_1FF7&PID_0511";
    private const string Sc26aDeviceName = "SOLLEVO UC W21";
    private const string Sc26aUvcHidDeviceIdPrefix = @"HID\VID_1FF7&PID_0509";
    private const string Sc26bDeviceName = "SOLLEVO UC W21";
    private const string Sc26bUvcHidDeviceIdPrefix = @"HID\VID_1FF7&PID_0507";

    #region Singleton Instance

    /// <summary>
    /// Eager singleton: creating it starts the monitor task.
    /// </summary>
    public static readonly WebCameraDeviceService Instance = new();

    #endregion

    /// <summary>
    /// Assigned only after Start succeeds on some attempt; it stays null if every attempt fails.
    /// </summary>
    private Windows.Devices.Enumeration.DeviceWatcher? m_webHidWatcher;

    public override string DeviceIdPrefix => "webcameradevice-";

    // 找到 vid_1ff7 且 HID-compliant vendor-defined device，即该设备
    private readonly string WebHidAqs =
        $"{RestrictedPropertyNames.DeviceInterfaceEnabled}:={RestrictedPropertyNames.Boolean_True} AND {RestrictedPropertyNames.DeviceInterfaceClassGuid}:=\"{UC.Common.DeviceGuids.GUID_DEVINTERFACE_HID:B}\" AND {RestrictedPropertyNames.DeviceInterfaceHidUsagePage}:={0xFF00} AND " +
        $"({RestrictedPropertyNames.DeviceInstanceId}:~<\"{Sc29aUvcHidDeviceIdPrefix}\" OR {RestrictedPropertyNames.DeviceInstanceId}:~<\"{Sc26aUvcHidDeviceIdPrefix}\" OR {RestrictedPropertyNames.DeviceInstanceId}:~<\"{Sc26bUvcHidDeviceIdPrefix}\"" +
        ")";

    /// <summary>
    /// Keyed by interface ID. It is written from watcher callbacks and from async continuations and
    /// read from public calls on other threads, hence the concurrent dictionary.
    /// </summary>
    private ConcurrentDictionary<string, WebHidDevice> m_webHidDevices = new();

    #region Constructors

    private WebCameraDeviceService()
    {
        // Fire-and-forget, so the constructor returns before any device is known.
        Task.Run(StartMonitorAsync);
    }

    #endregion

    #region Device Monitor Methods

    private async Task StartMonitorAsync()
    {
        await Task.Delay(1000);

        Logger.Info($"Web aqs: {WebHidAqs}");
        // A successful attempt returns at once; a failed one cleans up, waits two seconds and
        // tries again. If every attempt fails, the method ends with no watcher and no devices are
        // ever reported.
        for (int i = 0; i < Constant.MaxAttempts; i++)
        {
            Windows.Devices.Enumeration.DeviceWatcher? deviceWatcher = null;
            try
            {
                // Container ID and instance ID are requested as extra properties so the Added
                // handler can read them from args.Properties without another query.
                deviceWatcher = Windows.Devices.Enumeration.DeviceInformation.CreateWatcher(WebHidAqs, ["System.Devices.ContainerId", "System.Devices.DeviceInstanceId"], Windows.Devices.Enumeration.DeviceInformationKind.DeviceInterface);
                // Handlers are attached before Start so events from the initial enumeration reach
                // them.
                deviceWatcher.Added += WebHidWatcher_Added;
                deviceWatcher.Updated += WebHidWatcher_Updated;
                deviceWatcher.Removed += WebHidWatcher_Removed;
                deviceWatcher.EnumerationCompleted += WebHidWatcher_EnumerationCompleted;
                deviceWatcher.Start();

                Logger.Info($"Web device service start success at {i + 1} attempt");
                m_webHidWatcher = deviceWatcher;
            }
            catch (Exception ex)
            {
                Logger.Error($"Web device service start error: {ex}");
                // Detaching and stopping the half-started watcher keeps it from raising events
                // alongside the next attempt's watcher. A failure here is only logged and does not
                // end the retry loop.
                if (deviceWatcher != null)
                {
                    try
                    {
                        deviceWatcher.Added -= WebHidWatcher_Added;
                        deviceWatcher.Updated -= WebHidWatcher_Updated;
                        deviceWatcher.Removed -= WebHidWatcher_Removed;
                        deviceWatcher.EnumerationCompleted -= WebHidWatcher_EnumerationCompleted;
                        deviceWatcher.Stop();
                        deviceWatcher = null;
                    }
                    catch (Exception ex2)
                    {
                        Logger.Error($"Web watcher stop error: {ex2}");
                    }
                }
                await Task.Delay(2000);
                continue;
            }

            // Reached only after a successful Start.
            return;
        }
    }

    private void WebHidWatcher_Updated(Windows.Devices.Enumeration.DeviceWatcher sender, Windows.Devices.Enumeration.DeviceInformationUpdate args)
    {
        Logger.Info($"Web updated: {args.Id}");
    }

    private void WebHidWatcher_EnumerationCompleted(Windows.Devices.Enumeration.DeviceWatcher sender, object args)
    {
        Logger.Info($"Web enumeration completed");
    }

    private void WebHidWatcher_Removed(Windows.Devices.Enumeration.DeviceWatcher sender, Windows.Devices.Enumeration.DeviceInformationUpdate args)
    {
        Logger.Info($"Web removed: {args.Id}");

        // Removal is reported only when a record exists for this interface ID. The model comes
        // from that stored record, because the removal args carry no properties.
        if (m_webHidDevices.TryRemove(args.Id, out var webHidDevice))
        {
            this.OnDeviceChanged(FakeDeviceId(args.Id), webHidDevice.DeviceModel, UcChangeType.Removal);
        }
    }

    private void WebHidWatcher_Added(Windows.Devices.Enumeration.DeviceWatcher sender, Windows.Devices.Enumeration.DeviceInformation args)
    {
        // Missing properties become empty strings. An empty instance ID then matches no prefix, so
        // GetDeviceNameAndModel returns the Unknown name and model.
        string containerId = (args.Properties["System.Devices.ContainerId"] as Guid?)?.ToString("B") ?? "";
        string instanceId = (string)(args.Properties["System.Devices.DeviceInstanceId"] ?? "");
        (ushort vendorId, ushort productId) = UC.Common.DevUtility.ResolveVidAndPid(instanceId);

        Logger.Info($"Web added: {args.Name}({args.Id}), vid: 0x{vendorId:X4}, pid: 0x{productId:X4}, container: {containerId}");

        // The async creation is handed off so the watcher callback returns without waiting on the
        // HID reads.
        UC.Common.TaskExtensions.NoWarning(CreateWebHidDeviceAsync(args, instanceId, containerId, vendorId, productId));
    }

    private async Task CreateWebHidDeviceAsync(
        Windows.Devices.Enumeration.DeviceInformation device, string instanceId, string containerId, ushort vendorId, ushort productId)
    {
        // The two reads run one after the other. Each returns an empty string on failure, so the
        // record is still created and arrival is still reported.
        string firmwareVersion = await GetFirmwareVersionAsync(device.Id);
        string otaKey = await GetOtaKeyAsync(device.Id);
        (string deviceName, UcManufacturer manufacturer, UcDeviceModel deviceModel) = GetDeviceNameAndModel(instanceId);

        WebHidDevice webHidDevice = new WebHidDevice()
        {
            DeviceId = instanceId,
            DevicePath = device.Id,
            DeviceName = deviceName,
            ContainerId = containerId,
            Manufacturer = manufacturer,
            DeviceFeature = UcDeviceFeature.Camera | UcDeviceFeature.Audio,
            DeviceModel = deviceModel,
            VendorId = vendorId,
            ProductId = productId,
            FirmwareVersion = firmwareVersion,
            OtaKey = otaKey,
        };

        // AddOrUpdate replaces any earlier record for the same interface ID. Arrival is reported
        // on every call, including a replacement.
        m_webHidDevices.AddOrUpdate(device.Id, webHidDevice, (_, _) => webHidDevice);
        OnDeviceChanged(FakeDeviceId(device.Id), webHidDevice.DeviceModel, UcChangeType.Arrival);
    }

    /// <summary>
    /// Errors are logged and swallowed, and the result is an empty string. GetOtaKeyAsync below
    /// follows the same pattern.
    /// </summary>
    private static async Task<string> GetFirmwareVersionAsync(string hidPath)
    {
        string firmwareVersion = string.Empty;
        try
        {
            firmwareVersion = await UC.Common.Sytazo.SytazoCameraHidUtility.GetVersionAsync(hidPath);
        }
        catch (Exception ex)
        {
            Logger.Error($"Web(`{hidPath}`) get fm ver error: {ex}");
        }

        return firmwareVersion;
    }

    private static async Task<string> GetOtaKeyAsync(string hidPath)
    {
        string otaKey = string.Empty;
        try
        {
            otaKey = await UC.Common.Sytazo.SytazoCameraHidUtility.GetOtaKeyAsync(hidPath);
        }
        catch (Exception ex)
        {
            Logger.Error($"Web(`{hidPath}`) get ota key error: {ex}");
        }

        return otaKey;
    }

    #endregion

    #region UcVideoDeviceService Methods

    /// <summary>
    /// Builds a snapshot from the current records; enumerating a ConcurrentDictionary does not
    /// throw if entries change meanwhile. DeviceId is the FakeDeviceId form of the interface ID,
    /// which is the form the other public methods pass to RealDeviceId.
    /// </summary>
    public override IReadOnlyCollection<UcDeviceInfo> GetDeviceInfos()
    {
        var result = new List<UcDeviceInfo>();

        foreach (var webHidDevicePair in m_webHidDevices)
        {
            var webHidDevice = webHidDevicePair.Value;

            var info = new UcDeviceInfo()
            {
                DeviceId = FakeDeviceId(webHidDevicePair.Key),
                DeviceName = webHidDevice.DeviceName,
                FirmwareVersion = webHidDevice.FirmwareVersion,
                DeviceType = UcDeviceType.WebCamera,
                DeviceModel = webHidDevice.DeviceModel,
                DeviceFeature = webHidDevice.DeviceFeature,
                Manufacturer = webHidDevice.Manufacturer,
                CanLog = false, // can not exporting log file
            };

            result.Add(info);
        }

        return result;
    }
    /// <summary>
    /// The match ignores case. The three prefixes differ only in their PID digits, so at most one
    /// can match; for example "HID\VID_1FF7&amp;PID_0509&amp;MI_00" yields the SC26A entry.
    /// </summary>
    private static (string DeviceName, UcManufacturer Manufacturer, UcDeviceModel DeviceModel) GetDeviceNameAndModel(string deviceInstanceId)
    {
        if (deviceInstanceId.StartsWith(Sc26aUvcHidDeviceIdPrefix, StringComparison.OrdinalIgnoreCase))
        {
            return (Sc26aDeviceName, UcManufacturer.SYTAZO, UcDeviceModel.SC26A);
        }
        else if (deviceInstanceId.StartsWith(Sc26bUvcHidDeviceIdPrefix, StringComparison.OrdinalIgnoreCase))
        {
            return (Sc26bDeviceName, UcManufacturer.SYTAZO, UcDeviceModel.SC26B);
        }
        else if (deviceInstanceId.StartsWith(Sc29aUvcHidDeviceIdPrefix, StringComparison.OrdinalIgnoreCase))
        {
            return (Sc29aDeviceName, UcManufacturer.SYTAZO, UcDeviceModel.SC29A);
        }
        return ("Unknown", UcManufacturer.Unknown, UcDeviceModel.Unknown);
    }

    /// <summary>
    /// Returns the control interface path and a file interface path, which stays empty unless
    /// requested. When requested, it searches enabled HID interfaces in the same container with a
    /// different usage page and the record's own IDs; VID 0x1FF7 and PID 0x0511 give the prefix
    /// HID\VID_1FF7&amp;PID_0511. An unknown ID throws KeyNotFoundException, and no match throws
    /// FileNotFoundException.
    /// </summary>
    public override async Task<(string, string)> GetUvcHidDevicePathsAsync(string deviceId, bool withFileHidPath = false)
    {
        var realDeviceId = RealDeviceId(deviceId);
        if (!m_webHidDevices.TryGetValue(realDeviceId, out WebHidDevice? webHidDevice))
        {
            throw new KeyNotFoundException($"The device associated with `{deviceId}` does not have a device");
        }

        string hidPath = string.Empty;

        if (withFileHidPath)
        {
            // Web Camera File hid
            var findFileHidDevice = await Windows.Devices.Enumeration.DeviceInformation.FindAllAsync(
                $"{RestrictedPropertyNames.DeviceInterfaceEnabled}:={RestrictedPropertyNames.Boolean_True} AND {RestrictedPropertyNames.DeviceInterfaceClassGuid}:=\"{UC.Common.DeviceGuids.GUID_DEVINTERFACE_HID:B}\" " +
                $"AND {RestrictedPropertyNames.ContainerId}:=\"{webHidDevice.ContainerId}\" AND {RestrictedPropertyNames.DeviceInterfaceHidUsagePage}:={0xFF01} " +
                $"AND {RestrictedPropertyNames.DeviceInstanceId}:~<\"HID\\VID_{webHidDevice.VendorId:X4}&PID_{webHidDevice.ProductId:X4}\"",
                null, Windows.Devices.Enumeration.DeviceInformationKind.DeviceInterface);
            if (findFileHidDevice.Count == 0)
            {
                throw new FileNotFoundException($"The device associated with `{deviceId}` does not have file hid device");
            }

            // When several interfaces match, the first one returned is used.
            hidPath = findFileHidDevice[0].Id;
        }

        return (webHidDevice.DevicePath, hidPath);
    }

    /// <summary>
    /// Camera and audio lookups share FindDeviceByClassAsync and differ only in the device class
    /// GUID.
    /// </summary>
    public override async Task<Windows.Devices.Enumeration.DeviceInformation?> GetCameraDeviceInformationAsync(string deviceId) 
        => await FindDeviceByClassAsync(deviceId, Windows.Win32.PInvoke.GUID_DEVCLASS_CAMERA);

    public async Task<Windows.Devices.Enumeration.DeviceInformation?> GetAudioDeviceInformationAsync(string deviceId) 
        => await FindDeviceByClassAsync(deviceId, Windows.Win32.PInvoke.GUID_DEVCLASS_MEDIA);

    /// <summary>
    /// Searches device nodes rather than interfaces: present devices of the given class in the
    /// record's container whose instance ID starts with USB\VID_xxxx&amp;PID_xxxx, built from the
    /// stored VID and PID. It returns the first match or null and requests the children property.
    /// An unknown ID throws instead of returning null.
    /// </summary>
    private async Task<Windows.Devices.Enumeration.DeviceInformation?> FindDeviceByClassAsync(string deviceId, Guid classGuid)
    {
        var realDeviceId = RealDeviceId(deviceId);
        if (!m_webHidDevices.TryGetValue(realDeviceId, out WebHidDevice? webHidDevice))
        {
            throw new KeyNotFoundException($"The device associated with `{deviceId}` does not have a device");
        }

        var devices = await Windows.Devices.Enumeration.DeviceInformation.FindAllAsync(
            $"{RestrictedPropertyNames.DevicePresent}:={RestrictedPropertyNames.Boolean_True} AND {RestrictedPropertyNames.DeviceClassGuid}:=\"{classGuid:B}\" " +
            $"AND {RestrictedPropertyNames.ContainerId}:=\"{webHidDevice.ContainerId}\" AND {RestrictedPropertyNames.DeviceInstanceId}:~<\"USB\\VID_{webHidDevice.VendorId:X4}&PID_{webHidDevice.ProductId:X4}\"",
            [RestrictedPropertyNames.DeviceChildren], Windows.Devices.Enumeration.DeviceInformationKind.Device);

        return devices.FirstOrDefault();
    }

    /// <summary>
    /// An unknown ID yields an empty list rather than an exception. Empty version or key values are
    /// read again and stored on the shared record, so later GetDeviceInfos calls see them.
    /// </summary>
    public override async Task<IReadOnlyCollection<UcFirmwareInfo>> GetFirmwareInfosAsync(string deviceId)
    {
        List<UcFirmwareInfo> result = new();
        
        string realDeviceId = RealDeviceId(deviceId);
        if (m_webHidDevices.TryGetValue(realDeviceId, out WebHidDevice? webHidDevice))
        {
            if (string.IsNullOrWhiteSpace(webHidDevice.FirmwareVersion))
            {
                webHidDevice.FirmwareVersion = await GetFirmwareVersionAsync(webHidDevice.DevicePath);
            }
            if (string.IsNullOrWhiteSpace(webHidDevice.OtaKey))
            {
                webHidDevice.OtaKey = await GetOtaKeyAsync(webHidDevice.DevicePath);
            }

            var firmwareInfo = new UcFirmwareInfo()
            {
                FirmwareType = UcFirmwareType.Camera,
                FirmwareVersion = webHidDevice.FirmwareVersion,
                FirmwareName = webHidDevice.DeviceName,
                OtaKey = webHidDevice.OtaKey,
                CanLocalUpgrade = true,
                CanExportLog = false,
            };

            result.Add(firmwareInfo);
        }
        return result;
    }

    /// <summary>
    /// Checks run in order: firmware type, then file existence, then device lookup. An unknown ID
    /// therefore throws KeyNotFoundException only after the file check has passed.
    /// </summary>
    public override async Task UpgradeFirmwareAsync(string deviceId, UcFirmwareType firmwareType, string firmwareFilePath, IProgress<double> progress, CancellationToken token)
    {
        if (firmwareType != UcFirmwareType.Camera)
        {
            throw new NotSupportedException($"The device associated with `{deviceId}` does not support firmware type `{firmwareType}` upgrade");
        }

        if (string.IsNullOrWhiteSpace(firmwareFilePath) || !File.Exists(firmwareFilePath))
        {
            throw new FileNotFoundException($"The firmware file `{firmwareFilePath}` does not exist");
        }

        // Requesting the file path makes this throw when the file interface is absent. Past this
        // point fileHidPath is non-empty.
        var (ctrlHidPath, fileHidPath) = await GetUvcHidDevicePathsAsync(deviceId, true);

        await Common.Sytazo.SytazoCameraHidUtility.UpgradeFirmwareAsync(ctrlHidPath, fileHidPath!, firmwareFilePath, progress);
    }

    /// <summary>
    /// Uses only the control path. Any failure, including an unknown ID, is logged and turned into
    /// an empty string.
    /// </summary>
    public override async Task<string> GetSerialNumberAsync(string deviceId)
    {
        string sn = string.Empty;
        try
        {
            var (ctrlHidPath, _) = await GetUvcHidDevicePathsAsync(deviceId);
            sn = await UC.Common.Sytazo.SytazoCameraHidUtility.GetSerialNumberAsync(ctrlHidPath);
        }
        catch (Exception ex)
        {
            Logger.Error($"{ex}");
        }
        return sn;
    }
       
    #endregion
}
