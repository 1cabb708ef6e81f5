/*
 * Tracks cameras of one USB model through a Windows device watcher and drives their firmware
 * upgrade over a UVC extension unit plus a USB volume the device exposes. Watcher events fill
 * m_panoUvcDevices, keyed by interface path, and GetDeviceInfos, GetFirmwareInfosAsync and the
 * device-lookup methods read that map. UpgradeFirmwareAsync runs a fixed order: switch to upgrade
 * mode if needed, find the device's drive letter, copy the image and trigger file, eject the
 * drive, send the start command, then poll status. Each step hands its device path or container id
 * to the next, and progress is split into fixed bands across the steps.
 */
using System.Buffers;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using UC.Common;
using UC.Common.Sytazo;
using UC.Common.Logging;
using UC.Model;
using Windows.Devices.Enumeration;
using Windows.Win32;

namespace UC.Core.Sytazo.WebCamera;

[UcDeviceService(0)]
internal class Sc25aDeviceService : UcDeviceServiceBase, IVideoDeviceService, IAudioDeviceService
{
    public static readonly Sc25aDeviceService Instance = new();

    public override string DeviceIdPrefix => "sc25adevice-";

    /// <summary>
    /// Byte values carried in the first byte of the 60-byte upgrade property; the switch and start
    /// commands write them and QueryUpgradeResultAsync reads them back.
    /// </summary>
    private enum UpgradeStatus : byte
    {
        Unknown = 0,
        SwitchUpgradeMode = 1,
        StartUpgrade = 2,
        Upzipping = 3,
        Upgrading = 4,
        Success = 5,
        Failed = 6,
    }

    /// <summary>
    /// Per-interface record built in CreateUvcDeviceAsync; DeviceId holds the instance id, while
    /// DevicePath holds the interface path used both as the map key and as the target of
    /// extension-unit calls.
    /// </summary>
    private class UvcDevice
    {
        public required string DeviceId { get; set; }
        public required string DevicePath { get; set; }
        public required string DeviceName { get; set; }
        public required string ContainerId { get; set; }
        public ushort VendorId { get; set; }
        public ushort ProductId { get; set; }
        public UcDeviceModel DeviceModel { get; set; }
        public UcManufacturer Manufacturer { get; set; }
        public UcDeviceFeature DeviceFeature { get; set; }
        public required string FirmwareVersion { get; set; }
        public required string OtaKey { get; set; }
        /// <summary>
        /// Upgrade mode is known only from the instance-id prefix, so the same camera shows up as a
        /// different entry once it re-enumerates in that mode.
        /// </summary>
        public bool IsUpgradeMode => DeviceId.StartsWith(Sc25aUpgradeModeUvcDeviceIdPrefix, StringComparison.OrdinalIgnoreCase);
    }

    private const string Sc25aDeviceName = "SOLLEVO UC M31";
    private const string Sc25aUvcDeviceIdPrefix = @"USB\VID_1FF7&PID_0506";
    private const string Sc25aUpgradeModeDeviceName = "SOLLEVO UC M31(Upgrade)";
    private const string Sc25aUpgradeModeUvcDeviceIdPrefix = @"USB\VID_2245&PID_1221";

    /// <summary>
    /// Node passed to the version and OTA-key queries on a camera in normal mode.
    /// </summary>
    private const uint Sc25aCommandNodeId = 3;
    /// <summary>
    /// Node that takes every upgrade command, both the writes and the status reads.
    /// </summary>
    private const uint Sc25aUpgradeNodeId = 2;

    /// <summary>
    /// Extension unit GUID passed with every upgrade-node property call.
    /// </summary>
    private static readonly Guid Sc25aExtensionCode = new("B2892F2D-85BA-4501-9119-5C12A24BF2C0");

    private DeviceWatcher? m_panoUvcWatcher;
    /// <summary>
    /// The query matches enabled video-camera interfaces whose instance id starts with either the
    /// normal or the upgrade-mode prefix (~&lt; is the AQS starts-with operator), so both states of
    /// the device reach the same handlers.
    /// </summary>
    private readonly string Sc25aAqs = $"{PInvoke.PKEY_Device_InterfaceEnabled}:={PInvoke.DEVPROP_TRUE} AND {PInvoke.PKEY_Device_InterfaceClassGuid}:=\"{DeviceGuids.KSCATEGORY_VIDEO_CAMERA:B}\" AND " +
                                     $"({PInvoke.PKEY_Device_InstanceId}:~<\"{Sc25aUvcDeviceIdPrefix}\" OR {PInvoke.PKEY_Device_InstanceId}:~<\"{Sc25aUpgradeModeUvcDeviceIdPrefix}\"" +
                                     $")";
    /// <summary>
    /// Keyed by DeviceInformation.Id, which is the key the Removed event reports, so removal finds
    /// the entry without any conversion.
    /// </summary>
    private ConcurrentDictionary<string, UvcDevice> m_panoUvcDevices = new();

    /// <summary>
    /// The singleton starts monitoring in the background, so the map can be empty for a while after
    /// Instance is first touched.
    /// </summary>
    private Sc25aDeviceService()
    {
        _ = Task.Run(StartMonitorAsync);
    }

    /// <summary>
    /// Retries watcher creation up to Constant.MaxAttempts times, 2 s apart. A watcher that started
    /// is kept in m_panoUvcWatcher and the loop ends.
    /// </summary>
    private async Task StartMonitorAsync()
    {
        await Task.Delay(1000);
        Logger.Info($"Sc25a aqs: {Sc25aAqs}");
        for (int i = 0; i < Constant.MaxAttempts; i++)
        {
            DeviceWatcher? watcher = null;
            try
            {
                watcher = DeviceInformation.CreateWatcher(Sc25aAqs, [PInvoke.PKEY_Device_ContainerId, PInvoke.PKEY_Device_InstanceId], DeviceInformationKind.DeviceInterface);
                watcher.Added += PanoUvcWatcher_Added;
                watcher.Updated += PanoUvcWatcher_Updated;
                watcher.Removed += PanoUvcWatcher_Removed;
                watcher.EnumerationCompleted += PanoUvcWatcher_EnumerationCompleted;
                watcher.Start();
                Logger.Info($"Sc25a device service start success at {i + 1} attempt");
                m_panoUvcWatcher = watcher;
                break;

            }
            catch (Exception ex)
            {
                Logger.Error($"Sc25a device service start error: {ex}");
            }

            // Only a failed attempt gets here, because success breaks out above. Handlers are
            // detached before Stop so a half-built watcher cannot raise events into the map.
            if (watcher != null)
            {
                try
                {
                    watcher.Added -= PanoUvcWatcher_Added;
                    watcher.Updated -= PanoUvcWatcher_Updated;
                    watcher.Removed -= PanoUvcWatcher_Removed;
                    watcher.EnumerationCompleted -= PanoUvcWatcher_EnumerationCompleted;
                    watcher.Stop();
                    watcher = null;
                }
                catch (Exception stopEx)
                {
                    Logger.Error($"Sc25a watcher stop error: {stopEx}");
                }
            }
            await Task.Delay(2000);
        }
    }

    private void PanoUvcWatcher_Updated(DeviceWatcher sender, DeviceInformationUpdate args)
    {
        Logger.Info($"Sc25a updated: {args.Id}");
    }

    private void PanoUvcWatcher_EnumerationCompleted(DeviceWatcher sender, object args)
    {
        Logger.Info("Sc25a enumeration completed");
    }

    private void PanoUvcWatcher_Removed(DeviceWatcher sender, DeviceInformationUpdate args)
    {
        Logger.Info($"Sc25a removed: {args.Id}");
        // Only entries that finished CreateUvcDeviceAsync are in the map, so a removal before that
        // point raises no change event.
        if (m_panoUvcDevices.TryRemove(args.Id, out var device))
        {
            OnDeviceChanged(FakeDeviceId(args.Id), device.DeviceModel, UcChangeType.Removal);
        }
    }

    private void PanoUvcWatcher_Added(DeviceWatcher sender, DeviceInformation args)
    {
        // A missing container id becomes an empty string. That empty value is later used in the
        // container filters of FindDeviceByClassAsync and GetMountPointPathAsync.
        var containerId = (args.Properties[PInvoke.PKEY_Device_ContainerId] as Guid?)?.ToString("B") ?? "";
        var deviceInstanceId = (string)(args.Properties[PInvoke.PKEY_Device_InstanceId] ?? "");
        var (vid, pid) = DevUtility.ResolveVidAndPid(deviceInstanceId);

        Logger.Info($"Sc25a added: {args.Name}({args.Id}), vid: 0x{vid:X4}, pid: 0x{pid:X4}, container: {containerId}");
        // Registration waits on extension-unit queries, so it runs without being awaited to keep
        // the watcher callback short; NoWarning is applied to the task that is dropped.
        _ = CreateUvcDeviceAsync(args, deviceInstanceId, containerId, vid, pid).NoWarning();
    }

    private async Task CreateUvcDeviceAsync(DeviceInformation device, string instanceId, string containerId, ushort vendorId, ushort productId)
    {
        var firmwareVersion = string.Empty;
        var otaKey = string.Empty;
        // nodeId is 3 for a normal-mode device and 0 otherwise; upgrade-mode devices skip the
        // queries below, so the 0 is never sent.
        var (deviceName, manufacturer, deviceModel, nodeId) = GetDeviceNameAndModel(instanceId);

        var panoUvcDevice = new UvcDevice
        {
            DeviceId = instanceId,
            DevicePath = device.Id,
            DeviceName = deviceName,
            ContainerId = containerId,
            Manufacturer = manufacturer,
            DeviceFeature = UcDeviceFeature.None,
            DeviceModel = deviceModel,
            VendorId = vendorId,
            ProductId = productId,
            FirmwareVersion = firmwareVersion,
            OtaKey = otaKey,
        };

        // A device in upgrade mode is stored with no features and empty version and key; only
        // normal-mode devices advertise Firmware and UpgradeMode.
        if (!panoUvcDevice.IsUpgradeMode)
        {
            panoUvcDevice.DeviceFeature = UcDeviceFeature.Firmware | UcDeviceFeature.UpgradeMode;
            panoUvcDevice.FirmwareVersion = await GetFirmwareVersionAsync(device.Id, nodeId);
            panoUvcDevice.OtaKey = await GetOtaKeyAsync(device.Id, nodeId);
        }

        // AddOrUpdate replaces any entry already under the same path, so a repeated Added event
        // keeps the newest data. The arrival event is raised only after the entry is stored.
        m_panoUvcDevices.AddOrUpdate(device.Id, panoUvcDevice, (_, _) => panoUvcDevice);
        OnDeviceChanged(FakeDeviceId(device.Id), panoUvcDevice.DeviceModel, UcChangeType.Arrival);
    }

    /// <summary>
    /// Errors are logged and turned into an empty string, so one failed query does not stop the
    /// device from being registered.
    /// </summary>
    private static async Task<string> GetFirmwareVersionAsync(string cameraPath, uint nodeId)
    {
        var firmwareVersion = string.Empty;
        try
        {
            firmwareVersion = await SytazoXuUtility.GetVersionAsync(cameraPath, nodeId);
        }
        catch (Exception ex)
        {
            Logger.Error($"Sc25a(`{cameraPath}`) get fm ver error: {ex}");
        }
        return firmwareVersion;
    }

    /// <summary>
    /// Follows the same rule as GetFirmwareVersionAsync: any failure gives an empty key, which
    /// GetFirmwareInfosAsync later treats as not yet read.
    /// </summary>
    private async Task<string> GetOtaKeyAsync(string cameraPath, uint nodeId)
    {
        var otaKey = string.Empty;
        try
        {
            otaKey = await SytazoXuUtility.GetOtaKeyAsync(cameraPath, nodeId);
        }
        catch (Exception ex)
        {
            Logger.Error($"Sc25a(`{cameraPath}`) get ota key error: {ex}");
        }
        return otaKey;
    }

    /// <summary>
    /// Builds a snapshot from the concurrent map; enumeration tolerates concurrent adds and
    /// removes, so an entry changing at that moment may or may not be included.
    /// </summary>
    public override IReadOnlyCollection<UcDeviceInfo> GetDeviceInfos()
    {
        var deviceInfos = new List<UcDeviceInfo>();
        foreach (var device in m_panoUvcDevices)
        {
            var deviceInfo = new UcDeviceInfo
            {
                DeviceId = FakeDeviceId(device.Key),
                DeviceName = device.Value.DeviceName,
                FirmwareVersion = device.Value.FirmwareVersion,
                DeviceType = UcDeviceType.WebCamera,
                DeviceModel = device.Value.DeviceModel,
                DeviceFeature = device.Value.DeviceFeature,
                Manufacturer = device.Value.Manufacturer,
                CanLog = false
            };
            deviceInfos.Add(deviceInfo);
        }
        return deviceInfos;
    }

    /// <summary>
    /// Prefix tests are case-insensitive. The third branch covers any instance id outside the two
    /// prefixes the watcher query asks for.
    /// </summary>
    private static (string, UcManufacturer, UcDeviceModel, uint nodeId) GetDeviceNameAndModel(string deviceInstanceId)
    {
        if (deviceInstanceId.StartsWith(Sc25aUvcDeviceIdPrefix, StringComparison.OrdinalIgnoreCase))
        {
            return (Sc25aDeviceName, UcManufacturer.Shenzhen_South_Wisdom_Technology_Co_Ltd, UcDeviceModel.SC25A, Sc25aCommandNodeId);
        }
        else if (deviceInstanceId.StartsWith(Sc25aUpgradeModeUvcDeviceIdPrefix, StringComparison.OrdinalIgnoreCase))
        {
            return (Sc25aUpgradeModeDeviceName, UcManufacturer.Shenzhen_South_Wisdom_Technology_Co_Ltd, UcDeviceModel.SC25A, 0);
        }
        else
        {
            return ("Unknown", UcManufacturer.Unknown, UcDeviceModel.Unknown, 0);
        }
    }

    public async Task<DeviceInformation> GetCameraDeviceInformationAsync(string deviceId)
    {
        return await FindDeviceByClassAsync(deviceId, PInvoke.GUID_DEVCLASS_CAMERA);
    }

    public async Task<DeviceInformation> GetAudioDeviceInformationAsync(string deviceId)
    {
        return await FindDeviceByClassAsync(deviceId, PInvoke.GUID_DEVCLASS_MEDIA);
    }

    /// <summary>
    /// Caller ids go through RealDeviceId before lookup. The search then takes present device nodes
    /// of the given setup class in the same container, with an instance id starting with the stored
    /// VID and PID as four uppercase hex digits (0xAB becomes 00AB). When nothing matches, the
    /// null-forgiving operator lets a null go back to the caller.
    /// </summary>
    private async Task<DeviceInformation> FindDeviceByClassAsync(string deviceId, Guid classGuid)
    {
        var realDeviceId = RealDeviceId(deviceId);
        if (!m_panoUvcDevices.TryGetValue(realDeviceId, out var panoDevice))
        {
            throw new KeyNotFoundException($"The device associated with `{deviceId}` does not have a device");
        }
        if (panoDevice.IsUpgradeMode)
        {
            throw new NotSupportedException($"The device associated with `{deviceId}` is in upgrade mode and does not support this operation");
        }
        var collection = await DeviceInformation.FindAllAsync($"{PInvoke.PKEY_Device_Present}:={PInvoke.DEVPROP_TRUE} AND {PInvoke.PKEY_Device_ClassGuid}:=\"{classGuid:B}\" AND {PInvoke.PKEY_Device_ContainerId}:=\"{panoDevice.ContainerId}\" AND {PInvoke.PKEY_Device_InstanceId}:~<\"USB\\VID_{panoDevice.VendorId:X4}&PID_{panoDevice.ProductId:X4}\"",
            [PInvoke.PKEY_Device_Children], DeviceInformationKind.Device);
        return collection.FirstOrDefault()!;
    }

    /// <summary>
    /// An unknown device yields an empty list rather than an exception. A normal-mode device with
    /// an empty version or key is queried again here and the result is stored back into the shared
    /// record.
    /// </summary>
    public override async Task<IReadOnlyCollection<UcFirmwareInfo>> GetFirmwareInfosAsync(string deviceId)
    {
        var result = new List<UcFirmwareInfo>();
        var realDeviceId = RealDeviceId(deviceId);
        if (m_panoUvcDevices.TryGetValue(realDeviceId, out var panoDevice))
        {
            // In upgrade mode the device cannot be queried, so the single entry has empty version
            // and key but still allows a local upgrade.
            if (panoDevice.IsUpgradeMode)
            {
                result.Add(new()
                {
                    CanLocalUpgrade = true,
                    FirmwareName = panoDevice.DeviceName,
                    FirmwareType = UcFirmwareType.Camera,
                    FirmwareVersion = "",
                    OtaKey = "",
                    CanExportLog = false,
                });
            }
            else
            {
                if (string.IsNullOrWhiteSpace(panoDevice.FirmwareVersion))
                    panoDevice.FirmwareVersion = await GetFirmwareVersionAsync(panoDevice.DevicePath, Sc25aCommandNodeId);
                if (string.IsNullOrWhiteSpace(panoDevice.OtaKey))
                    panoDevice.OtaKey = await GetOtaKeyAsync(panoDevice.DevicePath, Sc25aCommandNodeId);
                result.Add(new()
                {
                    FirmwareType = UcFirmwareType.Camera,
                    FirmwareVersion = panoDevice.FirmwareVersion,
                    FirmwareName = panoDevice.DeviceName,
                    OtaKey = panoDevice.OtaKey,
                    CanLocalUpgrade = true,
                    CanExportLog = false,
                });
            }
        }

        return result;
    }

    /// <summary>
    /// Arguments are checked in order (type, file, device) before anything is sent to the camera.
    /// Overall progress runs 0.1 after the switch, 0.2 after the mount lookup, 0.2–0.5 during file
    /// preparation, 0.6 after the start command and 0.6–1.0 while polling.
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
        var realDeviceId = RealDeviceId(deviceId);
        if (!m_panoUvcDevices.TryGetValue(realDeviceId, out var panoDevice))
        {
            throw new KeyNotFoundException($"The device associated with `{deviceId}` does not have a device");
        }
        var trace = TraceToken.Newest;
        var devicePath = panoDevice.DevicePath;
        var containerId = panoDevice.ContainerId;
        // After the switch the camera shows up as a new interface, so the path and container id
        // are replaced with those of the upgrade-mode interface, and every later step uses them.
        if (!panoDevice.IsUpgradeMode) // Step 1: Switch to upgrade mode
        {
            Logger.Info($"[{trace}]Step 1: Switching to upgrade mode for device: {devicePath}");
            (devicePath, containerId) = await SwitchToUpgradeModeAsync(devicePath);
            progress.Report(0.1);
        }
        Logger.Info($"[{trace}]Step 2: Get mount point");
        var usbDir = await GetMountPointPathAsync(containerId);
        progress.Report(0.2);
        // Step 3: Prepare upgrade file
        Logger.Info($"[{trace}]Step 3: Preparing upgrade file in directory: {usbDir}");
        // Maps the file step's 0–1 onto 0.2–0.5; for example, its report of 0.6 after the trigger
        // file becomes 0.2 + 0.18 = 0.38.
        var fileProgress = new Progress<double>(value => progress.Report(0.2 + value * 0.3));
        await PrepareUpgradeFileAsync(usbDir, firmwareFilePath, fileProgress);
        // Step 4: Start upgrade
        Logger.Info($"[{trace}]Step 4: Starting upgrade");
        await StartUpgradeAsync(devicePath);
        progress.Report(0.6);
        // Step 5: Query upgrade result
        Logger.Info($"[{trace}]Step 5: Querying upgrade result");
        // Maps polling progress onto 0.6–1.0; for example, Upgrading at 50% gives an inner 0.6 and
        // an overall 0.84.
        var queryCmdProgress = new Progress<double>(value => progress.Report(0.6 + value * 0.4));
        // Only this step sees the cancellation token; the earlier steps run to completion once
        // started.
        await QueryUpgradeResultAsync(devicePath, queryCmdProgress, token);
        Logger.Info($"[{trace}]Upgrade completed.");
    }

    /// <summary>
    /// Sends the switch command, waits 2 s, then looks for an upgrade-mode interface up to five
    /// times, 1 s apart, which comes to roughly 6–7 s at most. The first match is taken, whichever
    /// camera it belongs to.
    /// </summary>
    private async Task<(string devicePath, string containerId)> SwitchToUpgradeModeAsync(string devicePath)
    {
        // The pool may hand back a larger buffer, so it is cut to exactly 60 bytes and cleared,
        // because pooled memory can hold old data. Only byte 0 carries the command.
        using var memory = MemoryPool<byte>.Shared.Rent(60);
        var data = memory.Memory[..60];
        data.Span.Clear();
        data.Span[0] = (byte)UpgradeStatus.SwitchUpgradeMode;

        await SytazoXuUtility.SetPropertyAsync(devicePath,
              Sc25aUpgradeNodeId, XuPropertyCommand.Sc25aUpgrade, data, Sc25aExtensionCode);
        await Task.Delay(2000);

        var upgradeDevicePath = "";
        var upgradeContainerId = "";
        var loopCount = 0;
        const int maxLoopCount = 5;
        while (loopCount < maxLoopCount)
        {
            var selector = $"{PInvoke.PKEY_Device_InterfaceEnabled}:={PInvoke.DEVPROP_TRUE} AND {PInvoke.PKEY_Device_InterfaceClassGuid}:=\"{DeviceGuids.KSCATEGORY_VIDEO_CAMERA:B}\" AND " +
                           $"({PInvoke.PKEY_Device_InstanceId}:~<\"{Sc25aUpgradeModeUvcDeviceIdPrefix}\"" +
                           $")";
            var devices = await DeviceInformation.FindAllAsync(selector, [PInvoke.PKEY_Device_ContainerId], DeviceInformationKind.DeviceInterface);
            if (devices.Count > 0)
            {
                var device = devices[0];
                upgradeDevicePath = device.Id;
                upgradeContainerId = (device.Properties[PInvoke.PKEY_Device_ContainerId] as Guid?)?.ToString("B") ?? "";
                Logger.Info($"Switched to upgrade mode, device path: {upgradeDevicePath}, container ID: {upgradeContainerId}");
                break;
            }
            await Task.Delay(1000);
            loopCount++;
        }
        // An interface found without a container id also counts as failure, because
        // GetMountPointPathAsync needs the container to find the drive.
        if (string.IsNullOrEmpty(upgradeDevicePath) || string.IsNullOrEmpty(upgradeContainerId))
        {
            throw new InvalidOperationException("Failed to switch to upgrade mode, no device found");
        }

        return (upgradeDevicePath, upgradeContainerId);
    }

    /// <summary>
    /// Finds the device node in the camera's container whose PDO name starts with
    /// \Device\HarddiskVolume, then scans drive letters for the one whose mounted device path ends
    /// with that node's id. The result keeps the drive's trailing backslash, for example "E:\".
    /// </summary>
    private static async Task<string> GetMountPointPathAsync(string containerId)
    {
        var selector = $"{PInvoke.PKEY_Device_PDOName}:~<\"{@"\\Device\\HarddiskVolume"}\" AND {PInvoke.PKEY_Device_ContainerId}:=\"{containerId}\"";
        var collection = await DeviceInformation.FindAllAsync(selector, [PInvoke.PKEY_Device_PhysicalDeviceLocation], DeviceInformationKind.Device);
        var physicalDevice = collection.FirstOrDefault();
        if (physicalDevice == null)
        {
            throw new InvalidOperationException($"No device found with container ID `{containerId}`");
        }
        var physicalDevicePath = physicalDevice.Id;
        var mountPoints = Environment.GetLogicalDrives();
        foreach (var mountPoint in mountPoints)
        {
            // "E:\" becomes \\?\E:, since the volume itself has to be opened and not its root
            // directory.
            var mountPointDevicePath = $@"\\?\{mountPoint.TrimEnd('\\')}";
            string mountedPhysicalDevicePath;
            try
            {
                using var hDevice = File.OpenHandle(mountPointDevicePath, FileMode.Open, FileAccess.Read, FileShare.Read, FileOptions.None, 0);
                mountedPhysicalDevicePath = hDevice.GetMountedDevicePath(out _);
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or System.ComponentModel.Win32Exception)
            {
                // An empty card reader or optical drive, or an unreachable drive, is not the
                // camera's volume, so the search goes on with the next drive.
                continue;
            }
            // The comparison is a case-insensitive suffix match, so the drive's path only needs to
            // end with the device instance id.
            if (mountedPhysicalDevicePath.EndsWith(physicalDevicePath, StringComparison.OrdinalIgnoreCase))
            {
                return mountPoint;
            }
        }
        throw new InvalidOperationException($"No mount point found for container ID `{containerId}`");
    }

    // update.img: 要升级的固件文件
    // ast_fw_update_disk: U盘标记文件
    // ast_app_update: 升级触发文件，该文件用于触发 M31 的升级操作流程
    private async Task PrepareUpgradeFileAsync(string usbDir, string firmwareFilePath, IProgress<double> fileProgress)
    {
        // The marker file must already be on the volume, which guards against writing the image to
        // some other drive that happens to share the container.
        if (!File.Exists(Path.Combine(usbDir, "ast_fw_update_disk")))
        {
            throw new FileNotFoundException($"The directory `{usbDir}` does not contain the required file `ast_fw_update_disk`", "ast_fw_update_disk");
        }
        var upgradeFile = Path.Combine(usbDir, "update.img");
        // Overwrites any image left from an earlier attempt.
        File.Copy(firmwareFilePath, upgradeFile, true);
        Logger.Info($"Firmware file `{firmwareFilePath}` copied to `{upgradeFile}` successfully.");
        fileProgress.Report(0.5);
        // Creates the trigger file empty if it is missing; an existing one is opened and left
        // unchanged.
        File.OpenWrite(Path.Combine(usbDir, "ast_app_update")).Dispose();
        fileProgress.Report(0.6);
        await Task.Delay(1000);
        // The volume is opened as \\.\E: (trailing backslash trimmed) so the eject IOCTL goes to
        // the drive and not to a file. A false result raises an error with the last Win32 code.
        using var usbFile = File.OpenHandle(@$"\\.\{usbDir.TrimEnd('\\')}", FileMode.Open, FileAccess.Read, FileShare.Read, FileOptions.None, 0);
        bool eject;
        unsafe
        {
            eject = PInvoke.DeviceIoControl(usbFile, PInvoke.IOCTL_STORAGE_EJECT_MEDIA, [], Span<byte>.Empty, null);
        }
        // Ejection happens before UpgradeFirmwareAsync sends the start command, so a failed eject
        // stops the upgrade before the camera is told to begin.
        if (!eject)
        {
            throw new InvalidOperationException($"Failed to eject USB drive at `{usbDir}`, code: {Marshal.GetLastWin32Error()}");
        }
        Logger.Info($"USB drive at `{usbDir}` ejected successfully.");
        fileProgress.Report(1);
    }
    /// <summary>
    /// Uses the same 60-byte zeroed layout as the switch command, with StartUpgrade in byte 0 on
    /// the upgrade node.
    /// </summary>
    public static async Task StartUpgradeAsync(string devicePath)
    {
        using var memory = MemoryPool<byte>.Shared.Rent(60);
        var data = memory.Memory[..60];
        data.Span.Clear();
        data.Span[0] = (byte)UpgradeStatus.StartUpgrade;
        await SytazoXuUtility.SetPropertyAsync(devicePath,
            Sc25aUpgradeNodeId, XuPropertyCommand.Sc25aUpgrade, data, Sc25aExtensionCode);
    }

    /// <summary>
    /// Polls once a second. Cancellation during the delay escapes the loop, because the delay sits
    /// outside the try. Each exception inside the try, including the one thrown for a Failed
    /// status, uses up one of five tries; after the fifth, the last error is wrapped and thrown.
    /// </summary>
    private async Task QueryUpgradeResultAsync(string devicePath, IProgress<double> progress, CancellationToken token)
    {
        int maxFailedNum = 5;
        Exception? exception = null;
        while (maxFailedNum > 0)
        {
            await Task.Delay(1000, token);
            try
            {
                var data = await SytazoXuUtility.GetPropertyAsync(devicePath,
                    Sc25aUpgradeNodeId, XuPropertyCommand.Sc25aUpgrade, Sc25aExtensionCode);
                // Reply layout: byte 0 status, byte 1 percent, byte 2 message length, then ASCII
                // text from byte 3. The length is capped at 57, so a reported 80 reads bytes 3–59,
                // the end of a 60-byte reply.
                var upgradeStatus = (UpgradeStatus)data.Span[0];
                var upgradeProgress = data.Span[1];
                var upgradeMsgLength = data.Span[2];
                var upgradeMsg = Encoding.ASCII.GetString(data.Span.Slice(3, Math.Min(57, (int)upgradeMsgLength)));
                Logger.Info($"Upgrade status {upgradeStatus}, progress: {upgradeProgress}%, msg: {upgradeMsg}");
                // Unzipping fills 0–0.4 and Upgrading fills 0.4–0.8 of this step. Other statuses
                // report nothing and polling goes on, so only Success, five errors or cancellation
                // end the loop.
                if (upgradeStatus == UpgradeStatus.Upzipping)
                {
                    progress.Report(upgradeProgress / 100d * 0.4);
                }
                else if (upgradeStatus == UpgradeStatus.Upgrading)
                {
                    progress.Report(0.4 + upgradeProgress / 100d * 0.4);
                }
                else if (upgradeStatus == UpgradeStatus.Success)
                {
                    progress.Report(1.0);
                    break;
                }
                else if (upgradeStatus == UpgradeStatus.Failed)
                {
                    throw new InvalidOperationException($"Upgrade failed: {upgradeMsg}");
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Query upgrade status error: {ex}");
                exception = ex;
                maxFailedNum--;
            }
        }
        // Success breaks out with the count still above zero, so this throw happens only after all
        // five tries are used.
        if (maxFailedNum <= 0)
        {
            throw new InvalidOperationException($"Upgrade failed after multiple attempts. Last error: {exception?.Message ?? "Unknown error"}", exception);
        }
    }
}
