/*
 * Tracks matching camera HID interfaces reported by a Windows device watcher and offers them for
 * local camera firmware upgrade. The constructor builds an AQS filter from the vendor id and
 * product id list, then starts the watcher in the background. Added interfaces become UsbAvDevice
 * entries in m_devices and removed ones drop out, with each change raised through OnDeviceChanged.
 * GetDeviceInfos and GetFirmwareInfosAsync report from that dictionary with fixed model data.
 * UpgradeFirmwareAsync passes a device's control and file HID paths to SytazoCameraHidUtility.
 */
using System.Collections.Concurrent;
using System.Text;
using UC.Common;
using UC.Common.Sytazo;
using UC.Common.Logging;
using UC.Model;
using Windows.Devices.Enumeration;

namespace UC.Core.Sytazo.XBoard;

[UcDeviceService(0)]
internal class XBoardV7CameraRecoveryDeviceService : SytazoDeviceServiceBase
{
    /// <summary>
    /// Product ids accepted under vendor 0x1FF7; each one becomes a prefix clause in the query.
    /// </summary>
    private static readonly ushort[] XBoardV7CameraProductIds = [0x526, 0x527, 0x52C, 0x52A, 0x52B, 0x52F, 0x53F];

    // Built after XBoardV7CameraProductIds, which the constructor reads.
    public static readonly XBoardV7CameraRecoveryDeviceService Instance = new();

    /// <summary>
    /// Reported as both the device name and the firmware name.
    /// </summary>
    private const string ModelName = "SOLLEVO XBoard V7 Camera(Recovery)";
    public override string DeviceIdPrefix => "xboardv7recoverydevice-";
    /// <summary>
    /// Keyed by the interface path (args.Id) from the watcher, the same key Removed looks up; the
    /// DeviceId stored in each value is a separate id.
    /// </summary>
    private readonly ConcurrentDictionary<string, UsbAvDevice> m_devices = new();
    /// <summary>
    /// Built once in the constructor and reused by every watcher attempt.
    /// </summary>
    private readonly string UsbAqs;
    /// <summary>
    /// Assigned only once a watcher has started; stays null if every attempt fails.
    /// </summary>
    private DeviceWatcher? m_usbWatcher;

    private XBoardV7CameraRecoveryDeviceService()
    {
        var aqs = new StringBuilder();
        // Restricts results to enabled HID interfaces.
        aqs.AppendLine("System.Devices.InterfaceEnabled:=System.StructuredQueryType.Boolean#True");
        aqs.AppendLine($"AND System.Devices.InterfaceClassGuid:=\"{DeviceGuids.GUID_DEVINTERFACE_HID:B}\"");
        // 0xFF00 interpolates as the plain number 65280, which the AQS comparison expects.
        aqs.AppendLine($"AND System.DeviceInterface.Hid.UsagePage:={0xFF00}");
        // Opens a parenthesized group of OR'ed product clauses.
        aqs.AppendLine($"AND (");
        foreach (var productId in XBoardV7CameraProductIds)
            aqs.AppendLine($"\t(System.Devices.DeviceInstanceId:~<\"HID\\VID_1FF7&PID_{productId:X4}&Col\") OR");
        // Strips the OR and the carriage return that end the last clause, so the group closes on a
        // complete expression.
        aqs.Remove(aqs.Length - 4, 3);
        aqs.AppendLine($")");
        UsbAqs = aqs.ToString();
        // Not awaited, so the constructor returns before any watcher exists and early callers see
        // no devices.
        _ = Task.Run(StartMonitorAsync);
    }

    public override IReadOnlyCollection<UcDeviceInfo> GetDeviceInfos()
    {
        // Builds one entry per tracked interface; an empty dictionary gives an empty list.
        var infos = new List<UcDeviceInfo>();
        foreach (var device in m_devices.Values)
        {
            var info = new UcDeviceInfo
            {
                DeviceId = device.DeviceId,
                DeviceName = ModelName,
                DeviceType = UcDeviceType.Ifp,
                DeviceModel = UcDeviceModel.XBoardV7Camera,
                DeviceFeature = UcDeviceFeature.None,
                Manufacturer = UcManufacturer.SYTAZO,
                CanLog = false
            };
            infos.Add(info);
        }
        return infos;
    }

    public override async Task<IReadOnlyCollection<UcFirmwareInfo>> GetFirmwareInfosAsync(string deviceId)
    {
        // Completes synchronously; an unknown id gives an empty list instead of an error.
        await Task.CompletedTask;
        var firmwareInfos = new List<UcFirmwareInfo>();
        foreach (var avDevice in m_devices.Values.Where(a => a.DeviceId == deviceId))
        {
            var firmwareInfo = new UcFirmwareInfo
            {
                FirmwareVersion = string.Empty,
                FirmwareName = ModelName,
                FirmwareType = UcFirmwareType.Camera,
                OtaKey = string.Empty,
                CanLocalUpgrade = true,
                CanOnlineUpgrade = false,
                CanExportLog = false,
            };
            firmwareInfos.Add(firmwareInfo);
        }
        return firmwareInfos;
    }

    public override async Task UpgradeFirmwareAsync(string deviceId, UcFirmwareType firmwareType, string firmwareFilePath, IProgress<double> progress, CancellationToken token = default)
    {
        // Checks run in order (file, then firmware type, then device), so the first failing one
        // decides the exception.
        if (!File.Exists(firmwareFilePath))
            throw new FileNotFoundException($"The firmware file `{firmwareFilePath}` does not exist");

        if (firmwareType != UcFirmwareType.Camera)
            throw new NotSupportedException($"The device associated with `{deviceId}` does not support `{firmwareType}` firmware upgrade");

        var avDevice = m_devices.Values.FirstOrDefault(a => a.DeviceId == deviceId);
        if (avDevice == null)
            throw new KeyNotFoundException($"The device associated with `{deviceId}` does not exist");

        // The file interface (usage page 0xFF01) may not have been found when the device was
        // added, so it is looked up again here.
        if (string.IsNullOrWhiteSpace(avDevice.UvcFileHidDevicePath))
        {
            avDevice.UvcFileHidDevicePath = await GetUvcHidDevicePathInternalAsync(avDevice.ContainerId, avDevice.VendorId, avDevice.ProductId, 0xFF01);
        }

        // The upgrade routine needs both the control interface and the file interface.
        if (string.IsNullOrWhiteSpace(avDevice.UvcCtrlHidDevicePath) || string.IsNullOrWhiteSpace(avDevice.UvcFileHidDevicePath))
            throw new KeyNotFoundException($"The device associated with `{deviceId}` does not has hid devices");

        await SytazoCameraHidUtility.UpgradeFirmwareAsync(avDevice.UvcCtrlHidDevicePath, avDevice.UvcFileHidDevicePath, firmwareFilePath, progress);
    }

    private async Task StartMonitorAsync()
    {
        // Waits one second before the first attempt.
        await Task.Delay(1000);
        Logger.Info("V7Recovery aqs: " + UsbAqs);
        // Tries up to Constant.MaxAttempts times, two seconds apart, and leaves at the first
        // watcher that starts.
        for (int i = 0; i < Constant.MaxAttempts; i++)
        {
            DeviceWatcher? watcher = null;
            try
            {
                // Requests ContainerId and DeviceInstanceId so that Added can read the container.
                watcher = DeviceInformation.CreateWatcher(UsbAqs, ["System.Devices.ContainerId", "System.Devices.DeviceInstanceId"], DeviceInformationKind.DeviceInterface);
                watcher.Added += DeviceWatcher_Added;
                watcher.Updated += DeviceWatcher_Updated;
                watcher.Removed += DeviceWatcher_Removed;
                watcher.EnumerationCompleted += DeviceWatcher_EnumerationCompleted;
                watcher.Start();
                Logger.Info($"V7Recovery device service start success at {i + 1} attempt");
                m_usbWatcher = watcher;
                break;
            }
            catch (Exception ex)
            {
                Logger.Error($"V7Recovery device service start error: {ex}");
            }

            // Reached only after a failed attempt: detaches the handlers and stops any watcher
            // created before the failure, so it raises no events.
            if (watcher != null)
            {
                try
                {
                    watcher.Added -= DeviceWatcher_Added;
                    watcher.Updated -= DeviceWatcher_Updated;
                    watcher.Removed -= DeviceWatcher_Removed;
                    watcher.EnumerationCompleted -= DeviceWatcher_EnumerationCompleted;
                    watcher.Stop();
                    watcher = null;
                }
                catch (Exception ex)
                {
                    Logger.Error($"V7Recovery watcher stop error: {ex}");
                }
            }
            await Task.Delay(2000);
        }
    }

    private void DeviceWatcher_EnumerationCompleted(DeviceWatcher sender, object args)
    {
        Logger.Info($"V7Recovery enumeration completed");
    }

    private void DeviceWatcher_Updated(DeviceWatcher sender, DeviceInformationUpdate args)
    {
        Logger.Info("V7Recovery updated: " + args.Id);
    }

    private void DeviceWatcher_Removed(DeviceWatcher sender, DeviceInformationUpdate args)
    {
        Logger.Info("V7Recovery removed: " + args.Id);
        // Raises a removal only for interfaces this service was tracking.
        if (m_devices.TryRemove(args.Id, out var device))
        {
            OnDeviceChanged(device.DeviceId, UcDeviceModel.XBoardV7Camera, UcChangeType.Removal);
        }
    }

    private void DeviceWatcher_Added(DeviceWatcher sender, DeviceInformation args)
    {
        // Formats the container id with braces; an interface without one gets an empty string.
        var containerId = (args.Properties["System.Devices.ContainerId"] as Guid?)?.ToString("B") ?? "";
        (ushort vendorId, ushort productId) = DevUtility.ResolveVidAndPid(args.Id);
        Logger.Info($"V7Recovery added: {args.Name}({args.Id}), vid: 0x{vendorId:X4}, pid: 0x{productId:X4}, container: {containerId}");
        // Not awaited, so the watcher callback returns at once while the file-interface lookup
        // runs.
        CreateAvDeviceAsync(args.Id, containerId, vendorId, productId).NoWarning();
    }

    private async Task CreateAvDeviceAsync(string devicePath, string containerId, ushort vendorId, ushort productId)
    {
        // The added interface (usage page 0xFF00) becomes the control path, and its sibling with
        // usage page 0xFF01 on the same container, vendor and product becomes the file path.
        var avDevice = new UsbAvDevice
        {
            DeviceId = FakeDeviceId(devicePath),
            ContainerId = containerId,
            VendorId = vendorId,
            ProductId = productId,
            UvcCtrlHidDevicePath = devicePath,
        };
        avDevice.UvcFileHidDevicePath = await GetUvcHidDevicePathInternalAsync(containerId, vendorId, productId, 0xFF01);

        // A repeated Added for the same path replaces the entry, and Arrival is raised again.
        m_devices.AddOrUpdate(devicePath, avDevice, (_, _) => avDevice);
        OnDeviceChanged(avDevice.DeviceId, UcDeviceModel.XBoardV7Camera, UcChangeType.Arrival);
    }

    /// <summary>
    /// Per-interface record: the identity fields are init-only, while the two HID paths can be
    /// filled in later.
    /// </summary>
    private class UsbAvDevice
    {
        public required string DeviceId { get; set; }
        public required string ContainerId { get; init; }
        public required ushort VendorId { get; init; }
        public required ushort ProductId { get; init; }

        public string UvcCtrlHidDevicePath { get; set; } = string.Empty;
        public string UvcFileHidDevicePath { get; set; } = string.Empty;
    }
}
