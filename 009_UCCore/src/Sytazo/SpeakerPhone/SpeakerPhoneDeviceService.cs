/*
 * Watches for supported speakerphones' HID interfaces, keeps one record per interface path, and
 * serves device, firmware and log requests for them. The singleton's constructor builds a device
 * query from the supported-device table and starts monitoring in the background. Watcher events
 * feed arrivals into CreateSpHidDeviceAsync, which reads firmware data before publishing the
 * device. Removals drop the record. A pending-token map, shared under one lock with the device
 * map, makes sure a stale or removed arrival is never published. Public methods take the outward
 * device id, map it back to the interface path and look up the stored record.
 */
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Text;
using UC.Common;
using UC.Common.Sytazo;
using UC.Common.Logging;
using UC.Model;
using Windows.Devices.Enumeration;

namespace UC.Core.Sytazo.SpeakerPhone;

[UcDeviceService(0)]
internal class SpeakerPhoneDeviceService : SytazoAudioDeviceServiceBase
{
    private const string Bm32DeviceName = "SOLLEVO UC BM35";
    private const string Bm51dDeviceName = "SOLLEVO UC BM45";
    private const string Bm52cDeviceName = "SyvoMex UMS301T";

    /// <summary>
    /// Catalogue of recognised VID/PID pairs; it shapes the watcher query and supplies model, maker
    /// and display name on arrival.
    /// </summary>
    private static readonly ReadOnlyCollection<SpeakerPhoneDevice> SupportedDevices = new List<SpeakerPhoneDevice>(3)
    {
        SpeakerPhoneDevice.Bm32,
        SpeakerPhoneDevice.Bm51d,
        SpeakerPhoneDevice.Bm52c
    }.AsReadOnly();

    /// <summary>
    /// Creating the singleton runs the constructor, which also starts device monitoring.
    /// </summary>
    public static readonly SpeakerPhoneDeviceService Instance = new();

    public override string DeviceIdPrefix => "speakerphonedevice-";

    /// <summary>
    /// Query string, built once in the constructor, passed to the watcher and logged at startup.
    /// </summary>
    private readonly string SpHidAqs;
    private DeviceWatcher? m_spHidWatcher;
    /// <summary>
    /// Keyed by interface path (DeviceInformation.Id), not by the outward device id.
    /// </summary>
    private ConcurrentDictionary<string, SpHidDevice> m_spHidDevices = [];
    // Paths whose arrival handling is still running, each with the token of its latest Added.
    private readonly Dictionary<string, object> m_pendingSpHids = [];

    private SpeakerPhoneDeviceService()
    {
        // The query matches enabled HID interfaces whose instance id begins with a supported
        // VID/PID on interface MI_01.
        StringBuilder sb = new();
        sb.AppendLine($"{SystemProperties.System.Devices.InterfaceEnabled}:=System.StructuredQueryType.Boolean#True AND");
        sb.AppendLine($"{SystemProperties.System.Devices.InterfaceClassGuid}:=\"{DeviceGuids.GUID_DEVINTERFACE_HID:B}\"");

        sb.AppendLine("AND (");
        foreach (var supportedDevice in SupportedDevices)
        {
            // For Bm32 this yields a prefix match on "HID\VID_1FF7&PID_040F&MI_01"; each clause
            // ends in OR so clauses can be chained.
            sb.AppendLine($"\t({SystemProperties.System.Devices.DeviceInstanceId}:~<\"HID\\VID_{supportedDevice.VendorId:X4}&PID_{supportedDevice.ProductId:X4}&MI_01\") OR");
        }
        // Cuts the OR left after the last clause before the group is closed.
        sb.Remove(sb.Length - 4, 3);
        sb.AppendLine(")");

        SpHidAqs = sb.ToString();
        // Fire-and-forget: the constructor returns before the watcher exists, so early queries see
        // no devices.
        _ = Task.Run(StartMonitorAsync);
    }

    private async Task StartMonitorAsync()
    {
        // Wait for services to stabilize
        await Task.Delay(1000);
        Logger.Info("Sp aqs: " + SpHidAqs);

        // Retries up to Constant.MaxAttempts times, 2 seconds apart; if every attempt fails,
        // m_spHidWatcher stays null and nothing is tracked.
        for (var i = 0; i < Constant.MaxAttempts; i++)
        {
            DeviceWatcher? watcher = null;
            try
            {
                watcher = DeviceInformation.CreateWatcher(
                            SpHidAqs,
                            [
                                SystemProperties.System.Devices.ContainerId,
                                SystemProperties.System.Devices.DeviceInstanceId
                            ],
                            DeviceInformationKind.DeviceInterface);
                watcher.Added += SpHidWatcher_Added;
                watcher.Updated += SpHidWatcher_Updated;
                watcher.Removed += SpHidWatcher_Removed;
                watcher.EnumerationCompleted += SpHidWatcher_EnumerationCompleted;
                watcher.Start();
                Logger.Info($"Sp device service start success at {i + 1} attempt");

                // Stored only after Start succeeds, and the loop exits, so the cleanup below runs
                // only for a failed attempt.
                m_spHidWatcher = watcher;

                break;
            }
            catch (Exception exp)
            {
                Logger.Error($"Sp device service start error: {exp}");
            }

            // Unhooks and stops a half-set-up watcher so a failed attempt leaves no live handlers
            // before the next try.
            if (watcher != null)
            {
                try
                {
                    watcher.Added -= SpHidWatcher_Added;
                    watcher.Updated -= SpHidWatcher_Updated;
                    watcher.Removed -= SpHidWatcher_Removed;
                    watcher.EnumerationCompleted -= SpHidWatcher_EnumerationCompleted;
                    watcher.Stop();
                    watcher = null;
                }
                catch (Exception exp)
                {
                    Logger.Error($"Sp watcher stop error: {exp}");
                }
            }

            await Task.Delay(2000);
        }
    }

    private void SpHidWatcher_Updated(DeviceWatcher sender, DeviceInformationUpdate args)
    {
        Logger.Info("Sp updated: " + args.Id);
    }

    private void SpHidWatcher_EnumerationCompleted(DeviceWatcher sender, object args)
    {
        Logger.Info("Sp enumeration completed");
    }

    private void SpHidWatcher_Removed(DeviceWatcher sender, DeviceInformationUpdate args)
    {
        Logger.Info("Sp removed: " + args.Id);
        
        // A removal is reported only for a device already stored. If a device is removed before
        // CreateSpHidDeviceAsync finishes, its pending mark is dropped so the entry is never added.
        lock (m_pendingSpHids)
        {
            m_pendingSpHids.Remove(args.Id);
            // Raises Removal only when a published record existed, so a device removed
            // mid-creation gets no Arrival and no Removal.
            if (m_spHidDevices.TryRemove(args.Id, out var spHidDev))
            {
                OnDeviceChanged(spHidDev.DeviceId, spHidDev.DeviceModel, UcChangeType.Removal);
            }
        }
    }

    private void SpHidWatcher_Added(DeviceWatcher sender, DeviceInformation args)
    {
        // ContainerId is formatted in braced "B" form, matching how GetAudioDeviceInformationAsync
        // quotes it; a missing value becomes an empty string.
        string containerId = args.Properties[SystemProperties.System.Devices.ContainerId] is Guid containerIdGuid ? containerIdGuid.ToString("B") : "";
        // A missing instance id becomes an empty string before the VID/PID are parsed from it.
        string deviceInstance = (string)(args.Properties[SystemProperties.System.Devices.DeviceInstanceId] ?? "");

        var (vendorId, productId) = DevUtility.ResolveVidAndPid(deviceInstance);

        Logger.Info($"Sp added: {args.Name}({args.Id}), vid: 0x{vendorId:X4}, pid: 0x{productId:X4}, container: {containerId}");

        // Not awaited, so the watcher callback returns at once while firmware data is read.
        _ = CreateSpHidDeviceAsync(args, deviceInstance, containerId, vendorId, productId).NoWarning();
    }

    private async Task CreateSpHidDeviceAsync(DeviceInformation device, string instanceId, string containerId, ushort vendorId, ushort productId)
    {
        // Fresh token per call; a later Added for the same path replaces it, which makes this
        // call's result stale.
        var pending = new object();
        lock (m_pendingSpHids)
        {
            m_pendingSpHids[device.Id] = pending;
        }

        var deviceModel = UcDeviceModel.Unknown;
        var manufacturer = UcManufacturer.Unknown;
        var deviceName = device.Name;

        // Unlisted VID/PID pairs still get stored, as Unknown model and maker with the watcher's
        // name.
        var supportedDevice = SupportedDevices.FirstOrDefault(a => a.VendorId == vendorId && a.ProductId == productId);
        if (supportedDevice != null)
        {
            deviceModel = supportedDevice.DeviceModel;
            manufacturer = supportedDevice.Manufacturer;
            deviceName = supportedDevice.ProductName;
        }

        // Both reads swallow errors and return an empty string, so an unreadable device is still
        // published and its values are retried later.
        var fmVer = await GetFirmwareVersionAsync(device.Id);
        var otaKey = await GetOtaKeyAsync(device.Id);

        SpHidDevice hidDevice = new()
        {
            DeviceId = FakeDeviceId(device.Id),
            InstanceId = instanceId,
            DevicePath = device.Id,
            DeviceName = deviceName,
            ContainerId = containerId,
            Manufacturer = manufacturer,
            DeviceFeature = UcDeviceFeature.Microphone | UcDeviceFeature.Camera,
            DeviceModel = deviceModel,
            VendorId = vendorId,
            ProductId = productId,
            FirmwareVersion = fmVer,
            OtaKey = otaKey
        };

        lock (m_pendingSpHids)
        {
            // Publishes only if this call's token is still current: a Removed deletes it and a
            // newer Added replaces it, and either makes this call return without storing.
            if (!m_pendingSpHids.TryGetValue(device.Id, out var current) || current != pending)
                return;
            m_pendingSpHids.Remove(device.Id);

            // AddOrUpdate overwrites any earlier record for the same path.
            _ = m_spHidDevices.AddOrUpdate(device.Id, hidDevice, (_, _) => hidDevice);

            // Raised inside the lock so a concurrent Removed cannot slip its Removal in before
            // this Arrival.
            OnDeviceChanged(hidDevice.DeviceId, hidDevice.DeviceModel, UcChangeType.Arrival);
        }
    }

    /// <summary>
    /// Returns an empty string on failure; callers treat blank as "not yet known".
    /// </summary>
    private static async Task<string> GetFirmwareVersionAsync(string hidPath)
    {
        var firmwareVersion = string.Empty;
        try
        {
            firmwareVersion = await SytazoAudioHidUtility.GetVersionAsync(hidPath);
        }
        catch (Exception exp)
        {
            Logger.Error($"Sp(`{hidPath}`) get fm ver error: {exp}");
        }

        return firmwareVersion;
    }

    private static async Task<string> GetOtaKeyAsync(string hidPath)
    {
        var otaKey = string.Empty;
        try
        {
            otaKey = await SytazoAudioHidUtility.GetOtaKeyAsync(hidPath);
        }
        catch (Exception exp)
        {
            Logger.Error($"Sp(`{hidPath}`) get ota key error: {exp}");
        }

        return otaKey;
    }

    /// <summary>
    /// Builds a fresh list from the current records each call; every entry is typed SpeakerPhone
    /// and marked loggable.
    /// </summary>
    public override IReadOnlyCollection<UcDeviceInfo> GetDeviceInfos()
    {
        List<UcDeviceInfo> deviceInfos = [];

        foreach (var (k, v) in m_spHidDevices)
        {
            UcDeviceInfo deviceInfo = new()
            {
                DeviceId = v.DeviceId,
                DeviceName = v.DeviceName,
                FirmwareVersion = v.FirmwareVersion,
                DeviceType = UcDeviceType.SpeakerPhone,
                DeviceModel = v.DeviceModel,
                DeviceFeature = v.DeviceFeature,
                Manufacturer = v.Manufacturer,
                CanLog = true
            };
            deviceInfos.Add(deviceInfo);
        }

        return deviceInfos;
    }

    public override async Task ExportDeviceLogAsync(string deviceId, string logPath, IProgress<double> progress, CancellationToken token)
    {
        // Resolves the interface path first, so an unknown id throws KeyNotFoundException before
        // any export starts.
        await SytazoAudioHidUtility.ExportLogAsync(await GetUacToolHidDevicePathAsync(deviceId), logPath, progress, 1);
    }

    public override async Task<IReadOnlyCollection<UcFirmwareInfo>> GetFirmwareInfosAsync(string deviceId)
    {
        List<UcFirmwareInfo> result = [];

        // Unknown ids yield an empty list rather than an exception, unlike GetSpHidDevice.
        var realDeviceId = RealDeviceId(deviceId);
        if (m_spHidDevices.TryGetValue(realDeviceId, out var device))
        {
            // Refills values left blank by a failed read at arrival; a successful refill is kept
            // on the stored record.
            if (string.IsNullOrWhiteSpace(device.FirmwareVersion))
            {
                device.FirmwareVersion = await GetFirmwareVersionAsync(device.DevicePath);
            }

            if (string.IsNullOrWhiteSpace(device.OtaKey))
            {
                device.OtaKey = await GetOtaKeyAsync(device.DevicePath);
            }

            result.Add(new UcFirmwareInfo
            {
                FirmwareType = UcFirmwareType.Audio,
                FirmwareVersion = device.FirmwareVersion,
                FirmwareName = device.DeviceName,
                OtaKey = device.OtaKey,
                CanLocalUpgrade = true,
                CanExportLog = true
            });
        }

        return result;
    }

    public override async Task UpgradeFirmwareAsync(string deviceId, UcFirmwareType firmwareType, string firmwareFilePath, IProgress<double> progress, CancellationToken token)
    {
        // Audio is the only type this service lists in GetFirmwareInfosAsync, so it is the
        // only type it accepts.
        if (firmwareType != UcFirmwareType.Audio)
            throw new NotSupportedException($"The device associated with `{deviceId}` does not support firmware type `{firmwareType}` upgrade");

        // Checked before the device lookup, so a bad path is reported even for an unknown device.
        if (string.IsNullOrWhiteSpace(firmwareFilePath) || !File.Exists(firmwareFilePath))
            throw new FileNotFoundException($"The firmware file `{firmwareFilePath}` does not exist");

        await SytazoAudioHidUtility.UpgradeFirmwareAsync(await GetUacToolHidDevicePathAsync(deviceId), firmwareFilePath, progress);
    }

    /// <summary>
    /// Maps the outward id back to the interface path and throws KeyNotFoundException when no
    /// record exists.
    /// </summary>
    private SpHidDevice GetSpHidDevice(string deviceId)
    {
        var realDeviceId = RealDeviceId(deviceId);
        if (!m_spHidDevices.TryGetValue(realDeviceId, out var device))
            throw new KeyNotFoundException($"The device associated with `{deviceId}` does not exist");

        return device;
    }

    public override Task<string> GetUacToolHidDevicePathAsync(string deviceId) => Task.FromResult(GetSpHidDevice(deviceId).DevicePath);

    public override async Task<DeviceInformation?> GetAudioDeviceInformationAsync(string deviceId)
    {
        var device = GetSpHidDevice(deviceId);

        // Finds the present media-class device in the same container whose instance id begins with
        // the USB VID/PID, e.g. "USB\VID_0543&PID_A041" for Bm52c.
        var audioDevices = await DeviceInformation.FindAllAsync(
                    $"{SystemProperties.System.Devices.Present}:=System.StructuredQueryType.Boolean#True AND {SystemProperties.System.Devices.ClassGuid}:=\"{Windows.Win32.PInvoke.GUID_DEVCLASS_MEDIA:B}\" AND {SystemProperties.System.Devices.ContainerId}:=\"{device.ContainerId}\" AND {SystemProperties.System.Devices.DeviceInstanceId}:~<\"USB\\VID_{device.VendorId:X4}&PID_{device.ProductId:X4}\"",
                    [
                                    SystemProperties.System.Devices.Children
                    ], DeviceInformationKind.Device);

        // Null when no matching audio device is present.
        return audioDevices.FirstOrDefault();
    }

    /// <summary>
    /// Always throws for this device type.
    /// </summary>
    public override Task<string> GetUacCtrlHidDevicePathAsync(string deviceId)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    /// <summary>
    /// Immutable entry pairing a USB VID/PID with the display name, model and maker reported for
    /// it.
    /// </summary>
    private class SpeakerPhoneDevice(ushort vendorId, ushort productId, string productName, UcDeviceModel deviceModel, UcManufacturer manufacturer)
    {
        public ushort VendorId { get; } = vendorId;

        public ushort ProductId { get; } = productId;

        public string ProductName { get; } = productName;

        public UcDeviceModel DeviceModel { get; } = deviceModel;

        public UcManufacturer Manufacturer { get; } = manufacturer;

        public static readonly SpeakerPhoneDevice Bm32 = new(0x1FF7, 0x040F, Bm32DeviceName, UcDeviceModel.BM32, UcManufacturer.SOLLEVO);
        public static readonly SpeakerPhoneDevice Bm51d = new(0x1FF7, 0x0455, Bm51dDeviceName, UcDeviceModel.BM51D, UcManufacturer.SOLLEVO);
        public static readonly SpeakerPhoneDevice Bm52c = new(0x0543, 0xA041, Bm52cDeviceName, UcDeviceModel.BM52C, UcManufacturer.SyvoMex);
    }

    /// <summary>
    /// Per-interface record; DeviceId is the outward id, while DevicePath is the map key and the
    /// target of HID calls.
    /// </summary>
    private class SpHidDevice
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

        /// <summary>
        /// Settable so GetFirmwareInfosAsync can fill it in later when the read at arrival failed.
        /// </summary>
        public string FirmwareVersion { get; set; } = string.Empty;

        public string OtaKey { get; set; } = string.Empty;
    }
}
