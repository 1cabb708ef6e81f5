/*
 * Tracks USB video-bar interfaces, each a camera or an audio function, and exposes them as grouped
 * devices with HID paths, firmware info and upgrade. The constructor builds a device query from
 * the SupportedDevices table and starts a background watcher. Each watcher arrival starts an async
 * lookup of HID paths, firmware version and OTA key. Only when no removal or newer arrival
 * superseded that lookup is the record cached in m_devices and an Arrival raised. Removals drop
 * the cached record and raise Removal. The public queries read m_devices, group records by
 * DeviceId, and fill in missing HID paths or firmware values on demand.
 */
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Text;
using Windows.Devices.Enumeration;
using Windows.Win32;
using UC.Common;
using UC.Common.Sytazo;
using UC.Common.Logging;
using UC.Model;

namespace UC.Core.Sytazo.VideoBar;

[UcDeviceService(UcDeviceServicePriority.Default)]
internal class MxxxxBarDeviceService : SytazoCompositeDeviceServiceBase
{
    /// <summary>
    /// Display names shared by the camera and audio entries of one model; they replace the
    /// watcher-reported name for matched devices.
    /// </summary>
    private const string Ms07aDeviceName = "SOLLEVO UC S07";
    private const string Ms10eDeviceName = "SOLLEVO UC S15";
    private const string Mu08aDeviceName = "SyvoMex UMB202 Concam";
    public override string DeviceIdPrefix => "mxxxxbardevice-";

    /// <summary>
    /// Each model appears twice, once for its camera interface and once for its audio interface;
    /// the constructor's query and the vendor/product match in CreateMxxxxDeviceAsync both use this
    /// table.
    /// </summary>
    private static readonly ReadOnlyCollection<MxxxxBarDevice> SupportedDevices = new([
        MxxxxBarDevice.Ms07aCamera, MxxxxBarDevice.Ms07aAudio, // SOLLEVO UC S07
        MxxxxBarDevice.Ms10eCamera, MxxxxBarDevice.Ms10eAudio, // SOLLEVO UC S15
        MxxxxBarDevice.Mu08aCamera, MxxxxBarDevice.Mu08aAudio  // SyvoMex UMB202 Concam

    ]);

    /// <summary>
    /// Singleton: building it also builds the query and starts the watcher through the private
    /// constructor.
    /// </summary>
    public static readonly MxxxxBarDeviceService Instance = new();

    /// <summary>
    /// Query text built once in the constructor and reused for every watcher attempt.
    /// </summary>
    private readonly string MxxxxAqs;

    /// <summary>
    /// Keyed by device instance id, so one physical bar can hold a camera record and an audio
    /// record that share a DeviceId.
    /// </summary>
    private ConcurrentDictionary<string, MxxxxDevice> m_devices = new();

    // Instance ids whose arrival handling is still running, each with the token of its latest Added.
    private readonly Dictionary<string, object> m_pendingAdds = new();

    /// <summary>
    /// Set only after a watcher has started without throwing; it stays null if all three attempts
    /// fail.
    /// </summary>
    private DeviceWatcher? m_mxxxxHidWatcher;

    /// <summary>
    /// Builds an AQS filter for present USB-class devices whose instance id starts with one of the
    /// supported vendor/product prefixes, then starts monitoring without waiting for it.
    /// </summary>
    private MxxxxBarDeviceService()
    {
        var mxxxxAqsBuilder = new StringBuilder();
        mxxxxAqsBuilder.AppendLine("System.Devices.Present:=System.StructuredQueryType.Boolean#True AND");
        mxxxxAqsBuilder.AppendLine($"System.Devices.ClassGuid:=\"{PInvoke.GUID_DEVCLASS_USB:B}\"");
        mxxxxAqsBuilder.AppendLine("AND (");
        foreach (var device in SupportedDevices)
        {
            // The ~< operator is a starts-with match, so every interface instance under that
            // vendor/product id qualifies; each line ends with " OR" so the entries can be
            // chained.
            mxxxxAqsBuilder.AppendLine($"\t(System.Devices.DeviceInstanceId:~<\"USB\\VID_{device.VendorId:X4}&PID_{device.ProductId:X4}\") OR");
        }
        // With a two-character CRLF newline this cuts "OR" and the carriage return from the last
        // entry, leaving its space and line feed, so the group closes as "... ) \n)" with no
        // dangling OR.
        mxxxxAqsBuilder.Remove(mxxxxAqsBuilder.Length - 4, 3);
        mxxxxAqsBuilder.AppendLine(")");
        MxxxxAqs = mxxxxAqsBuilder.ToString();

        // Runs in the background so constructing Instance never blocks on device enumeration.
        _ = Task.Run(StartMonitorAsync);
    }

    /// <summary>
    /// Tries up to three times to create and start the watcher, pausing 2 seconds after each failed
    /// attempt; success breaks out at once.
    /// </summary>
    private async Task StartMonitorAsync()
    {
        // Initial 1-second pause before the first attempt.
        await Task.Delay(1000);

        Logger.Info("Mxxxx aqs: " + MxxxxAqs);

        const int count = 3;
        for (int i = 0; i < count; ++i)
        {
            DeviceWatcher? watcher = null;

            try
            {
                // create device watcher
                watcher = DeviceInformation.CreateWatcher(MxxxxAqs, ["System.Devices.ContainerId", "System.Devices.DeviceInstanceId", "System.Devices.Parent"], DeviceInformationKind.Device);

                // bind event handlers
                watcher.Added += MxxxxHidWatcher_Added;
                // Handlers are attached before Start so that arrivals reported during the initial
                // enumeration are not missed.
                watcher.Updated += MxxxxHidWatcher_Updated;
                watcher.Removed += MxxxxHidWatcher_Removed;
                watcher.EnumerationCompleted += MxxxxHidWatcher_EnumerationCompleted;

                // start device watcher
                watcher.Start();

                Logger.Info($"Mxxxx device service start success at {i + 1} attempt");

                // The field is assigned only after Start returns, so a failed attempt never leaves
                // a half-started watcher in it.
                m_mxxxxHidWatcher = watcher;

                break;
            }
            catch (Exception e)
            {
                Logger.Error($"Mxxxx device service start error: {e}");
            }

            // clear resource if start error
            if (watcher is not null)
            {
                // Cleanup of the failed attempt: handlers are detached first so the discarded
                // watcher cannot feed events into the service; an error here is logged and the
                // retry still goes ahead.
                try
                {
                    // unbind event handlers
                    watcher.Added -= MxxxxHidWatcher_Added;
                    watcher.Updated -= MxxxxHidWatcher_Updated;
                    watcher.Removed -= MxxxxHidWatcher_Removed;
                    watcher.EnumerationCompleted -= MxxxxHidWatcher_EnumerationCompleted;

                    // stop device watcher
                    watcher.Stop();
                    watcher = null;
                }
                catch (Exception e)
                {
                    Logger.Error($"Mxxxx watcher stop error: {e}");
                }
            }

            // wait a moment re-try
            await Task.Delay(2000);
        }
    }

    /// <summary>
    /// Updates are only logged; cached records are not refreshed from them.
    /// </summary>
    private void MxxxxHidWatcher_Updated(DeviceWatcher sender, DeviceInformationUpdate args)
    {
        Logger.Info("Mxxxx updated: " + args.Id);
    }

    private void MxxxxHidWatcher_EnumerationCompleted(DeviceWatcher sender, object args)
    {
        Logger.Info("Mxxxx enumeration completed");
    }

    private void MxxxxHidWatcher_Removed(DeviceWatcher sender, DeviceInformationUpdate args)
    {
        Logger.Info("Mxxxx removed: " + args.Id);
        // Keys are device instance ids, matching args.Id from Added. Removal of an id never
        // cached raises no change event; one whose Added handling has not finished is dropped, so
        // it is never cached.
        lock (m_pendingAdds)
        {
            // Dropping the pending entry makes any in-flight CreateMxxxxDeviceAsync for this id
            // see a token mismatch and skip caching.
            m_pendingAdds.Remove(args.Id);
            // Returns without an event when the id was never committed, such as an arrival still
            // reading HID values.
            if (m_devices.TryRemove(args.Id, out var device) == false)
            {
                return;
            }

            // notify device change
            OnDeviceChanged(device.DeviceId, device.DeviceModel, UcChangeType.Removal);
        }
    }

    /// <summary>
    /// Reads container id, parent instance id and vendor/product ids from the arrival, then hands
    /// off to the async creator so the watcher thread is not held during HID queries.
    /// </summary>
    private void MxxxxHidWatcher_Added(DeviceWatcher sender, DeviceInformation args)
    {
        // Braced format ("B") matches the {…:B} formatting used in the ContainerId queries; a
        // missing or non-Guid property becomes an empty string.
        var containerId = args.Properties["System.Devices.ContainerId"] is Guid id ? id.ToString("B") : "";
        var parent = (string?)args.Properties["System.Devices.Parent"] ?? "";
        // Vendor and product ids are taken from the instance id text by DevUtility.
        var (vendorId, productId) = DevUtility.ResolveVidAndPid(args.Id);
        Logger.Info($"Mxxxx added: {args.Name}({args.Id}), container: {containerId}, parent: {parent}");

        // Fire-and-forget: the result is not awaited.
        _ = CreateMxxxxDeviceAsync(args, containerId, parent, vendorId, productId).NoWarning();
    }

    /// <summary>
    /// Builds a record for one interface, reads its HID paths and firmware values, and commits it
    /// only if its pending token is still current. Example: Added(A) stores token T1; Removed(A)
    /// arrives during the HID reads and deletes the entry; the final check finds no entry and
    /// returns, so A is never cached. If a second Added(A) stored T2 instead, the first run sees T2
    /// ≠ T1 and returns, and only the second run commits.
    /// </summary>
    private async Task CreateMxxxxDeviceAsync(DeviceInformation device, string containerId, string parent, ushort vendorId, ushort productId)
    {
        var instanceId = device.Id;
        // A fresh object per call, compared by reference, identifies this particular arrival.
        var pendingToken = new object();
        lock (m_pendingAdds)
        {
            m_pendingAdds[instanceId] = pendingToken;
        }
        var deviceModel = UcDeviceModel.Unknown;
        var manufacturer = UcManufacturer.Unknown;
        var deviceName = device.Name;
        var isCamera = false;
        var isAudio = false;
        // An unmatched vendor/product pair keeps Unknown model and manufacturer, the watcher's
        // name and both flags false, so no HID reads are made for it.
        var mxxxxDevice = SupportedDevices.FirstOrDefault(a => a.VendorId == vendorId && a.ProductId == productId);
        if (mxxxxDevice is not null)
        {
            deviceModel = mxxxxDevice.DeviceModel;
            manufacturer = mxxxxDevice.Manufacturer;
            deviceName = mxxxxDevice.ProductName;
            isCamera = mxxxxDevice.IsCamera;
            isAudio = mxxxxDevice.IsAudio;
        }
        // DeviceId comes from FakeDeviceId applied to the parent instance id, not from this
        // interface's own id; records whose parent yields the same DeviceId are merged in
        // GetDeviceInfos.
        var avDevice = new MxxxxDevice
        {
            DeviceId = FakeDeviceId(parent),
            InstanceId = instanceId,
            DeviceName = deviceName,
            ContainerId = containerId,
            IsCamera = isCamera,
            IsAudio = isAudio,
            VendorId = vendorId,
            ProductId = productId,
            HubInstanceId = parent,
            Manufacturer = manufacturer,
            DeviceModel = deviceModel
        };
        if (avDevice.IsCamera)
        {
            // The two constants pick the control and the file HID interface respectively;
            // GetUvcHidDevicePathsAsync uses the same values when it fills in missing paths.
            avDevice.UvcCtrlHidDevicePath = await GetUvcHidDevicePathInternalAsync(containerId, vendorId, productId, 0xFF00);
            avDevice.UvcFileHidDevicePath = await GetUvcHidDevicePathInternalAsync(containerId, vendorId, productId, 0xFF01);
            // Version and OTA key are both read through the control path, which may be empty here;
            // a blank result is retried later by GetFirmwareInfosAsync.
            avDevice.FirmwareVersion = await GetValueByHidPathAsync(SytazoCameraHidUtility.GetVersionAsync, avDevice.UvcCtrlHidDevicePath, deviceName, "fm ver", 1);
            avDevice.OtaKey = await GetValueByHidPathAsync(SytazoCameraHidUtility.GetOtaKeyAsync, avDevice.UvcCtrlHidDevicePath, deviceName, "ota key", 1);
        }
        else if (avDevice.IsAudio)
        {
            // Audio interfaces have a single tool HID path used for both version and OTA key.
            avDevice.UacToolHidDevicePath = await GetUacToolHidDevicePathInternalAsync(containerId, vendorId, productId);
            avDevice.FirmwareVersion = await GetValueByHidPathAsync(SytazoAudioHidUtility.GetVersionAsync, avDevice.UacToolHidDevicePath, deviceName, "fm ver", 1);
            avDevice.OtaKey = await GetValueByHidPathAsync(SytazoAudioHidUtility.GetOtaKeyAsync, avDevice.UacToolHidDevicePath, deviceName, "ota key", 1);
        }

        lock (m_pendingAdds)
        {
            // Commits only if the entry still holds this call's token; a removal or a newer
            // arrival for the same instance id makes this run discard its result.
            if (!m_pendingAdds.TryGetValue(instanceId, out var currentToken) || currentToken != pendingToken)
            {
                return;
            }
            m_pendingAdds.Remove(instanceId);

            // cache the avDevice
            m_devices.AddOrUpdate(instanceId, avDevice, (_, _) => avDevice);

            // notify device change
            OnDeviceChanged(avDevice.DeviceId, deviceModel, UcChangeType.Arrival);
        }
    }

    /// <summary>
    /// Merges cached interface records by DeviceId into one VideoBar entry each. Name, model and
    /// manufacturer come from the first record of the group, and enumeration order of the
    /// concurrent dictionary is not defined. Example: a camera record and an audio record sharing a
    /// DeviceId give one entry with Camera | Loudspeaker | Microphone.
    /// </summary>
    public override IReadOnlyCollection<UcDeviceInfo> GetDeviceInfos()
    {
        List<UcDeviceInfo> devices = [];
        foreach (var avDeviceGroup in m_devices.Values.GroupBy(a => a.DeviceId))
        {
            var deviceInfo = new UcDeviceInfo
            {
                DeviceId = avDeviceGroup.Key,
                DeviceName = avDeviceGroup.First().DeviceName,
                FirmwareVersion = "",
                DeviceType = UcDeviceType.VideoBar,
                DeviceModel = avDeviceGroup.First().DeviceModel,
                DeviceFeature = UcDeviceFeature.None,
                Manufacturer = avDeviceGroup.First().Manufacturer,
                CanLog = false,
            };
            if (avDeviceGroup.Any(a => a.IsCamera))
            {
                deviceInfo.DeviceFeature |= UcDeviceFeature.Camera;
            }
            if (avDeviceGroup.Any(a => a.IsAudio))
            {
                deviceInfo.DeviceFeature |= UcDeviceFeature.Loudspeaker | UcDeviceFeature.Microphone;
            }
            devices.Add(deviceInfo);
        }
        return devices;
    }

    /// <summary>
    /// Finds the camera record for the DeviceId and returns its control and file HID paths, looking
    /// up any blank path again and storing it on the record. The file path is required only when
    /// withFileHidPath is true; otherwise it may come back empty. A missing record or a path still
    /// blank after lookup throws KeyNotFoundException.
    /// </summary>
    public override async Task<(string, string)> GetUvcHidDevicePathsAsync(string deviceId, bool withFileHidPath = false)
    {
        var avDevice = m_devices.Values.FirstOrDefault(a => a.DeviceId == deviceId && a.IsCamera);
        if (avDevice is null)
        {
            throw new KeyNotFoundException($"The device associated with `{deviceId}` does not exist");
        }

        if (string.IsNullOrWhiteSpace(avDevice.UvcCtrlHidDevicePath))
        {
            avDevice.UvcCtrlHidDevicePath = await GetUvcHidDevicePathInternalAsync(avDevice.ContainerId, avDevice.VendorId, avDevice.ProductId, 0xFF00);
        }
        if (withFileHidPath && string.IsNullOrWhiteSpace(avDevice.UvcFileHidDevicePath))
        {
            avDevice.UvcFileHidDevicePath = await GetUvcHidDevicePathInternalAsync(avDevice.ContainerId, avDevice.VendorId, avDevice.ProductId, 0xFF01);
        }
        if (string.IsNullOrWhiteSpace(avDevice.UvcCtrlHidDevicePath) || (withFileHidPath && string.IsNullOrWhiteSpace(avDevice.UvcFileHidDevicePath)))
        {
            throw new KeyNotFoundException($"The device associated with `{deviceId}` does not has hid devices");
        }

        Logger.Info($"Camera hid path: {avDevice.UvcCtrlHidDevicePath}, file hid path: {avDevice.UvcFileHidDevicePath}");

        return (avDevice.UvcCtrlHidDevicePath, avDevice.UvcFileHidDevicePath);
    }

    /// <summary>
    /// Returns one entry per cached interface with this DeviceId, or an empty list when none match.
    /// A blank version or OTA key is read again through the matching HID path and stored back on
    /// the record. The name gets a " Camera" or " Audio" suffix; a record that is neither keeps the
    /// bare name and Unknown type.
    /// </summary>
    public override async Task<IReadOnlyCollection<UcFirmwareInfo>> GetFirmwareInfosAsync(string deviceId)
    {
        List<UcFirmwareInfo> result = [];
        var avDevices = m_devices.Values.Where(a => a.DeviceId == deviceId);
        foreach (var device in avDevices)
        {
            var firmwareName = device.DeviceName;
            var firmwareType = UcFirmwareType.Unknown;

            if (device.IsCamera)
            {
                firmwareName += " Camera";
                firmwareType = UcFirmwareType.Camera;
                if (string.IsNullOrWhiteSpace(device.FirmwareVersion))
                {
                    device.FirmwareVersion = await GetValueByHidPathAsync(
                        SytazoCameraHidUtility.GetVersionAsync,
                        device.UvcCtrlHidDevicePath,
                        device.DeviceName,
                        "fm ver",
                        1);
                }
                if (string.IsNullOrWhiteSpace(device.OtaKey))
                {
                    device.OtaKey = await GetValueByHidPathAsync(
                        SytazoCameraHidUtility.GetOtaKeyAsync,
                        device.UvcCtrlHidDevicePath,
                        device.DeviceName,
                        "ota key",
                        1);
                }
            }
            else if (device.IsAudio)
            {
                firmwareName += " Audio";
                firmwareType = UcFirmwareType.Audio;
                if (string.IsNullOrWhiteSpace(device.FirmwareVersion))
                {
                    device.FirmwareVersion = await GetValueByHidPathAsync(
                        SytazoAudioHidUtility.GetVersionAsync,
                        device.UacToolHidDevicePath,
                        device.DeviceName,
                        "fm ver",
                        1);
                }
                if (string.IsNullOrWhiteSpace(device.OtaKey))
                {
                    device.OtaKey = await GetValueByHidPathAsync(
                        SytazoAudioHidUtility.GetOtaKeyAsync,
                        device.UacToolHidDevicePath,
                        device.DeviceName,
                        "ota key",
                        1);
                }
            }
            result.Add(new UcFirmwareInfo
            {
                FirmwareVersion = device.FirmwareVersion,
                FirmwareName = firmwareName,
                FirmwareType = firmwareType,
                OtaKey = device.OtaKey,
                CanLocalUpgrade = true,
                CanExportLog = true,
            });
        }
        return result;
    }

    /// <summary>
    /// Checks run in order: firmware type, then file existence, then HID path lookup, so an
    /// unsupported type throws before the file is examined. Audio uses the tool HID path; camera
    /// needs both control and file paths, since GetUvcHidDevicePathsAsync is called with
    /// withFileHidPath true.
    /// </summary>
    public override async Task UpgradeFirmwareAsync(string deviceId, UcFirmwareType firmwareType, string firmwareFilePath, IProgress<double>? progress, CancellationToken token)
    {
        if (firmwareType is not UcFirmwareType.Audio and not UcFirmwareType.Camera)
        {
            throw new NotSupportedException($"The device associated with `{deviceId}` does not support firmware type `{firmwareType}` upgrade");
        }

        if (string.IsNullOrWhiteSpace(firmwareFilePath) || !File.Exists(firmwareFilePath))
        {
            throw new FileNotFoundException($"The firmware file `{firmwareFilePath}` does not exist");
        }

        if (firmwareType is UcFirmwareType.Audio)
        {
            var uacToolHidDevicePath = await GetUacToolHidDevicePathAsync(deviceId);
            await SytazoAudioHidUtility.UpgradeFirmwareAsync(uacToolHidDevicePath, firmwareFilePath, progress);
        }
        else if (firmwareType is UcFirmwareType.Camera)
        {
            (string uvcCtrlHidDevicePath, string uvcFileHidDevicePath) = await GetUvcHidDevicePathsAsync(deviceId, true);
            await SytazoCameraHidUtility.UpgradeFirmwareAsync(uvcCtrlHidDevicePath, uvcFileHidDevicePath, firmwareFilePath, progress);
        }
    }

    /// <summary>
    /// Same lazy pattern as the camera paths: a blank tool path is looked up again and stored; a
    /// missing record or a path still blank throws KeyNotFoundException.
    /// </summary>
    public override async Task<string> GetUacToolHidDevicePathAsync(string deviceId)
    {
        var avDevice = m_devices.Values.FirstOrDefault(a => a.DeviceId == deviceId && a.IsAudio);
        if (avDevice is null)
        {
            throw new KeyNotFoundException($"The device associated with `{deviceId}` does not exist");
        }

        if (string.IsNullOrWhiteSpace(avDevice.UacToolHidDevicePath))
        {
            avDevice.UacToolHidDevicePath = await GetUacToolHidDevicePathInternalAsync(avDevice.ContainerId, avDevice.VendorId, avDevice.ProductId);
        }
        if (string.IsNullOrWhiteSpace(avDevice.UacToolHidDevicePath))
        {
            throw new KeyNotFoundException($"The device associated with `{deviceId}` does not has a uac tool device");
        }

        return avDevice.UacToolHidDevicePath;
    }

    /// <summary>
    /// Searches present media-class devices in the audio record's container whose instance id
    /// starts with its vendor/product prefix, requesting the Children property; returns the first
    /// match or null when none is found, and throws when no audio record exists for the DeviceId.
    /// </summary>
    public override async Task<DeviceInformation?> GetAudioDeviceInformationAsync(string deviceId)
    {
        var avDevice = m_devices.Values.FirstOrDefault(a => a.DeviceId == deviceId && a.IsAudio);
        if (avDevice is null)
        {
            throw new KeyNotFoundException($"The device associated with `{deviceId}` does not exist");
        }

        var audioDevices = await DeviceInformation.FindAllAsync(
            $"System.Devices.Present:=System.StructuredQueryType.Boolean#True AND System.Devices.ClassGuid:=\"{PInvoke.GUID_DEVCLASS_MEDIA:B}\" AND System.Devices.ContainerId:=\"{avDevice.ContainerId}\" AND System.Devices.DeviceInstanceId:~<\"USB\\VID_{avDevice.VendorId:X4}&PID_{avDevice.ProductId:X4}\"",
            ["System.Devices.Children"],
            DeviceInformationKind.Device);
        return audioDevices.FirstOrDefault();
    }

    /// <summary>
    /// Same search as the audio variant but for camera-class devices and without extra properties;
    /// returns the first match or null.
    /// </summary>
    public override async Task<DeviceInformation?> GetCameraDeviceInformationAsync(string deviceId)
    {
        var avDevice = m_devices.Values.FirstOrDefault(a => a.DeviceId == deviceId && a.IsCamera);
        if (avDevice is null)
        {
            throw new KeyNotFoundException($"The device associated with `{deviceId}` does not exist");
        }

        var cameraDevices = await DeviceInformation.FindAllAsync(
            $"System.Devices.Present:=System.StructuredQueryType.Boolean#True AND System.Devices.ClassGuid:=\"{PInvoke.GUID_DEVCLASS_CAMERA:B}\" AND System.Devices.ContainerId:=\"{avDevice.ContainerId}\" AND System.Devices.DeviceInstanceId:~<\"USB\\VID_{avDevice.VendorId:X4}&PID_{avDevice.ProductId:X4}\"",
            null,
            DeviceInformationKind.Device);
        return cameraDevices.FirstOrDefault();
    }

    /// <summary>
    /// Always throws: these devices have no UAC control HID path.
    /// </summary>
    public override Task<string> GetUacCtrlHidDevicePathAsync(string deviceId)
    {
        throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
    }

    /// <summary>
    /// Static table of supported interfaces; every entry has exactly one of IsCamera and IsAudio
    /// set, and camera and audio entries of a model share its name, model and manufacturer.
    /// </summary>
    private class MxxxxBarDevice
    {
        public static readonly MxxxxBarDevice Ms07aAudio = new(0x1ff7, 0x040e, Ms07aDeviceName, false, true, UcDeviceModel.MS07A, UcManufacturer.SOLLEVO);
        public static readonly MxxxxBarDevice Ms07aCamera = new(0x1ff7, 0x051f, Ms07aDeviceName, true, false, UcDeviceModel.MS07A, UcManufacturer.SOLLEVO);

        public static readonly MxxxxBarDevice Ms10eAudio = new(0x1ff7, 0x0408, Ms10eDeviceName, false, true, UcDeviceModel.MS10E, UcManufacturer.SOLLEVO);
        public static readonly MxxxxBarDevice Ms10eCamera = new(0x1ff7, 0x051e, Ms10eDeviceName, true, false, UcDeviceModel.MS10E, UcManufacturer.SOLLEVO);

        public static readonly MxxxxBarDevice Mu08aAudio = new(0x0543, 0xa032, Mu08aDeviceName, false, true, UcDeviceModel.MU08A, UcManufacturer.SyvoMex);
        public static readonly MxxxxBarDevice Mu08aCamera = new(0x0543, 0xa033, Mu08aDeviceName, true, false, UcDeviceModel.MU08A, UcManufacturer.SyvoMex);

        public MxxxxBarDevice(ushort vendorId, ushort productId, string productName, bool isCamera, bool isAudio, UcDeviceModel deviceModel, UcManufacturer manufacturer)
        {
            VendorId = vendorId;
            ProductId = productId;
            ProductName = productName;
            IsCamera = isCamera;
            IsAudio = isAudio;
            DeviceModel = deviceModel;
            Manufacturer = manufacturer;
        }

        public ushort VendorId { get; }
        public ushort ProductId { get; }
        public string ProductName { get; }
        public bool IsCamera { get; }
        public bool IsAudio { get; }
        public UcDeviceModel DeviceModel { get; }
        public UcManufacturer Manufacturer { get; }
    }

    /// <summary>
    /// Cached state for one interface instance, keyed in m_devices by InstanceId; its path and
    /// firmware fields start empty and are filled at arrival or later on demand.
    /// </summary>
    private class MxxxxDevice
    {
        /// <summary>
        /// Init-only because it is the grouping key used by every DeviceId lookup.
        /// </summary>
        public required string DeviceId { get; init; }
        public required string InstanceId { get; set; }
        public required string DeviceName { get; set; }
        public required string ContainerId { get; set; }
        /// <summary>
        /// uvc hid path for control device
        /// </summary>
        public string UvcCtrlHidDevicePath { get; set; } = string.Empty;
        /// <summary>
        /// uvc hid path for file device
        /// </summary>
        public string UvcFileHidDevicePath { get; set; } = string.Empty;
        /// <summary>
        /// uac hid path for tool device
        /// </summary>
        public string UacToolHidDevicePath { get; set; } = string.Empty;
        public required bool IsCamera { get; set; }
        public required bool IsAudio { get; set; }
        /// <summary>
        /// Support get camera, audio and system firmware version
        /// </summary>
        public string FirmwareVersion { get; set; } = string.Empty;
        /// <summary>
        /// Support get camera, audio and system firmware ota key
        /// </summary>
        public string OtaKey { get; set; } = string.Empty;
        public required string HubInstanceId { get; set; }
        public ushort VendorId { get; set; }
        public ushort ProductId { get; set; }
        public UcDeviceModel DeviceModel { get; set; }
        public UcManufacturer Manufacturer { get; set; }
        /// <summary>
        /// Only audio interfaces report log export.
        /// </summary>
        public bool CanExportLog => IsAudio;
    }
}
