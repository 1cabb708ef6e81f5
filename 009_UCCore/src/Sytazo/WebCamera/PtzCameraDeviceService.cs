/*
 * Watches Windows for enabled HID control interfaces of two camera models, matched by a vendor
 * usage page, the control usage id and two instance-id prefixes, and keeps one record per
 * interface. Each record is reported through OnDeviceChanged on arrival and removal. The
 * singleton's constructor starts the watcher in the background and retries it on failure. Records
 * live in a concurrent dictionary keyed by HID interface path, which the watcher callbacks and the
 * public methods share. Public methods map the caller's id back through RealDeviceId, find sibling
 * interfaces of the same physical device by ContainerId and VID/PID, and pass those paths to the
 * HID and XU utility classes.
 */
using System.Collections.Concurrent;
using UC.Common;
using UC.Common.Sytazo;
using UC.Common.Logging;
using UC.Model;
using Windows.Devices.Enumeration;
using Windows.Win32;

namespace UC.Core.Sytazo.WebCamera;

// 打开支持的设备: (proprietary vendor specific ext)
// CtrlIface
// ▲
// ├ 设备路径(hid device path): HID\VID_1FF7&PID_0523&MI_02&Col01#7&3F1AA9&0&0000#{4D1E55B2-F16F-11CF-88CB-001111000030}
// ▼
// FileIface(optional)
// ▲
// ├ 设备路径(hid device path): HID\VID_1FF7&PID_0523&MI_02&Col02#7&2EBF2924&0&0001#{4D1E55B2-F16F-11CF-88CB-001111000030}
// ▼
[UcDeviceService(0)]
internal class PtzCameraDeviceService : SytazoVideoDeviceServiceBase
{
    /// <summary>
    /// Creating the singleton also starts monitoring, because the private constructor launches
    /// StartMonitorAsync.
    /// </summary>
    public static readonly PtzCameraDeviceService Instance = new();
    public override string DeviceIdPrefix => "ptzcameradevice-";

    private const string Sc802aDeviceName = "SOLLEVO UC P30";
    /// <summary>
    /// These prefixes are matched against DeviceInstanceId in two places: by the AQS starts-with
    /// operator in PtzHidAqs and by GetDeviceNameAndModel. Both must change together, or a watched
    /// interface would be named "Unknown".
    /// </summary>
    private const string Sc802aUvcHidDeviceIdPrefix = "HID\\VID_1FF7&PID_0523";

    private const string Sc805bDeviceName = "SyvoMex UMC211T";
    private const string Sc805bUvcHidDeviceIdPrefix = "HID\\VID_0543&PID_A040";

    /// <summary>
    /// Passed unchanged as the node argument to every SytazoXuUtility call below.
    /// </summary>
    private const uint NodeId = 4;

    /// <summary>
    /// The watcher matches this usage page plus UvcCtrlUsageId. The file-interface lookup in
    /// GetUvcHidDevicePathsAsync matches only UvcFileUsageId, container and VID/PID.
    /// </summary>
    private const ushort UvcUsagePage = 0xFF02;
    private const ushort UvcCtrlUsageId = 0x0001;
    private const ushort UvcFileUsageId = 0x0002;

    /// <summary>
    /// All terms are ANDed except the two parenthesised prefix terms, which are ORed, and ~&lt;
    /// means "starts with". The ushort constants interpolate as decimal, so the query reads
    /// UsagePage:=65282 and UsageId:=1. A file interface with usage id 2 on the same device
    /// therefore never becomes a record.
    /// </summary>
    private readonly string PtzHidAqs = $"" +
                                        $"System.Devices.InterfaceEnabled:=System.StructuredQueryType.Boolean#True AND " +
                                        $"System.Devices.InterfaceClassGuid:=\"{DeviceGuids.GUID_DEVINTERFACE_HID:B}\" AND " +
                                        $"System.DeviceInterface.Hid.UsagePage:={UvcUsagePage} AND " +
                                        $"System.DeviceInterface.Hid.UsageId:={UvcCtrlUsageId} AND " +
                                        $"(" +
                                        $"System.Devices.DeviceInstanceId:~<\"{Sc802aUvcHidDeviceIdPrefix}\" OR " +
                                        $"System.Devices.DeviceInstanceId:~<\"{Sc805bUvcHidDeviceIdPrefix}\"" +
                                        $")";

    /// <summary>
    /// Assigned only after Start succeeds, so it stays null if every attempt fails.
    /// </summary>
    private DeviceWatcher m_ptzHidWatcher;
    /// <summary>
    /// Keyed by the raw HID interface path (DeviceInformation.Id). Watcher threads and callers
    /// touch it concurrently.
    /// </summary>
    private ConcurrentDictionary<string, PtzHidDevice> m_ptzHidDevices = new();

    private PtzCameraDeviceService()
    {
        // Runs on the thread pool so that constructing the singleton does not wait for the delay
        // and retries.
        Task.Run(StartMonitorAsync);
    }

    private async Task StartMonitorAsync()
    {
        await Task.Delay(TimeSpan.FromMilliseconds(1000));

        Logger.Info($"Ptz aqs: {PtzHidAqs}");

        // Makes up to Constant.MaxAttempts tries and returns on the first successful Start. For
        // example, with three attempts that all fail, roughly 1 s + 3 × 2 s pass, no watcher
        // exists and no device is ever reported.
        for (var i = 0; i < Constant.MaxAttempts; i++)
        {
            DeviceWatcher watcher = null;
            try
            {
                // The two property names must be requested here for PtzHidWatcher_Added to find
                // them in args.Properties.
                watcher = DeviceInformation.CreateWatcher(
                    PtzHidAqs,
                    ["System.Devices.ContainerId", "System.Devices.DeviceInstanceId"],
                    DeviceInformationKind.DeviceInterface);
                // Handlers are attached before Start so that events raised during the initial
                // enumeration reach them.
                watcher.Added += PtzHidWatcher_Added;
                watcher.Updated += PtzHidWatcher_Updated;
                watcher.Removed += PtzHidWatcher_Removed;
                watcher.EnumerationCompleted += PtzHidWatcher_EnumerationCompleted;

                watcher.Start();
                Logger.Info($"Ptz device service start success at {i + 1} attempt");

                m_ptzHidWatcher = watcher;
                return;
            }
            catch (Exception e)
            {
                Logger.Error($"Ptz device service start error: {e}");
            }

            // A failed attempt detaches the handlers and stops the partly set-up watcher, so a
            // later retry does not leave two watchers feeding the same handlers.
            if (watcher != null)
            {
                try
                {
                    watcher.Added -= PtzHidWatcher_Added;
                    watcher.Updated -= PtzHidWatcher_Updated;
                    watcher.Removed -= PtzHidWatcher_Removed;
                    watcher.EnumerationCompleted -= PtzHidWatcher_EnumerationCompleted;
                    watcher.Stop();
                    watcher = null;
                }
                catch (Exception e)
                {
                    Logger.Error($"Ptz watcher stop error: {e}");
                }
            }

            await Task.Delay(TimeSpan.FromMilliseconds(2000));
        }
    }

    /// <summary>
    /// Only logged: property updates never change a stored record.
    /// </summary>
    private void PtzHidWatcher_Updated(DeviceWatcher sender, DeviceInformationUpdate args)
    {
        Logger.Info($"Ptz updated: {args.Id}");
    }

    private void PtzHidWatcher_EnumerationCompleted(DeviceWatcher sender, object args)
    {
        Logger.Info("Ptz enumeration completed");
    }

    private void PtzHidWatcher_Removed(DeviceWatcher sender, DeviceInformationUpdate args)
    {
        Logger.Info($"Ptz removed: {args.Id}");
        // Nothing is raised for an id that has no record in the dictionary.
        if (m_ptzHidDevices.TryRemove(args.Id, out var device))
            OnDeviceChanged(device.DeviceId, device.DeviceModel, UcChangeType.Removal);
    }

    private void PtzHidWatcher_Added(DeviceWatcher sender, DeviceInformation args)
    {
        // Missing properties become empty strings. Format "B" yields a braced GUID, the form later
        // quoted into the ContainerId terms of the sibling queries.
        var containerId = (args.Properties["System.Devices.ContainerId"] as Guid?)?.ToString("B") ?? "";
        var instanceId = args.Properties["System.Devices.DeviceInstanceId"] as string ?? "";
        // The parsed VID/PID is logged here and later rebuilt into the USB\ and HID\ instance-id
        // prefixes of the sibling queries.
        var (vendorId, productId) = instanceId.ResolveVidAndPid();
        Logger.Info($"Ptz added: {args.Name}({args.Id}), vid: 0x{vendorId:X4}, pid: 0x{productId:X4}, container: {containerId}");

        // Not awaited: the handler returns before the HID reads finish, so the Arrival event is
        // raised later from CreatePtzHidDeviceAsync.
        CreatePtzHidDeviceAsync(args, instanceId, containerId, vendorId, productId).NoWarning();
    }

    private async Task CreatePtzHidDeviceAsync(
        DeviceInformation device,
        string instanceId,
        string containerId,
        ushort vendorId,
        ushort productId)
    {
        // The two reads run one after the other over the control interface. Each helper logs its
        // errors and returns an empty string, so a record is still created when the device does
        // not answer, and GetFirmwareInfosAsync retries blank values later.
        var firmwareVersion = await GetFirmwareVersionAsync(device.Id);
        var otaKey = await GetOtaKeyAsync(device.Id);
        var (deviceName, manufacturer, deviceModel) = GetDeviceNameAndModel(instanceId);
        var hidDevice = new PtzHidDevice
        {
            DeviceId = FakeDeviceId(device.Id),
            InstanceId = instanceId,
            DevicePath = device.Id,
            DeviceName = deviceName,
            ContainerId = containerId,
            Manufacturer = manufacturer,
            DeviceFeature = UcDeviceFeature.Firmware,
            DeviceModel = deviceModel,
            VendorId = vendorId,
            ProductId = productId,
            FirmwareVersion = firmwareVersion,
            OtaKey = otaKey,
        };
        // A second Added for the same path replaces the record and raises another Arrival.
        m_ptzHidDevices.AddOrUpdate(device.Id, hidDevice, (_, _) => hidDevice);
        OnDeviceChanged(hidDevice.DeviceId, hidDevice.DeviceModel, UcChangeType.Arrival);
    }

    /// <summary>
    /// Returns an empty string on any exception instead of throwing.
    /// </summary>
    private static async Task<string> GetFirmwareVersionAsync(string hidPath)
    {
        var firmwareVersion = string.Empty;
        try
        {
            firmwareVersion = await SytazoCameraHidUtility.GetVersionAsync(hidPath);
        }
        catch (Exception e)
        {
            Logger.Error($"Ptz(`{hidPath}`) get fm ver error: {e}");
        }
        return firmwareVersion;
    }

    private static async Task<string> GetOtaKeyAsync(string hidPath)
    {
        var otaKey = string.Empty;
        try
        {
            otaKey = await SytazoCameraHidUtility.GetOtaKeyAsync(hidPath);
        }
        catch (Exception e)
        {
            Logger.Error($"Ptz(`{hidPath}`) get ota key error: {e}");
        }
        return otaKey;
    }

    /// <summary>
    /// Builds a snapshot of the current records in dictionary order. Concurrent adds or removes
    /// during the loop do not throw.
    /// </summary>
    public override IReadOnlyCollection<UcDeviceInfo> GetDeviceInfos()
    {
        var deviceInfos = new List<UcDeviceInfo>();
        foreach (var (_, hid) in m_ptzHidDevices)
        {
            var deviceInfo = new UcDeviceInfo
            {
                DeviceId = hid.DeviceId,
                DeviceName = hid.DeviceName,
                FirmwareVersion = hid.FirmwareVersion,
                DeviceType = UcDeviceType.PtzCamera,
                DeviceModel = hid.DeviceModel,
                DeviceFeature = hid.DeviceFeature,
                Manufacturer = hid.Manufacturer,
                CanLog = false,
            };
            deviceInfos.Add(deviceInfo);
        }
        return deviceInfos;
    }


    /// <summary>
    /// One record per control HID interface. FirmwareVersion and OtaKey are settable so
    /// GetFirmwareInfosAsync can fill them in later, and everything else is fixed at creation.
    /// </summary>
    class PtzHidDevice
    {
        public required string DeviceId { get; init; }
        public required string InstanceId { get; init; }
        public required string DevicePath { get; init; }
        public required string DeviceName { get; init; }
        public required string ContainerId { get; init; }
        public ushort VendorId { get; init; }
        public ushort ProductId { get; init; }
        public UcDeviceModel DeviceModel { get; init; }
        public UcManufacturer Manufacturer { get; init; }
        public UcDeviceFeature DeviceFeature { get; init; }
        public required string FirmwareVersion { get; set; }
        public required string OtaKey { get; set; }
        public uint NodeId { get; init; }
    }

    /// <summary>
    /// Uses a case-insensitive prefix test, with the Sc802a prefix checked first. An id matching
    /// neither prefix gets the "Unknown" name, manufacturer and model.
    /// </summary>
    private static (string deviceName, UcManufacturer manufacturer, UcDeviceModel deviceModel) GetDeviceNameAndModel(string deviceInstanceId)
    {
        if (deviceInstanceId.StartsWith(Sc802aUvcHidDeviceIdPrefix, StringComparison.OrdinalIgnoreCase))
        {
            return (Sc802aDeviceName, UcManufacturer.SOLLEVO, UcDeviceModel.SC802A);
        }
        else if (deviceInstanceId.StartsWith(Sc805bUvcHidDeviceIdPrefix, StringComparison.OrdinalIgnoreCase))
        {
            return (Sc805bDeviceName, UcManufacturer.SYTAZO, UcDeviceModel.SC805B);
        }
        return ("Unknown", UcManufacturer.Unknown, UcDeviceModel.Unknown);
    }

    public override async Task<DeviceInformation> GetCameraDeviceInformationAsync(string deviceId)
    {
        // Throws KeyNotFoundException when no record exists for the mapped id.
        var realDeviceId = RealDeviceId(deviceId);
        if (!m_ptzHidDevices.TryGetValue(realDeviceId, out var hid))
        {
            throw new KeyNotFoundException($"The device associated with `{deviceId}` does not have a device");
        }

        // Looks for the present camera-class device node in the same container whose USB instance
        // id starts with the record's VID/PID as four uppercase hex digits. For example, vid
        // 0x1FF7 and pid 0x0523 give the prefix "USB\VID_1FF7&PID_0523".
        var aqs = $"" +
                  $"System.Devices.Present:=System.StructuredQueryType.Boolean#True AND " +
                  $"System.Devices.ClassGuid:=\"{PInvoke.GUID_DEVCLASS_CAMERA:B}\" AND " +
                  $"System.Devices.ContainerId:=\"{hid.ContainerId}\" AND " +
                  $"System.Devices.DeviceInstanceId:~<\"USB\\VID_{hid.VendorId:X4}&PID_{hid.ProductId:X4}\"";
        var devices = await DeviceInformation.FindAllAsync(aqs, null, DeviceInformationKind.Device);
        // Returns null when no such node is found.
        return devices.FirstOrDefault();
    }

    /// <summary>
    /// Item1 is the control interface path. Item2 is the file interface path, or an empty string
    /// when withFileHidPath is false.
    /// </summary>
    public override async Task<(string, string)> GetUvcHidDevicePathsAsync(string deviceId, bool withFileHidPath = false)
    {
        var realDeviceId = RealDeviceId(deviceId);
        if (!m_ptzHidDevices.TryGetValue(realDeviceId, out var hid))
        {
            throw new KeyNotFoundException($"The device associated with `{deviceId}` does not have a device");
        }

        var fileHidPath = "";
        if (withFileHidPath)
        {
            // Finds the file HID interface sharing the control interface's container and HID
            // VID/PID prefix. When several match, the first returned is used.
            var aqs = $"" +
                      $"System.Devices.InterfaceEnabled:=System.StructuredQueryType.Boolean#True AND " +
                      $"System.Devices.InterfaceClassGuid:=\"{DeviceGuids.GUID_DEVINTERFACE_HID:B}\" AND " +
                      $"System.Devices.ContainerId:=\"{hid.ContainerId}\" AND " +
                      $"System.DeviceInterface.Hid.UsageId:={UvcFileUsageId} AND " +
                      $"System.Devices.DeviceInstanceId:~<\"HID\\VID_{hid.VendorId:X4}&PID_{hid.ProductId:X4}\"";
            var devices = await DeviceInformation.FindAllAsync(aqs, null, DeviceInformationKind.DeviceInterface);
            if (devices.Count == 0)
            {
                throw new FileNotFoundException($"The device associated with `{deviceId}` does not have file hid device");
            }
            fileHidPath = devices[0].Id;
        }

        return (hid.DevicePath, fileHidPath);
    }

    public override Task ExportDeviceLogAsync(string deviceId, string logPath, IProgress<double> progress, CancellationToken token)
    {
        // Always throws, for every id.
        throw new NotSupportedException($"This device(`{deviceId}`) does not support exporting logs");
    }

    /// <summary>
    /// Uses only the control interface path. Lookup and read errors are logged, and the method then
    /// returns an empty string instead of throwing.
    /// </summary>
    public override async Task<string> GetSerialNumberAsync(string deviceId)
    {
        var sn = string.Empty;
        try
        {
            var (camPath, _) = await GetUvcHidDevicePathsAsync(deviceId);
            sn = await SytazoCameraHidUtility.GetSerialNumberAsync(camPath);
        }
        catch (Exception e)
        {
            Logger.Error($"{e}");
        }
        return sn;
    }

    public override async Task<IReadOnlyCollection<UcFirmwareInfo>> GetFirmwareInfosAsync(string deviceId)
    {
        var result = new List<UcFirmwareInfo>();

        deviceId = RealDeviceId(deviceId);
        if (m_ptzHidDevices.TryGetValue(deviceId, out var device))
        {
            // Blank values left by a failed read at arrival are fetched again here and stored in
            // the record, so later calls reuse them.
            if (string.IsNullOrWhiteSpace(device.FirmwareVersion))
            {
                device.FirmwareVersion = await GetFirmwareVersionAsync(device.DevicePath);
            }
            if (string.IsNullOrWhiteSpace(device.OtaKey))
            {
                device.OtaKey = await GetOtaKeyAsync(device.DevicePath);
            }
            // The list is empty when the device ID is unknown. Otherwise it always holds exactly
            // one Camera entry.
            result.Add(new UcFirmwareInfo
            {
                FirmwareType = UcFirmwareType.Camera,
                FirmwareVersion = device.FirmwareVersion,
                FirmwareName = device.DeviceName,
                OtaKey = device.OtaKey,
                CanLocalUpgrade = true,
                CanExportLog = false,
            });
        }

        return result;
    }

    public override async Task UpgradeFirmwareAsync(
        string deviceId,
        UcFirmwareType firmwareType,
        string firmwareFilePath,
        IProgress<double> progress,
        CancellationToken token)
    {
        // Both argument checks run before any device lookup, so invalid arguments fail without
        // touching the device.
        if (firmwareType != UcFirmwareType.Camera)
        {
            throw new NotSupportedException($"The device associated with `{deviceId}` does not support firmware type `{firmwareType}` upgrade");
        }

        if (string.IsNullOrWhiteSpace(firmwareFilePath) || !File.Exists(firmwareFilePath))
        {
            throw new FileNotFoundException($"The firmware file `{firmwareFilePath}` does not exist");
        }

        // Requires the file interface: GetUvcHidDevicePathsAsync throws FileNotFoundException
        // before any upgrade work starts if it is absent.
        var (camPath, fileHidPath) = await GetUvcHidDevicePathsAsync(deviceId, true);
        await SytazoCameraHidUtility.UpgradeFirmwareAsync(camPath, fileHidPath, firmwareFilePath, progress);
        // The returned task completes two minutes after the utility call finishes, and callers
        // awaiting it wait that long.
        await Task.Delay(TimeSpan.FromMinutes(2));
    }

    /// <summary>
    /// Unlike GetCameraDeviceInformationAsync, this returns a capture-category interface path
    /// rather than a device node, and it throws instead of returning null when nothing matches.
    /// </summary>
    private async Task<string> GetCameraPathAsync(string deviceId)
    {
        var realDeviceId = RealDeviceId(deviceId);
        if (!m_ptzHidDevices.TryGetValue(realDeviceId, out var hid))
        {
            throw new KeyNotFoundException($"The device associated with `{deviceId}` does not have a device");
        }

        var aqs = $"" +
                  $"System.Devices.InterfaceEnabled:=System.StructuredQueryType.Boolean#True AND " +
                  $"System.Devices.InterfaceClassGuid:=\"{DeviceGuids.KSCATEGORY_CAPTURE:B}\" AND " +
                  $"System.Devices.ContainerId:=\"{hid.ContainerId}\" AND " +
                  $"System.Devices.DeviceInstanceId:~<\"USB\\VID_{hid.VendorId:X4}&PID_{hid.ProductId:X4}\"";
        var devices = await DeviceInformation.FindAllAsync(aqs, null, DeviceInformationKind.DeviceInterface);
        if (!devices.Any())
        {
            throw new KeyNotFoundException($"The device associated with `{deviceId}` does not have a camera device");
        }
        return devices[0].Id;
    }

    public override async Task SetCameraModeAsync(string deviceId, int mode)
    {
        var camPath = await GetCameraPathAsync(deviceId);
        // The mode value is passed through without any range check.
        await SytazoXuUtility.SetAiModeAsync(camPath, NodeId, mode);
    }

    public override async Task<int> GetCameraModeAsync(string deviceId)
    {
        var camPath = await GetCameraPathAsync(deviceId);
        return await SytazoXuUtility.GetAiModeAsync(camPath, NodeId);
    }

    public override async Task AdjustTracingLeftAsync(string deviceId)
    {
        var camPath = await GetCameraPathAsync(deviceId);
        // The third argument selects the direction: this method sends 0 and
        // AdjustTracingRightAsync sends 1.
        await SytazoXuUtility.AdjustTracingTargetAsync(camPath, NodeId, 0);
    }

    public override async Task AdjustTracingRightAsync(string deviceId)
    {
        var camPath = await GetCameraPathAsync(deviceId);
        await SytazoXuUtility.AdjustTracingTargetAsync(camPath, NodeId, 1);
    }
}
