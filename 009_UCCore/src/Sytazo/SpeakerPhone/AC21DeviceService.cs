/*
 * Watches for connected USB devices whose instance id matches a small vendor and product table,
 * using a Windows device watcher with an advanced query syntax (AQS) filter, and keeps a
 * concurrent table of them keyed by device path. The static constructor fills the table and then
 * creates the single instance, whose constructor builds the query and starts monitoring in the
 * background. An added device has its firmware version and OTA key read over HID before it is
 * stored and an arrival is raised; a removed device is dropped and a removal is raised. Log export
 * and firmware upgrade look a device up by its public id and pass its device path to the HID
 * utility.
 */
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Text;
using UC.Common;
using UC.Common.Logging;
using UC.Common.Sytazo;
using UC.Model;
using Windows.Devices.Enumeration;
using Windows.Foundation;
using Windows.Win32;

namespace UC.Core.Sytazo.SpeakerPhone;

[UcDeviceService]
internal class AC21DeviceService : SytazoAudioDeviceServiceBase
{
    private const String AC21BDeviceName = "SOLLEVO UC AC21B";
    /// <summary>
    /// Fixed description of one supported product, used both to build the watcher query and to map
    /// a resolved vendor and product pair to a model, manufacturer and display name.
    /// </summary>
    private class AC21Device(
        UInt16 vendorId,
        UInt16 productId,
        String productName,
        UcDeviceModel deviceModel,
        UcManufacturer manufacturer)
    {
        public UInt16 VendorId { get; } = vendorId;

        public UInt16 ProductId { get; } = productId;

        public String ProductName { get; } = productName;

        public UcDeviceModel DeviceModel { get; } = deviceModel;

        public UcManufacturer Manufacturer { get; } = manufacturer;

        public static readonly AC21Device Ac21b = new(0x1FF7, 0x0601, AC21BDeviceName, UcDeviceModel.AC21B, UcManufacturer.SYTAZO);
    }

    /// <summary>
    /// State kept for one connected device; firmware version and OTA key stay empty when their HID
    /// read fails.
    /// </summary>
    private class ACDevice
    {
        public required String DeviceId { get; init; }

        public required String InstanceId { get; init; }

        public required String DevicePath { get; init; }

        public required String DeviceName { get; init; }

        public required String ContainerId { get; init; }

        public UInt16 VendorId { get; init; }

        public UInt16 ProductId { get; init; }

        public UcDeviceModel DeviceModel { get; init; }

        public UcManufacturer Manufacturer { get; init; }

        public UcDeviceFeature DeviceFeature { get; init; }

        public String FirmwareVersion { get; set; } = String.Empty;

        public String OtaKey { get; set; } = String.Empty;
    }

    private static readonly ReadOnlyCollection<AC21Device> SupportedDevices;

    public static readonly AC21DeviceService Instance;

    public override String DeviceIdPrefix => "ac21device-";

    private DeviceWatcher? m_ac21Watcher;

    /// <summary>
    /// Keyed by the watcher's device path (DeviceInformation.Id), the same key the Removed handler
    /// gets, while callers use DeviceId, so lookups by DeviceId scan the values.
    /// </summary>
    private readonly ConcurrentDictionary<String, ACDevice> m_ac21Devices = new();
    private readonly String Ac21Aqs;

    private AC21DeviceService()
    {
        StringBuilder aqs = new();
        aqs.AppendLine($"{Windows.Properties.System_Devices_Present}:=System.StructuredQueryType.Boolean#True AND");
        aqs.AppendLine($"{Windows.Properties.System_Devices_ClassGuid}:=\"{PInvoke.GUID_DEVCLASS_USB:B}\"");
        aqs.AppendLine($"AND (");
        // Each supported device adds a "starts with" (~<) clause on the instance id, for example
        // USB\VID_1FF7&PID_0601 for the one listed entry, so any interface or instance under that
        // pair matches.
        foreach (AC21Device device in SupportedDevices)
        {
            aqs.AppendLine($"\t({Windows.Properties.System_Devices_DeviceInstanceId}:~<\"USB\\VID_{device.VendorId:X4}&PID_{device.ProductId:X4}\") OR");
        }
        // With the two-character Windows line ending, the last clause ends in " OR\r\n"; removing
        // three characters starting four from the end drops "OR\r", so the closing parenthesis
        // follows without a dangling OR. This needs at least one supported device, otherwise it
        // would cut into the "AND (" line.
        aqs.Remove(aqs.Length - 4, 3);
        aqs.AppendLine(")");

        Ac21Aqs = aqs.ToString();
        // Monitoring runs on the thread pool and is not awaited, so construction, and with it the
        // static constructor, returns at once.
        _ = Task.Run(StartMonitorAsync);
    }

    private async Task StartMonitorAsync()
    {
        await Task.Delay(1000);
        Logger.Info($"Ac21 aqs: {Ac21Aqs}");
        // Up to Constant.MaxAttempts tries, two seconds apart; if every try fails, m_ac21Watcher
        // stays null and no device is ever listed.
        for (Int32 i = 0; i < Constant.MaxAttempts; ++i)
        {
            DeviceWatcher? watcher = null;

            try
            {
                watcher = DeviceInformation.CreateWatcher(Ac21Aqs, new String[]
                {
                    Windows.Properties.System_Devices_ContainerId,
                    Windows.Properties.System_Devices_DeviceInstanceId,
                }, DeviceInformationKind.Device);
                watcher.Added += Ac21Watcher_Added;
                watcher.Updated += Ac21Watcher_Updated;
                watcher.Removed += Ac21Watcher_Removed;
                watcher.EnumerationCompleted += Ac21Watcher_EnumerationCompleted;
                watcher.Start();

                Logger.Info($"Ac21 device service start success at {i + 1} attempt");
                m_ac21Watcher = watcher;
                break;
            }
            catch (Exception ex)
            {
                Logger.Error($"Ac21 device service start error: {ex}");
            }

            // Reached with a non-null watcher only when a step after CreateWatcher threw, since
            // success breaks out of the loop; the partly set up watcher is unhooked and stopped
            // before the next try.
            if (watcher != null)
            {
                try
                {
                    watcher.Added -= Ac21Watcher_Added;
                    watcher.Updated -= Ac21Watcher_Updated;
                    watcher.Removed -= Ac21Watcher_Removed;
                    watcher.EnumerationCompleted -= Ac21Watcher_EnumerationCompleted;
                    watcher.Stop();
                    watcher = null;
                }
                catch (Exception ex)
                {
                    Logger.Error($"Ac21 watcher stop error: {ex}");
                }
            }

            await Task.Delay(2000);
        }
    }

    private void Ac21Watcher_Added(DeviceWatcher sender, DeviceInformation args)
    {
        // The container id is formatted with braces ("B"); a missing property gives an empty
        // string, as does a missing instance id below.
        String containerId = (args.Properties[Windows.Properties.System_Devices_ContainerId] as Guid?)?.ToString("B") ?? "";
        String instanceId = (String?)args.Properties[Windows.Properties.System_Devices_DeviceInstanceId] ?? "";
        (UInt16 vendorId, UInt16 productId) deviceInfo = DevUtility.ResolveVidAndPid(instanceId);
        Logger.Info($"Ac21 added: {args.Name}({args.Id}), vid: 0x{deviceInfo.vendorId:X4}, pid: 0x{deviceInfo.productId:X4}, container: {containerId}");
        // Not awaited, so the event handler returns immediately; the device enters the table only
        // after both HID reads finish.
        CreateAc21DeviceAsync(args, instanceId, containerId, deviceInfo.vendorId, deviceInfo.productId).NoWarning();
    }

    private void Ac21Watcher_Updated(DeviceWatcher sender, DeviceInformationUpdate args)
    {
        Logger.Info($"Ac21 updated: {args.Id}");
    }

    private void Ac21Watcher_Removed(DeviceWatcher sender, DeviceInformationUpdate args)
    {
        Logger.Info($"Ac21 removed: {args.Id}");
        // Removal is silent for paths that were never stored.
        if (m_ac21Devices.TryRemove(args.Id, out ACDevice? device))
        {
            OnDeviceChanged(device.DeviceId, device.DeviceModel, UcChangeType.Removal);
        }
    }

    private void Ac21Watcher_EnumerationCompleted(DeviceWatcher sender, Object args)
    {
        Logger.Info($"Ac21 enumeration completed");
    }

    private async Task CreateAc21DeviceAsync(
        DeviceInformation device,
        String instanceId,
        String containerId,
        UInt16 vendorId,
        UInt16 productId)
    {
        UcDeviceModel deviceModel = UcDeviceModel.Unknown;
        UcManufacturer manufacturer = UcManufacturer.Unknown;
        String deviceName = device.Name;
        // An unlisted vendor and product pair keeps the system-reported name and the Unknown model
        // and manufacturer.
        if (SupportedDevices.FirstOrDefault(a => a.VendorId == vendorId && a.ProductId == productId) is AC21Device supportedDevice)
        {
            deviceModel = supportedDevice.DeviceModel;
            manufacturer = supportedDevice.Manufacturer;
            deviceName = supportedDevice.ProductName;
        }
        // The reads run one after the other; each turns a failure into an empty string, so a
        // device is still listed when HID queries fail.
        String firmware = await GetFirmwareVersionAsync(device.Id);
        String ota = await GetOtaKeyAsync(device.Id);

        ACDevice acDevice = new()
        {
            DeviceId = FakeDeviceId(instanceId),
            InstanceId = instanceId,
            DevicePath = device.Id,
            DeviceName = deviceName,
            ContainerId = containerId,
            Manufacturer = manufacturer,
            DeviceFeature = UcDeviceFeature.DeviceLog | UcDeviceFeature.Factory,
            DeviceModel = deviceModel,
            VendorId = vendorId,
            ProductId = productId,
            FirmwareVersion = firmware,
            OtaKey = ota,
        };
        // A repeated Added event for the same path replaces the stored entry and raises Arrival
        // again.
        m_ac21Devices.AddOrUpdate(device.Id, acDevice, (_, _) => acDevice);
        OnDeviceChanged(acDevice.DeviceId, acDevice.DeviceModel, UcChangeType.Arrival);
    }

    private static async Task<String> GetFirmwareVersionAsync(String devicePath)
    {
        String firmwareVersion = String.Empty;
        try
        {
            firmwareVersion = await SytazoAudioHidUtility.GetVersionAsync(devicePath);
        }
        catch (Exception ex)
        {
            Logger.Error($"Ac21(`{devicePath}`) get fm ver error: {ex}");
        }

        return firmwareVersion;
    }

    private static async Task<String> GetOtaKeyAsync(String devicePath)
    {
        String otaKey = String.Empty;
        try
        {
            otaKey = await SytazoAudioHidUtility.GetOtaKeyAsync(devicePath);
        }
        catch (Exception ex)
        {
            Logger.Error($"Ac21(`{devicePath}`) get ota key error: {ex}");
        }

        return otaKey;
    }

    /// <summary>The table is keyed by device path, so the device is found by the id it was listed under.</summary>
    private ACDevice GetAc21Device(String deviceId)
    {
        // Linear scan over the values; an unknown id throws, so export and upgrade fail before any
        // HID call is made.
        return m_ac21Devices.Values.FirstOrDefault(d => d.DeviceId == deviceId)
            ?? throw new KeyNotFoundException($"The device associated with `{deviceId}` does not exist");
    }

    public override IReadOnlyCollection<UcDeviceInfo> GetDeviceInfos()
    {
        List<UcDeviceInfo> infos = new();
        // Enumerating the concurrent table does not throw if devices arrive or leave meanwhile;
        // such changes may or may not appear in the result.
        foreach (KeyValuePair<String, ACDevice> kv in m_ac21Devices)
        {
            UcDeviceInfo info = new()
            {
                DeviceId = kv.Value.DeviceId,
                DeviceName = kv.Value.DeviceName,
                FirmwareVersion = kv.Value.FirmwareVersion,
                DeviceType = UcDeviceType.SpeakerPhone,
                DeviceModel = kv.Value.DeviceModel,
                DeviceFeature = kv.Value.DeviceFeature,
                Manufacturer = kv.Value.Manufacturer,
                CanLog = true,
            };
            infos.Add(info);
        }

        return infos;
    }

    public override async Task ExportDeviceLogAsync(String deviceId, String logPath, IProgress<Double> progress, CancellationToken token)
    {
        await SytazoAudioHidUtility.ExportLogAsync(GetAc21Device(deviceId).DevicePath, logPath, progress, 1);
    }

    public override async Task<IReadOnlyCollection<UcFirmwareInfo>> GetFirmwareInfosAsync(String deviceId)
    {
        List<UcFirmwareInfo> firmwares = new();
        // Built from the values cached at arrival, one entry per connected device, without a new
        // HID read.
        foreach (KeyValuePair<String, ACDevice> kv in m_ac21Devices)
        {
            firmwares.Add(new UcFirmwareInfo
            {
                FirmwareVersion = kv.Value.FirmwareVersion,
                FirmwareName = kv.Value.DeviceName,
                FirmwareType = UcFirmwareType.Audio,
                OtaKey = kv.Value.OtaKey,
                CanLocalUpgrade = true,
                CanExportLog = true,
            });
        }

        return firmwares;
    }

    public override async Task UpgradeFirmwareAsync(String deviceId, UcFirmwareType firmwareType, String firmwareFilePath, IProgress<Double> progress, CancellationToken token)
    {
        // Firmware type and file are checked before the device lookup, so a wrong type or missing
        // file is reported even for an unknown device id.
        if (firmwareType != UcFirmwareType.Audio)
        {
            throw new NotSupportedException($"The device associated with `{deviceId}` does not support firmware type `{firmwareType}` upgrade");
        }

        if (String.IsNullOrWhiteSpace(firmwareFilePath) || !File.Exists(firmwareFilePath))
        {
            throw new FileNotFoundException($"The firmware file `{firmwareFilePath}` does not exist");
        }

        await SytazoAudioHidUtility.UpgradeFirmwareAsync(GetAc21Device(deviceId).DevicePath, firmwareFilePath, progress);
    }

    /// <summary>
    /// SupportedDevices must be assigned before Instance is created, because the instance
    /// constructor iterates it to build the query and would otherwise hit a null collection.
    /// </summary>
    static AC21DeviceService()
    {
        SupportedDevices = new ReadOnlyCollection<AC21Device>(new List<AC21Device>
        {
            AC21Device.Ac21b,
        });
        Instance = new();
    }
}
