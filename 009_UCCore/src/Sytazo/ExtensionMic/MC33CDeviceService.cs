/*
 * Keeps a live list of MC33C extension microphones that reach the host in two ways: through a USB
 * bar host, found by a HID DeviceWatcher and asked over HID for its extension list, and through
 * Taurus client add and remove events. Both ways write records into m_devices and raise
 * OnDeviceChanged arrival or removal events, and m_hostDevices holds the bar hosts whose HID paths
 * the HID calls need. Log export and firmware upgrade branch on each record's source, and both
 * upgrade paths end by polling a progress number and sending a reboot once it reaches 100.
 * m_refreshLock keeps HID refreshes one at a time, and a pause counter, released by a disposable
 * lease, stops the periodic refresh while a bar-host upgrade runs. The constructor of the
 * singleton Instance subscribes to Taurus and starts the watcher and polling loops.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Sytazo;
using UC.Common.Logging;
using UC.Common.Taurus;
using UC.Model;
using Windows.Devices.Enumeration;

namespace UC.Core.Sytazo.ExtensionMic;

[UcDeviceService(0)]
internal partial class MC33CDeviceService : SytazoDeviceServiceBase
{
    /// <summary>
    /// Bar hosts the HID watcher looks for; the constructor adds one begins-with clause on the
    /// instance id to the query for each entry.
    /// </summary>
    private static readonly ReadOnlyCollection<BarHostDevice> SupportedDevices = new(new BarHostDevice[]
    {
        BarHostDevice.Mu55a
    });

    /// <summary>
    /// Maps the name field of an extension-list entry to its device data; ParseExtendDevices drops
    /// any entry whose name is not an exact, case-sensitive key here.
    /// </summary>
    private static ReadOnlyDictionary<string, ExtendDevice> SupportedExtendDevices = new (new Dictionary<string, ExtendDevice>
    {
        { "MC33C", ExtendDevice.Mc33c }
    });

    /// <summary>
    /// Only HidDeviceIdPrefix is read in this class; the vendor and product ids of an added host
    /// are taken from its instance id instead.
    /// </summary>
    private record BarHostDevice(ushort VendorId, ushort ProductId, string ProductName, string HidDeviceIdPrefix)
    {
        public static readonly BarHostDevice Mu55a = new(0x1FF7, 0x0479, "SOLLEVO XBar U50",
            @"HID\VID_1FF7&PID_0479&MI_00&COL01");
    }

    /// <summary>
    /// DeviceName is the name matched against the extension list and Taurus events; ProductName
    /// becomes the name shown to callers.
    /// </summary>
    private record ExtendDevice(string DeviceName, string ProductName, UcDeviceModel DeviceModel,
        UcManufacturer Manufacturer)
    {
        /// <summary>
        /// The Taurus add handler compares the event's name with DeviceName, and every record built
        /// for either source takes its display name, model and manufacturer from here.
        /// </summary>
        public static readonly ExtendDevice Mc33c = new("MC33C", "SOLLEVO DM30", UcDeviceModel.MC33C, UcManufacturer.SOLLEVO);
    }

    /// <summary>
    /// One known microphone. A bar-host refresh replaces the whole record under its id instead of
    /// changing fields, so code that holds an older record must look it up again after a refresh.
    /// </summary>
    private record MC33CDevice
    {
        /// <summary>
        /// Key in m_devices: FakeDeviceId of the serial number for bar-host entries, or of the
        /// Taurus uuid for Taurus devices, so the same device maps to the same key on every
        /// refresh.
        /// </summary>
        public required string DeviceId { get; init; }

        public required string DeviceName { get; init; }
        /// <summary>
        /// For bar-host entries this is field 6 of the extension entry; for Taurus devices it is
        /// the network address that log export, file sending and progress queries are sent to.
        /// </summary>
        public required string Address { get; init; }

        public string? SerialNumber { get; set; }

        public string? FirmwareVersion { get; set; }

        /// <summary>
        /// An empty or null key turns off online upgrade in GetFirmwareInfosAsync.
        /// </summary>
        public string? OtaKey { get; set; }

        public string? Cpu { get; set; }

        public required UcDeviceModel DeviceModel { get; init; }

        public required UcManufacturer Manufacturer { get; init; }

        public required UcDeviceFeature DeviceFeature { get; init; }

        public required MC33CDeviceSource DeviceSource { get; init; }

        /// <summary>
        /// Position of the device on its bar host, passed to the upgrade, progress and reboot HID
        /// calls; it is null for Taurus devices, and a bar-host upgrade throws without it.
        /// </summary>
        public int? Index { get; init; }

        /// <summary>
        /// The bar host's watcher id, which is also its UacCtrlHidDevicePath and its key in
        /// m_hostDevices; host removal and refresh use it to find the devices belonging to one
        /// host. Null for Taurus devices.
        /// </summary>
        public string? HostDeviceId { get; init; }
    }

    /// <summary>
    /// MC33C 设备来源
    /// </summary>
    private enum MC33CDeviceSource
    {
        /// <summary>
        /// 设备由USB拓展卡方式接入
        /// </summary>
        BarHost,

        /// <summary>
        /// 设备由Taurus协议接入
        /// </summary>
        Taurus
    }

    /// <summary>
    /// Advanced query string built once in the constructor and used for every watcher attempt.
    /// </summary>
    private readonly string BarHidAqs;
    /// <summary>
    /// Set only after Start succeeds, so it stays null if every start attempt fails.
    /// </summary>
    private DeviceWatcher? m_barHidWatcher;
    /// <summary>
    /// Number of bar-host upgrades now holding a pause lease; while it is above zero the periodic
    /// refresh is skipped, so two overlapping upgrades keep polling off until both leases are
    /// disposed.
    /// </summary>
    private int m_extendDevicePollingPauseCount;

    /// <summary>
    /// Captures the text between each pair of braces, with no nested braces; for example
    /// "{0,MC33C,A,SN1}{1,X}" gives the two captures "0,MC33C,A,SN1" and "1,X", each handled as one
    /// device entry.
    /// </summary>
    [GeneratedRegex(@"\{([^}]+)\}", RegexOptions.Compiled)]
    private static partial Regex ExtendDeviceRegex();

    public override string DeviceIdPrefix => "mc33cdevice-";

    /// <summary>
    /// Devices from both sources share this map, keyed by DeviceId; watcher, Taurus, polling and
    /// caller threads all read and write it.
    /// </summary>
    private ConcurrentDictionary<string, MC33CDevice> m_devices = [];

    /// <summary>
    /// Bar hosts keyed by their watcher interface id.
    /// </summary>
    private ConcurrentDictionary<string, InternalDevice> m_hostDevices = [];

    /// <summary>
    /// One-slot lock held by RefreshExtendDevicesAsync around the HID query and the
    /// compare-and-update, so refreshes from polling, host arrival, export and upgrade never
    /// interleave; PauseExtendDevicePollingAsync also waits on it to let a running refresh finish.
    /// </summary>
    private readonly SemaphoreSlim m_refreshLock = new(1, 1);
    /// <summary>
    /// Its token ends the polling loop's timer wait when cancelled.
    /// </summary>
    private readonly CancellationTokenSource m_pollCts = new();
    private static readonly TimeSpan ExtendDevicePollInterval = TimeSpan.FromSeconds(5);
    /// <summary>
    /// How long a bar-host upgrade waits for a first progress value before giving up on progress
    /// and skipping the reboot.
    /// </summary>
    private static readonly TimeSpan UpgradeProgressLegacyTimeout = TimeSpan.FromSeconds(20);
    /// <summary>
    /// Once progress has been seen, the longest gap allowed between two different progress values
    /// before the wait throws a TimeoutException.
    /// </summary>
    private static readonly TimeSpan UpgradeProgressStallTimeout = TimeSpan.FromMinutes(3);
    private static readonly TimeSpan UpgradeProgressPollInterval = TimeSpan.FromSeconds(2);
    /// <summary>
    /// Taurus counterparts of the wait and poll times above; the stall time is shared.
    /// </summary>
    private static readonly TimeSpan TaurusUpgradeProgressLegacyTimeout = TimeSpan.FromMinutes(1);
    private static readonly TimeSpan TaurusUpgradeProgressPollInterval = TimeSpan.FromSeconds(3);

    /// <summary>
    /// The constructor starts watchers and background loops, so these run once, when the singleton
    /// is created.
    /// </summary>
    public static readonly MC33CDeviceService Instance = new();

    private MC33CDeviceService()
    {
        // For one supported host the finished query reads: interface enabled is true AND interface
        // class is the HID GUID AND ( instance id begins with the host's prefix ).
        StringBuilder aqsBuilder = new();
        aqsBuilder.AppendLine(
            $"{SystemProperties.System.Devices.InterfaceEnabled}:=System.StructuredQueryType.Boolean#True AND");
        aqsBuilder.AppendLine(
            $"{SystemProperties.System.Devices.InterfaceClassGuid}:=\"{DeviceGuids.GUID_DEVINTERFACE_HID:B}\"");
        aqsBuilder.AppendLine("AND (");
        foreach (BarHostDevice device in SupportedDevices)
        {
            // The AQS operator ~< means "begins with", so every HID interface whose instance id
            // starts with the prefix matches.
            aqsBuilder.AppendLine($"\t({SystemProperties.System.Devices.DeviceInstanceId}:~<\"{device.HidDeviceIdPrefix}\") OR");
        }

        // 去除最后一箇OR
        aqsBuilder.Remove(aqsBuilder.Length - 4, 3);
        // The Remove above cuts three characters starting four from the end; with the Windows
        // two-character line break this drops the trailing "OR" and the carriage return of the
        // last clause, leaving the line feed before the closing parenthesis.
        aqsBuilder.AppendLine(")");
        BarHidAqs = aqsBuilder.ToString();

        // 监听Taurus设备
        TaurusClient.Instance.OnDeviceAdd += OnTaurusDeviceAdd;
        // Handlers are attached before Start so that no device reported during startup is missed.
        TaurusClient.Instance.OnDeviceRemove += OnTaurusDeviceRemove;
        TaurusClient.Instance.Start();

        // Both loops run on the thread pool and are not awaited; each catches and logs its own
        // errors, so the constructor never sees them.
        _ = Task.Run(StartMonitorAsync);
        _ = Task.Run(StartExtendDevicePollingAsync);
    }

    /// <summary>
    /// Creates and starts the bar-host HID watcher, retrying up to Constant.MaxAttempts times.
    /// </summary>
    private async Task StartMonitorAsync()
    {
        // Short delay before the first attempt; the query is logged so its final text can be
        // checked.
        await Task.Delay(1000);
        Logger.Info("BarHost aqs: " + BarHidAqs);

        // 防止start失败，我们最重试3次
        for (int i = 0; i < Constant.MaxAttempts; i++)
        {
            // Declared outside the try so the catch can unhook and stop a watcher that was created
            // but failed to start.
            DeviceWatcher? watcher = null;
            try
            {
                // ContainerId and DeviceInstanceId are requested because BarHidWatcher_Added reads
                // both from the device properties.
                watcher = DeviceInformation.CreateWatcher(
                    BarHidAqs,
                    [
                        "System.Devices.ContainerId",
                        "System.Devices.DeviceInstanceId",
                    ],
                    DeviceInformationKind.DeviceInterface);

                // Handlers go on before Start, as with the Taurus events.
                watcher.Added += BarHidWatcher_Added;
                watcher.Updated += BarHidWatcher_Updated;
                watcher.Removed += BarHidWatcher_Removed;
                watcher.EnumerationCompleted += BarHidWatcher_EnumerationCompleted;
                watcher.Start();
                Logger.Info($"BarHost device service start success at {i + 1} attempt");
                // Stored only after Start returns; the break ends the retry loop on the first
                // success.
                m_barHidWatcher = watcher;
                break;
            }
            catch (Exception ex)
            {
                Logger.Error($"BarHost device service start error: {ex}");

                // A failed attempt is undone so that the next attempt does not leave a second set
                // of handlers on a dead watcher; errors during this cleanup are only logged.
                if (watcher is not null)
                {
                    try
                    {
                        watcher.Added -= BarHidWatcher_Added;
                        watcher.Updated -= BarHidWatcher_Updated;
                        watcher.Removed -= BarHidWatcher_Removed;
                        watcher.EnumerationCompleted -= BarHidWatcher_EnumerationCompleted;
                        watcher.Stop();
                        watcher = null;
                    }
                    catch (Exception e)
                    {
                        Logger.Error($"BarHost watcher stop error: {e}");
                    }
                }

                // Two seconds pass between failed attempts; after the last failure the method
                // returns without a watcher.
                await Task.Delay(2000);
            }
        }
    }

    /// <summary>
    /// Refreshes every known bar host every five seconds until the poll token is cancelled.
    /// </summary>
    private async Task StartExtendDevicePollingAsync()
    {
        await Task.Delay(1000);

        try
        {
            using PeriodicTimer timer = new(ExtendDevicePollInterval);
            // PeriodicTimer does not queue up ticks missed while a refresh runs; a slow refresh
            // delays the next round instead of stacking several.
            while (await timer.WaitForNextTickAsync(m_pollCts.Token))
            {
                // Skips the round while an upgrade holds a pause lease; the loop still waits for
                // the next tick.
                if (IsExtendDevicePollingPaused())
                {
                    Logger.Trace("event=poll-skipped source=BarHost reason=upgrade-in-progress");
                    continue;
                }

                // Cancellation leaves through the empty catch; any other exception that reaches
                // here is logged and also ends the loop for good.
                await RefreshAllExtendDevicesAsync(m_pollCts.Token);
            }
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex)
        {
            Logger.Error($"BarHost extend device polling error: {ex}");
        }
    }

    /// <summary>
    /// Only logged; an update does not change m_hostDevices or m_devices.
    /// </summary>
    private void BarHidWatcher_Updated(DeviceWatcher sender, DeviceInformationUpdate args)
    {
        Logger.Info("BarHost updated: " + args.Id);
    }

    private void BarHidWatcher_EnumerationCompleted(DeviceWatcher sender, object args)
    {
        Logger.Info("BarHost enumeration completed");
    }

    /// <summary>
    /// A bar host has gone: drops it and every device recorded under it, raising one removal event
    /// for each.
    /// </summary>
    private void BarHidWatcher_Removed(DeviceWatcher sender, DeviceInformationUpdate args)
    {
        Logger.Info("BarHost removed: " + args.Id);

        // args.Id is the same interface id used as the host key and as each child's HostDeviceId.
        m_hostDevices.TryRemove(args.Id, out _);

        // 清理该主机下的所有设备
        IReadOnlyList<MC33CDevice> relatedDevices = m_devices.Values
            .Where(a => a.HostDeviceId == args.Id)
            .ToList();
        // The matching devices are copied to a list first, so the removals below do not change
        // what is being looped over.
        foreach (MC33CDevice device in relatedDevices)
        {
            // TryRemove succeeds only once per id, so a refresh that removed the same device at
            // the same moment does not cause a second removal event.
            if (m_devices.TryRemove(device.DeviceId, out MC33CDevice? removedDevice))
            {
                OnDeviceChanged(removedDevice.DeviceId, removedDevice.DeviceModel, UcChangeType.Removal);
            }
        }
    }

    /// <summary>
    /// A bar host appeared: reads its container id and vendor and product ids, then builds the host
    /// record and its first device list in the background.
    /// </summary>
    private void BarHidWatcher_Added(DeviceWatcher sender, DeviceInformation args)
    {
        // The container GUID is written in braces; a missing property gives an empty string rather
        // than null.
        string containerId = (args.Properties["System.Devices.ContainerId"] as Guid?)?.ToString("B") ?? "";
        (ushort vid, ushort pid) = DevUtility.ResolveVidAndPid(args.Properties["System.Devices.DeviceInstanceId"] as string ?? "");
        Logger.Info($"BarHost added: {args.Name}({args.Id}), vid: 0x{vid:X4}, pid: 0x{pid:X4}, container: {containerId}");

        // Not awaited, so the watcher callback returns at once; the host lookup and first refresh
        // run afterwards.
        CreateHostDeviceAsync(args, containerId, vid, pid).NoWarning();
    }

    /// <summary>
    /// 刷新所有已知主机的拓展设备信息（周期轮询调用）
    /// </summary>
    private async Task RefreshAllExtendDevicesAsync(CancellationToken token)
    {
        // Checked again here because a pause can begin after the timer loop's own check.
        if (IsExtendDevicePollingPaused())
        {
            Logger.Trace("event=poll-skipped source=BarHost reason=upgrade-in-progress");
            return;
        }

        // Works on a copy of the host list, one host at a time, so hosts added or removed during
        // the round do not disturb the loop.
        foreach (InternalDevice hostDevice in m_hostDevices.Values.ToList())
        {
            // Cancellation is checked between hosts; a refresh that has already started runs to
            // its end.
            token.ThrowIfCancellationRequested();
            // Passing UacCtrlHidDevicePath, which equals the host key, makes the new records'
            // HostDeviceId match the host record.
            await RefreshExtendDevicesAsync(hostDevice.UacCtrlHidDevicePath, isPeriodic: true, token: token);
        }
    }

    /// <summary>
    /// 通过 hidPath 查询并刷新指定主机上的拓展设备，结果写回 m_devices 并通知上层
    /// </summary>
    private async Task RefreshExtendDevicesAsync(string hidPath, bool isPeriodic, CancellationToken token = default)
    {
        // A blank path returns before taking the lock and changes nothing.
        if (string.IsNullOrWhiteSpace(hidPath))
        {
            return;
        }

        // Taken before the try, so a cancelled wait throws straight out without releasing a lock
        // it never held.
        await m_refreshLock.WaitAsync(token);
        try
        {
            string? extensionDeviceString = await SytazoAudioHidUtility.GetExtensionDeviceAsync(hidPath);

            // Periodic refreshes log at trace level to keep the five-second loop out of normal
            // logs; refreshes from arrival, export and upgrade log at info level.
            if (isPeriodic)
            {
                Logger.Trace("Get extend device info: " + extensionDeviceString);
            }
            else
            {
                Logger.Info("Get extend device info: " + extensionDeviceString);
            }

            // 解析新列表
            IReadOnlyList<MC33CDevice> newDevices = ParseExtendDevices(extensionDeviceString, hidPath, isPeriodic);
            // Building this map throws if two entries share a DeviceId, meaning the same serial
            // twice; the catch below logs it and this call leaves m_devices unchanged.
            Dictionary<string, MC33CDevice> newDeviceMap = newDevices.ToDictionary(a => a.DeviceId, StringComparer.Ordinal);

            // 当前属于该主机的已知设备
            List<MC33CDevice> knownDevices = m_devices.Values
                .Where(a => a.HostDeviceId == hidPath)
                .ToList();

            // 加入新设备 / 更新已有设备
            foreach (MC33CDevice device in newDevices)
            {
                // Newness is checked before the write, so only ids not already in the map raise
                // arrival; a known id is replaced with fresh firmware, address and index data
                // without an event.
                bool isNew = !m_devices.ContainsKey(device.DeviceId);
                m_devices.AddOrUpdate(device.DeviceId, device, (_, _) => device);
                if (isNew)
                {
                    // Example: known devices of this host {A, B}, new list {B, C}: C raises
                    // arrival here, B is replaced quietly, and A is removed in the loop below.
                    OnDeviceChanged(device.DeviceId, device.DeviceModel, UcChangeType.Arrival);
                }
            }

            // 移除已不在最新列表中的设备（拔线/热插拔）
            foreach (MC33CDevice device in knownDevices)
            {
                // Only devices recorded under this host are candidates, so devices of other hosts
                // and Taurus devices are never removed here; an empty new list removes all of this
                // host's devices.
                if (!newDeviceMap.ContainsKey(device.DeviceId)
                    && m_devices.TryRemove(device.DeviceId, out MC33CDevice? removedDevice))
                {
                    OnDeviceChanged(removedDevice.DeviceId, removedDevice.DeviceModel, UcChangeType.Removal);
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure in the query or the parsing is only logged, and the host's known devices
            // stay as they were.
            Logger.Error($"Get extend device error: {ex}");
        }
        finally
        {
            // Released in finally so a failed refresh cannot block later refreshes or an upgrade
            // waiting to pause polling.
            m_refreshLock.Release();
        }
    }

    /// <summary>
    /// 设备列表
    /// [0,NT6000,MC33C_D1LCGCK24170012，910b01, 911001,d6f011,911101,d6f011,911201,d6f011,911301,d66011]
    /// [1,MCU,MC33C_D1CCGCK24170001-11,910a01,900701,d00311,900c01,d00011,900e01,d00111,900f01,d00011]
    /// [2,NT6000,MC33C_D1LCGCK24190005,910b01,911001,d6f011,911101,d6f011,911201,d6f011,911301,d66011]
    /// [3,MCU,MC33C_D1CCGCK24190002-12,910a01,900701,d00311,900c01,d00011,900e01,d00111,900f01,d00011]
    /// [4,NT6000,MC33C_D1LCGCK24080009,910b01,911001,d6f011,911101,d6f011,911201,d6f011,911301,d66011]
    /// [5,MCU,MC33C_D1CCGCK24080002-12,910a01,900701,d00311,900c01,d00011,900e01,d00111,900f01,d00011]
    /// </summary>
    private IReadOnlyList<MC33CDevice> ParseExtendDevices(string extendDevicesString, string hidPath, bool isPeriodic = false)
    {
        // Turns the host's extension-list reply into device records, skipping entries that are
        // malformed or not supported.
        List<MC33CDevice> devices = [];
        MatchCollection regexMatches = ExtendDeviceRegex().Matches(extendDevicesString);
        foreach (Match match in regexMatches)
        {
            // Success and a second group always hold for a match of this pattern; the check keeps
            // Groups[1] from being read when absent.
            if (match.Success && match.Groups.Count > 1)
            {
                string deviceString = match.Groups[1].Value;
                // Split on commas with no trimming, so spaces after a comma stay part of the field
                // and can break the index parse or name lookup.
                string[] groups = deviceString.Split(',');
                // Index, name, cpu and serial must be present; for example "0,MC33C,A" has three
                // fields and is skipped with a warning.
                if (groups.Length < 4)
                {
                    Logger.Warn($"Invalid extend device format: {deviceString}");
                    continue;
                }

                // A non-numeric first field, such as "x,MC33C,A,SN1", skips the entry.
                if (!int.TryParse(groups.ElementAtOrDefault(0), out int index))
                {
                    Logger.Warn($"Invalid extend device index: {groups.ElementAtOrDefault(0)}");
                    continue;
                }

                // Example "0,MC33C,A,SN1,1.0,x,7,k": name MC33C, cpu A, serial SN1, firmware 1.0,
                // address 7, ota key k; fields beyond the array end become empty strings.
                string deviceName = groups.ElementAtOrDefault(1) ?? string.Empty;
                string cpu = groups.ElementAtOrDefault(2) ?? string.Empty;
                string sn = groups.ElementAtOrDefault(3) ?? string.Empty;
                string fw = groups.ElementAtOrDefault(4) ?? string.Empty;
                // Field 5 is not read.
                string address = groups.ElementAtOrDefault(6) ?? string.Empty;
                string otaKey = groups.ElementAtOrDefault(7) ?? string.Empty;
                // A blank serial would give no stable id, and an unknown name has no model data,
                // so both kinds of entry are left out.
                if (string.IsNullOrWhiteSpace(sn) || !SupportedExtendDevices.TryGetValue(deviceName, out ExtendDevice? extendDevice))
                {
                    Logger.Warn($"Unsupported extend device: {deviceName}, sn: {sn}");
                    continue;
                }

                if (isPeriodic)
                {
                    Logger.Trace($"Extend device [{index}]: Name={deviceName}, SN={sn}, CPU={cpu}, Address={address}, FW={fw}, OtaKey={otaKey}");
                }
                else
                {
                    Logger.Info($"Extend device [{index}]: Name={deviceName}, SN={sn}, CPU={cpu}, Address={address}, FW={fw}, OtaKey={otaKey}");
                }

                // The id comes from the serial number, so the same microphone keeps its id across
                // refreshes and keeps it if it moves to another bar host.
                MC33CDevice device = new()
                {
                    DeviceName = extendDevice.ProductName,
                    Index = index,
                    DeviceId = FakeDeviceId(sn),
                    SerialNumber = sn,
                    FirmwareVersion = fw,
                    OtaKey = otaKey,
                    Cpu = cpu,
                    DeviceModel = extendDevice.DeviceModel,
                    Manufacturer = extendDevice.Manufacturer,
                    DeviceFeature = UcDeviceFeature.None,
                    Address = address,
                    HostDeviceId = hidPath,
                    DeviceSource = MC33CDeviceSource.BarHost
                };
                devices.Add(device);
            }
        }

        // Empty when the reply has no brace groups, which makes the caller treat every device of
        // this host as removed.
        return devices;
    }

    /// <summary>
    /// 创建控制器信息
    /// </summary>
    private async Task CreateHostDeviceAsync(DeviceInformation device, string containerId, ushort vendorId,
        ushort productId)
    {
        // The watcher's interface id serves as the control HID path and as the host key.
        string uacCtrlHidDevicePath = device.Id;
        // The tool path may come back blank; EnsureUacToolHidDevicePathAsync looks it up again
        // before export or upgrade needs it.
        string uacToolHidDevicePath =
            await GetUacToolHidDevicePathInternalAsync(containerId, vendorId, productId);

        InternalDevice avDevice = new()
        {
            ContainerId = containerId,
            UacCtrlHidDevicePath = uacCtrlHidDevicePath,
            UacToolHidDevicePath = uacToolHidDevicePath,
            VendorId = vendorId,
            ProductId = productId
        };
        // A second arrival with the same id replaces the earlier host record.
        m_hostDevices.AddOrUpdate(device.Id, avDevice, (_, _) => avDevice);

        // The first refresh runs with no cancellation token and logs at info level, so the first
        // device list of each host is visible in normal logs.
        await RefreshExtendDevicesAsync(uacCtrlHidDevicePath, isPeriodic: false);
    }

    /// <summary>
    /// Runs the work on the thread pool so the Taurus event call is not held up by the
    /// extension-info request.
    /// </summary>
    private void OnTaurusDeviceAdd(object? sender, TaurusClient.TaurusDevice e)
    {
        _ = Task.Run(async () =>
        {
            try
            {
                Logger.Info($"Taurus device added: {e}");

                // 判断是否为MC33C设备
                if (e.Name != ExtendDevice.Mc33c.DeviceName)
                {
                    // Devices whose name differs from the MC33C name, compared exactly and
                    // case-sensitively, are ignored.
                    return;
                }

                // 获取设备序列号、固件版本
                TaurusClient.TaurusNetworkDevice networkDevice = await TaurusClient.Instance.GetDeviceExtensionInfoAsync(e.Address);
                // Keyed by FakeDeviceId of the Taurus uuid; Index and HostDeviceId stay null,
                // which makes the bar-host helpers reject this record.
                MC33CDevice mc33cDevice = new()
                {
                    DeviceId = FakeDeviceId(e.Uuid),
                    DeviceName = ExtendDevice.Mc33c.ProductName,
                    Address = e.Address,
                    SerialNumber = networkDevice.SerialNumber,
                    FirmwareVersion = networkDevice.FirmwareVersion,
                    OtaKey = networkDevice.OtaKey,
                    Cpu = networkDevice.Cpu,
                    DeviceModel = ExtendDevice.Mc33c.DeviceModel,
                    Manufacturer = ExtendDevice.Mc33c.Manufacturer,
                    DeviceFeature = UcDeviceFeature.None,
                    DeviceSource = MC33CDeviceSource.Taurus
                };

                // 添加设备信息
                m_devices.AddOrUpdate(mc33cDevice.DeviceId, mc33cDevice, (_, _) => mc33cDevice);
                // Arrival is raised even when a record with this id already existed and was just
                // replaced.
                OnDeviceChanged(mc33cDevice.DeviceId, mc33cDevice.DeviceModel, UcChangeType.Arrival);
            }
            catch (Exception ex)
            {
                // A failed extension-info request is logged and no record is added for that
                // device.
                Logger.Error($"Taurus device add error: {ex}");
            }
        });
    }

    /// <summary>
    /// Recomputes the key from the uuid the same way the add handler did, so the matching record is
    /// found.
    /// </summary>
    private void OnTaurusDeviceRemove(object? sender, TaurusClient.TaurusDevice e)
    {
        _ = Task.Run(() =>
        {
            Logger.Info($"Taurus device removed: {e}");

            // 移除设备
            string deviceId = FakeDeviceId(e.Uuid);
            // Nothing happens if the device was never added, for example because it was not an
            // MC33C.
            if (m_devices.TryRemove(deviceId, out MC33CDevice? device))
            {
                OnDeviceChanged(device.DeviceId, device.DeviceModel, UcChangeType.Removal);
            }
        });
    }

    /// <summary>
    /// Builds caller-facing info from a snapshot enumeration of m_devices; every device from either
    /// source is reported as an audio accessory that can export logs.
    /// </summary>
    public override IReadOnlyCollection<UcDeviceInfo> GetDeviceInfos()
    {
        List<UcDeviceInfo> infos = [];
        foreach (KeyValuePair<string, MC33CDevice> device in m_devices)
        {
            UcDeviceInfo info = new()
            {
                DeviceId = device.Value.DeviceId,
                DeviceName = device.Value.DeviceName,
                FirmwareVersion = device.Value.FirmwareVersion,
                DeviceType = UcDeviceType.AudioAcc,
                DeviceModel = device.Value.DeviceModel,
                DeviceFeature = device.Value.DeviceFeature,
                Manufacturer = device.Value.Manufacturer,
                CanLog = true
            };

            infos.Add(info);
        }

        return infos;
    }

    /// <summary>
    /// Exports a device's log to logPath, through the bar host's HID interfaces or through the
    /// Taurus client depending on the device's source.
    /// </summary>
    public override async Task ExportDeviceLogAsync(string deviceId, string logPath, IProgress<double>? progress,
        CancellationToken token)
    {
        // Throws KeyNotFoundException when no record has this id.
        MC33CDevice targetDevice = m_devices.Values.FirstOrDefault(a => a.DeviceId == deviceId)
                                 ?? throw new KeyNotFoundException("The device associated with `" +
                                                                   deviceId +
                                                                   "` does not exist");
        // Bar-host order: refresh the host, find the record and host again, make sure the tool
        // path exists, ask the device to dump its logs, wait ten seconds, then read the log over
        // the tool path.
        if (targetDevice.DeviceSource == MC33CDeviceSource.BarHost)
        {
            token.ThrowIfCancellationRequested();
            (MC33CDevice device, InternalDevice hostDevice) = GetBarHostDeviceOrThrow(deviceId);
            // Refreshing first confirms the device is still listed; the lookup is repeated because
            // the refresh may have replaced the record or removed it.
            await RefreshExtendDevicesAsync(hostDevice.UacCtrlHidDevicePath, isPeriodic: false, token: token);

            (device, hostDevice) = GetBarHostDeviceOrThrow(deviceId);
            // Log reading needs the tool HID path, and this throws if it still cannot be found.
            hostDevice = await EnsureUacToolHidDevicePathAsync(deviceId, hostDevice, token);

            // Checked before each HID step so that a device or host that vanished meanwhile gives
            // KeyNotFoundException instead of a HID call to a stale path.
            ThrowIfBarHostDeviceMissing(deviceId);
            // The dump request goes to the control path, while the log is later read from the tool
            // path.
            await SytazoAudioHidUtility.DumpExtensionLogsAsync(hostDevice.UacCtrlHidDevicePath);

            // 等待日志准备
            await Task.Delay(10000, token);
            // The delay above throws on cancellation; this check covers a cancel that lands just
            // as it ends.
            token.ThrowIfCancellationRequested();

            ThrowIfBarHostDeviceMissing(deviceId);
            // The export reports through the caller's progress; this code passes startProgress 1.
            await SytazoAudioHidUtility.ExportExtensionLogAsync(hostDevice.UacToolHidDevicePath,
                logPath,
                progress,
                startProgress: 1);
        }
        else if (targetDevice.DeviceSource == MC33CDeviceSource.Taurus)
        {
            // Taurus devices are reached by network address and the client handles the whole
            // export.
            await TaurusClient.Instance.ExportDeviceLogAsync(targetDevice.Address, logPath, progress, token);
        }
        else
        {
            // Reached only if a new source value is added without a branch here.
            throw new NotSupportedException("The device associated with `" + deviceId +
                                            "` does not support log export");
        }
    }

    /// <summary>
    /// Reports at most one audio firmware entry; the list is empty when the id is unknown.
    /// </summary>
    public override async Task<IReadOnlyCollection<UcFirmwareInfo>> GetFirmwareInfosAsync(string deviceId)
    {
        await Task.Yield();
        List<UcFirmwareInfo> infos = [];
        if (m_devices.TryGetValue(deviceId, out MC33CDevice? device))
        {
            // Local upgrade is always offered; online upgrade is offered only when the device
            // supplied an OTA key.
            infos.Add(new UcFirmwareInfo
            {
                FirmwareVersion = device.FirmwareVersion,
                FirmwareType = UcFirmwareType.Audio,
                OtaKey = device.OtaKey,
                FirmwareName = device.DeviceName + " Firmware",
                CanExportLog = true,
                CanLocalUpgrade = true,
                CanOnlineUpgrade = !string.IsNullOrEmpty(device.OtaKey),
            });
        }

        return infos;
    }

    /// <summary>
    /// Returns an empty string both for an unknown id and for a device with no serial number.
    /// </summary>
    public override Task<string> GetSerialNumberAsync(string deviceId)
    {
        m_devices.TryGetValue(deviceId, out MC33CDevice? device);
        return Task.FromResult(device?.SerialNumber ?? string.Empty);
    }

    /// <summary>
    /// Checks run in this order: firmware type, then package file, then device, so a wrong type is
    /// reported even for an unknown device.
    /// </summary>
    public override async Task UpgradeFirmwareAsync(string deviceId, UcFirmwareType firmwareType,
        string firmwareFilePath, IProgress<double>? progress, CancellationToken token)
    {
        if (firmwareType != UcFirmwareType.Audio)
        {
            throw new NotSupportedException($"The device associated with `{deviceId}` does not support firmware type `{firmwareType}` upgrade");
        }

        // A blank path or a missing file throws before any device work starts.
        if (string.IsNullOrWhiteSpace(firmwareFilePath) || !File.Exists(firmwareFilePath))
        {
            throw new FileNotFoundException("The firmware file `" + firmwareFilePath + "` does not exist");
        }

        MC33CDevice targetDevice = m_devices.Values.FirstOrDefault(a => a.DeviceId == deviceId)
                                 ?? throw new KeyNotFoundException("The device associated with `" +
                                                                   deviceId +
                                                                   "` does not exist");
        // Dispatches on the source recorded when the device was found.
        if (targetDevice.DeviceSource == MC33CDeviceSource.BarHost)
        {
            await UpgradeBarHostDeviceAsync(deviceId, firmwareType, firmwareFilePath, progress, token);
        }
        else if (targetDevice.DeviceSource == MC33CDeviceSource.Taurus)
        {
            await UpgradeTaurusDeviceAsync(deviceId, targetDevice.Address, firmwareFilePath, progress, token);
        }
        else
        {
            throw new NotSupportedException("The device associated with `" + deviceId +
                                            "` does not support firmware upgrade");
        }
    }

    /// <summary>
    /// Progress goes 0.1 after creating the temp folder, 0.3 after unzipping, 0.35 after checking
    /// files, 0.45 after hashing, 0.55 after CLEAR, up to 0.75 while sending files, 0.75 to 0.95
    /// from device progress, and 1 at the end.
    /// </summary>
    private async Task UpgradeTaurusDeviceAsync(string deviceId, string address, string firmwareFilePath,
        IProgress<double>? progress, CancellationToken token)
    {
        token.ThrowIfCancellationRequested();

        // A new GUID per upgrade gives each run its own folder, so two upgrades never share
        // extracted files.
        string tempDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            "TaurusFirmware_" + Guid.NewGuid().ToString("N"));
        try
        {
            Directory.CreateDirectory(tempDir);
            progress?.Report(0.1);

            token.ThrowIfCancellationRequested();

            // Existing files with the same name are overwritten during extraction.
            ZipFile.ExtractToDirectory(firmwareFilePath, tempDir, true);
            progress?.Report(0.3);

            // All three files must be in the package; they are sent in this order.
            string[] requiredFiles = ["ota.sh", "SStarOtaLayout.txt", "SStarOta.bin.gz"];
            // Each name is searched in every subfolder and the first hit is used; if a name
            // appears more than once, which copy is used depends on the file system's enumeration
            // order.
            Dictionary<string, string?> fileMap = requiredFiles.ToDictionary(
                name => name,
                name => Directory.EnumerateFiles(tempDir, name, SearchOption.AllDirectories).FirstOrDefault());

            // A missing file throws before anything is sent to the device.
            foreach (KeyValuePair<string, string?> pair in fileMap)
            {
                if (string.IsNullOrEmpty(pair.Value))
                {
                    throw new FileNotFoundException("The required file `" + pair.Key +
                                                    "` is missing in the firmware package");
                }
            }

            progress?.Report(0.35);

            // 计算MD5
            Dictionary<string, string> md5Map = new();
            // Each file is hashed from disk with its own MD5 instance and stream, both disposed at
            // the end of the loop body.
            foreach (KeyValuePair<string, string?> pair in fileMap)
            {
                using MD5 md5 = MD5.Create();
                using FileStream stream = File.OpenRead(pair.Value!);
                byte[] hash = md5.ComputeHash(stream);
                // The hash is written as 32 lowercase hex characters, for example a hash starting
                // with bytes 0xAB 0x01 begins "ab01".
                md5Map[pair.Key] = BitConverter.ToString(hash).Replace("-", string.Empty).ToLowerInvariant();
            }
            progress?.Report(0.45);

            // 设置CLEAR
            string clearResult = TaurusClient.Instance.SendCustomerString(address, "CLEAR");
            // The CLEAR reply is only logged; the upgrade continues whatever it contains.
            Logger.Info($"event=clear-buffer source=Taurus target={deviceId} address={address} response={clearResult}");
            progress?.Report(0.55);

            // 下发文件
            int index = 1;
            // Cancellation is checked before each file, so a cancel can leave some files already
            // sent.
            foreach (string pathKey in requiredFiles)
            {
                token.ThrowIfCancellationRequested();

                string filePath = fileMap[pathKey]!;
                string md5 = md5Map[pathKey];

                Logger.Info($"event=send-file source=Taurus target={deviceId} address={address} file={pathKey} md5={md5} path={filePath}");
                // Each file is sent tagged "Upgrade" together with its MD5 string.
                TaurusClient.Instance.SendDeviceFile(address,
                    "Upgrade",
                    md5,
                    filePath,
                    Taurus.NET.TaurusFileType.None);

                // With three files the steps are 0.55 + 0.2 × 1/3 ≈ 0.617, then ≈ 0.683, then
                // 0.75, where device-reported progress takes over.
                progress?.Report(0.55 + (0.2 * index / requiredFiles.Length));
                index++;
            }

            // 通知升级
            TaurusClient.Instance.SetDeviceUpgrade(address, true);

            // False means the device gave no progress, so no reboot was sent and progress is
            // simply completed; true means a reboot was sent and 1 already reported.
            if (!await WaitForTaurusUpgradeProgressAndMaybeRebootAsync(deviceId, address, progress, token))
            {
                progress?.Report(1);
            }
        }
        finally
        {
            // Cleanup failures are swallowed so they never hide the upgrade's own exception or
            // turn a success into a failure.
            try
            {
                if (Directory.Exists(tempDir))
                {
                    Directory.Delete(tempDir, true);
                }
            }
            catch
            {
                // ignore
            }
        }
    }

    /// <summary>
    /// Bar-host upgrade: refresh and look up the device and host, ensure the tool path, pause
    /// periodic polling, push the three package files over the tool path, start the upgrade by
    /// index on the control path, then wait for progress and reboot.
    /// </summary>
    private async Task UpgradeBarHostDeviceAsync(string deviceId, UcFirmwareType firmwareType,
        string firmwareFilePath, IProgress<double>? progress, CancellationToken token)
    {
        token.ThrowIfCancellationRequested();

        (MC33CDevice device, InternalDevice hostDevice) = GetBarHostDeviceOrThrow(deviceId);

        // Refreshing before the lookup makes the record's index and host reflect the device's
        // current position.
        await RefreshExtendDevicesAsync(hostDevice.UacCtrlHidDevicePath, isPeriodic: false, token: token);

        (device, hostDevice) = GetBarHostDeviceOrThrow(deviceId);
        // Files are pushed over the tool HID path, so the upgrade fails early here if it cannot be
        // found.
        hostDevice = await EnsureUacToolHidDevicePathAsync(deviceId, hostDevice, token);

        using ExtendDevicePollingPauseLease pauseLease =
            await PauseExtendDevicePollingAsync(deviceId, hostDevice.UacCtrlHidDevicePath, token);

        // The pause lease is a using declaration at method scope, so this finally block deletes
        // the temp folder before polling resumes.
        string tempDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            "TaurusFirmware_" + Guid.NewGuid().ToString("N"));
        try
        {
            // Checks are repeated between steps; with periodic polling paused, the device can
            // still disappear through host removal or a refresh started by export or another
            // upgrade.
            ThrowIfBarHostDeviceMissing(deviceId);

            Directory.CreateDirectory(tempDir);
            progress?.Report(0.1);

            token.ThrowIfCancellationRequested();

            ThrowIfBarHostDeviceMissing(deviceId);
            // Same extraction and file check as the Taurus path, with the same first-hit rule for
            // duplicate names.
            ZipFile.ExtractToDirectory(firmwareFilePath, tempDir, true);
            progress?.Report(0.3);

            string[] requiredFiles = ["ota.sh", "SStarOtaLayout.txt", "SStarOta.bin.gz"];
            Dictionary<string, string?> fileMap = requiredFiles.ToDictionary(
                name => name,
                name => Directory.EnumerateFiles(tempDir, name, SearchOption.AllDirectories).FirstOrDefault());

            foreach (KeyValuePair<string, string?> pair in fileMap)
            {
                if (string.IsNullOrEmpty(pair.Value))
                {
                    throw new FileNotFoundException("The required file `" + pair.Key +
                                                    "` is missing in the firmware package");
                }
            }

            // Progress stays at 0.3 here; each file pushed below fills an equal part of the range
            // from 0.3 to 0.75.
            progress?.Report(0.3);

            int index = 1;
            foreach (string item in requiredFiles)
            {
                token.ThrowIfCancellationRequested();

                ThrowIfBarHostDeviceMissing(deviceId);
                // A copy of the counter is captured so callbacks that arrive after index++ still
                // map to their own file.
                int itemIndex = index;
                // File i covers 0.3 + 0.15 × (i − 1) up to 0.3 + 0.15 × i; for example file 2 at
                // half way reports 0.45 + 0.075 = 0.525. Progress<T> delivers callbacks
                // asynchronously, so a late one can arrive after the next file has started.
                IProgress<double> perItemProgress = new Progress<double>(p =>
                {
                    double baseProgress = 0.3 + (0.45 * (itemIndex - 1) / requiredFiles.Length);
                    double itemProgress = 0.45 * p / requiredFiles.Length;
                    progress?.Report(baseProgress + itemProgress);
                });

                // Each file goes to /tmp/ on the device under its package name, with one retry
                // allowed.
                await SytazoAudioHidUtility.PushFileWithRetryAsync(hostDevice.UacToolHidDevicePath, fileMap[item]!,
                    "/tmp/" + item, perItemProgress, maxRetryCount: 1);
                Logger.Info("Sent file `" + item + "` successfully");
                index++;
            }

            token.ThrowIfCancellationRequested();

            ThrowIfBarHostDeviceMissing(deviceId);
            // The record from after the refresh is used; a device with no index cannot be told to
            // upgrade.
            if (!device.Index.HasValue)
            {
                throw new InvalidOperationException("The device associated with `" + deviceId +
                                                    "` does not have an index");
            }

            // The upgrade command and the later progress and reboot calls all go to the control
            // path and name the device by its index.
            await SytazoAudioHidUtility.ExecuteExtensionUpgradeAsync(hostDevice.UacCtrlHidDevicePath, device.Index.Value);
            // As on the Taurus path, false means no progress was seen and no reboot was sent.
            if (!await WaitForBarHostUpgradeProgressAndMaybeRebootAsync(deviceId, hostDevice.UacCtrlHidDevicePath, device.Index.Value, progress, token))
            {
                progress?.Report(1);
            }
        }
        finally
        {
            try
            {
                if (Directory.Exists(tempDir))
                {
                    Directory.Delete(tempDir, true);
                }
            }
            catch
            {
                // ignore
            }
        }
    }

    /// <summary>
    /// Returns the device record and its bar-host record, or throws KeyNotFoundException for
    /// either; Taurus devices have no HostDeviceId, so the empty-string key fails the host lookup.
    /// </summary>
    private (MC33CDevice Device, InternalDevice HostDevice) GetBarHostDeviceOrThrow(string deviceId)
    {
        if (!m_devices.TryGetValue(deviceId, out MC33CDevice? device))
        {
            throw new KeyNotFoundException("The device associated with `" + deviceId +
                                           "` does not exist");
        }

        // 获取文件控制柄
        if (!m_hostDevices.TryGetValue(device.HostDeviceId ?? string.Empty, out InternalDevice? hostDevice))
        {
            throw new KeyNotFoundException("The host device associated with `" + deviceId +
                                           "` does not exist");
        }

        return (device, hostDevice);
    }

    /// <summary>
    /// Used only for its throw; the returned pair is not needed.
    /// </summary>
    private void ThrowIfBarHostDeviceMissing(string deviceId)
    {
        GetBarHostDeviceOrThrow(deviceId);
    }

    /// <summary>
    /// Checks only the host, because during the wait for progress the device itself may vanish
    /// while it reboots and that alone must not fail the upgrade.
    /// </summary>
    private void ThrowIfBarHostHostMissing(string deviceId, string hidPath)
    {
        if (!m_hostDevices.ContainsKey(hidPath))
        {
            throw new KeyNotFoundException("Extension mic firmware upgrade failed: host device disappeared. target `" +
                                           deviceId + "`");
        }
    }

    /// <summary>
    /// Volatile read so the polling thread sees a count changed by an upgrade on another thread.
    /// </summary>
    private bool IsExtendDevicePollingPaused()
    {
        return Volatile.Read(ref m_extendDevicePollingPauseCount) > 0;
    }

    /// <summary>
    /// Raises the pause count first, so no new periodic round starts, then takes and at once
    /// releases the refresh lock to wait out any refresh already running. Later non-periodic
    /// refreshes can still take the lock.
    /// </summary>
    private async Task<ExtendDevicePollingPauseLease> PauseExtendDevicePollingAsync(string deviceId, string hidPath,
        CancellationToken token)
    {
        int pauseCount = Interlocked.Increment(ref m_extendDevicePollingPauseCount);
        Logger.Info($"event=poll-paused source=BarHost target={deviceId} hidPath={hidPath} pauseCount={pauseCount}");

        try
        {
            await m_refreshLock.WaitAsync(token);
            m_refreshLock.Release();

            Logger.Info("event=poll-drained source=BarHost target=" + deviceId + " hidPath=" + hidPath);
            return new ExtendDevicePollingPauseLease(this, deviceId, hidPath);
        }
        catch
        {
            // If the wait is cancelled, the count is lowered again so polling is not left paused
            // with no lease to release it.
            ResumeExtendDevicePolling(deviceId, hidPath);
            throw;
        }
    }

    /// <summary>
    /// Lowers the pause count; if it ever drops below zero it is reset to zero so that a later
    /// pause still counts from a true zero.
    /// </summary>
    private void ResumeExtendDevicePolling(string deviceId, string hidPath)
    {
        int pauseCount = Interlocked.Decrement(ref m_extendDevicePollingPauseCount);
        if (pauseCount < 0)
        {
            Interlocked.Exchange(ref m_extendDevicePollingPauseCount, 0);
            pauseCount = 0;
        }

        Logger.Info($"event=poll-resumed source=BarHost target={deviceId} hidPath={hidPath} pauseCount={pauseCount}");
    }

    /// <summary>
    /// Treats a blank extension-list reply as the device having gone offline to reboot; any
    /// non-blank reply counts as still online, even if it lists only other devices.
    /// </summary>
    private async Task<bool> IsExtensionDeviceOfflineAsync(string deviceId, string hidPath, int index,
        CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        ThrowIfBarHostHostMissing(deviceId, hidPath);

        string? extensionDeviceString = await SytazoAudioHidUtility.GetExtensionDeviceAsync(hidPath);
        if (string.IsNullOrWhiteSpace(extensionDeviceString))
        {
            Logger.Info(
                $"event=legacy-reboot-detected source=BarHost target={deviceId} index={index} detection=empty-extension-list");
            return true;
        }

        Logger.Trace(
            $"event=legacy-probe-device-still-online source=BarHost target={deviceId} index={index} extensionInfo={extensionDeviceString}");
        return false;
    }

    /// <summary>
    /// Polls bar-host upgrade progress. Returns true after sending the reboot at 100, false when no
    /// progress is ever seen (device removed, empty reply, host reports no extensions, or the
    /// legacy timeout), and throws on reported errors -1 or -2, a progress stall, a missing host or
    /// cancellation.
    /// </summary>
    private async Task<bool> WaitForBarHostUpgradeProgressAndMaybeRebootAsync(string deviceId, string hidPath,
        int index, IProgress<double>? progress, CancellationToken token)
    {
        // The legacy deadline runs from the start of the wait and matters only until the first
        // progress value arrives.
        DateTime legacyDeadline = DateTime.UtcNow.Add(UpgradeProgressLegacyTimeout);
        DateTime? stallDeadline = null;
        bool hasReceivedProgress = false;
        // int.MinValue cannot match any real reply, so the first value always counts as a change.
        int lastProgress = int.MinValue;

        Logger.Info(
            $"event=wait-progress-start source=BarHost target={deviceId} index={index} hidPath={hidPath} legacyTimeoutSec={UpgradeProgressLegacyTimeout.TotalSeconds} stallTimeoutSec={UpgradeProgressStallTimeout.TotalSeconds}");
        while (true)
        {
            token.ThrowIfCancellationRequested();
            // A lost host ends the upgrade with KeyNotFoundException on every round.
            ThrowIfBarHostHostMissing(deviceId, hidPath);

            // 设备被移除可能是旧固件重启
            if (!m_devices.ContainsKey(deviceId) && !hasReceivedProgress)
            {
                // Before any progress, a missing device counts as a reboot with no progress
                // reporting; after progress has been seen, a missing device does not end the loop.
                Logger.Info(
                    $"event=legacy-reboot-detected source=BarHost target={deviceId} index={index} detection=device-removed");
                return false;
            }

            try
            {
                int? progressValue =
                    await SytazoAudioHidUtility.GetExtensionUpgradeProgressAsync(hidPath, index);

                // An empty reply before any progress means the device does not report progress and
                // the wait ends; after progress has been seen it only waits and asks again, and
                // the continue skips the deadline checks for that round.
                if (progressValue is null)
                {
                    if (!hasReceivedProgress)
                    {
                        Logger.Info(
                            $"event=legacy-no-progress source=BarHost target={deviceId} index={index} detection=empty-progress-response action=skip-reboot");
                        return false;
                    }

                    Logger.Trace(
                        $"event=query-progress-empty source=BarHost target={deviceId} index={index}");
                    await Task.Delay(UpgradeProgressPollInterval, token);
                    continue;
                }

                // Only a changed value restarts the stall clock, so the same number repeated for
                // three minutes times out.
                if (progressValue != lastProgress)
                {
                    bool firstProgress = !hasReceivedProgress;
                    hasReceivedProgress = true;
                    lastProgress = progressValue.Value;
                    stallDeadline = DateTime.UtcNow.Add(UpgradeProgressStallTimeout);
                    Logger.Info(
                        $"event={(firstProgress ? "progress-started" : "progress-advanced")} source=BarHost target={deviceId} index={index} progress={progressValue} nextStallDeadline={stallDeadline:O}");
                }

                // -1 and -2 throw IOException, which the catch below rethrows, so device-reported
                // errors always end the upgrade.
                switch (progressValue)
                {
                    case -1:
                        Logger.Error(
                            $"event=device-error-md5 source=BarHost target={deviceId} index={index} progress={progressValue}");
                        throw new IOException("Extension mic firmware upgrade failed: device reported MD5 mismatch. target `" +
                                              deviceId + "`");
                    case -2:
                        Logger.Error(
                            $"event=device-error-failure source=BarHost target={deviceId} index={index} progress={progressValue}");
                        throw new IOException("Extension mic firmware upgrade failed: device reported failure. target `" +
                                              deviceId + "`");
                }

                // Other negative values are not reported to the caller but still count as progress
                // changes.
                if (progressValue >= 0)
                {
                    // Device progress fills 0.75 to 0.95; for example 40 reports 0.75 + 40 × 0.2 /
                    // 100 = 0.83.
                    progress?.Report(MapUpgradeProgress(progressValue.Value));
                }

                // Any value of 100 or more triggers the reboot; the host is checked once more
                // first.
                if (progressValue >= 100)
                {
                    ThrowIfBarHostHostMissing(deviceId, hidPath);
                    Logger.Info(
                        $"event=reboot-dispatch source=BarHost target={deviceId} index={index} progress={progressValue}");
                    // After the reboot is sent, progress is reported as 1 and the wait returns
                    // true.
                    await SytazoAudioHidUtility.RebootExtensionDeviceAsync(hidPath, index);
                    Logger.Info(
                        $"event=reboot-dispatched source=BarHost target={deviceId} index={index}");
                    progress?.Report(1);
                    return true;
                }
            }
            catch (IOException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Other query errors are only traced; before any progress, the extension list is
                // also checked so a device that already rebooted ends the wait at once.
                Logger.Trace(
                    $"event=query-progress-error source=BarHost target={deviceId} index={index} error={ex.Message}");
                if (!hasReceivedProgress)
                {
                    try
                    {
                        if (await IsExtensionDeviceOfflineAsync(deviceId, hidPath, index, token))
                        {
                            return false;
                        }
                    }
                    catch (IOException ex2)
                    {
                        // A probe that fails with IOException is ignored and the loop continues;
                        // other probe exceptions, including a missing host, leave the method.
                        Logger.Trace(
                            $"event=legacy-probe-error source=BarHost target={deviceId} index={index} error={ex2.Message}");
                    }
                }
            }

            // Without any progress by the deadline, the upgrade is treated as finished on firmware
            // that does not report progress, and no reboot is sent.
            if (!hasReceivedProgress && DateTime.UtcNow >= legacyDeadline)
            {
                Logger.Warn(
                    $"event=legacy-no-progress source=BarHost target={deviceId} index={index} timeoutSec={UpgradeProgressLegacyTimeout.TotalSeconds} action=skip-reboot");
                return false;
            }

            // Throws TimeoutException once the value has not changed within the stall time.
            if (hasReceivedProgress && stallDeadline is not null && DateTime.UtcNow >= stallDeadline.Value)
            {
                Logger.Error(
                    $"event=progress-stalled source=BarHost target={deviceId} index={index} lastProgress={lastProgress} stallTimeoutSec={UpgradeProgressStallTimeout.TotalSeconds}");
                throw new TimeoutException(
                    $"Extension mic firmware upgrade timed out: progress stalled at `{lastProgress}` for more than `{UpgradeProgressStallTimeout.TotalSeconds}` seconds. target `{deviceId}`");
            }

            // Waits two seconds between queries; cancellation during the wait throws.
            await Task.Delay(UpgradeProgressPollInterval, token);
        }
    }

    /// <summary>
    /// Same progress rules as the bar-host wait, but with no host or device-present checks, a
    /// one-minute legacy timeout, three-second polling, synchronous queries, and a REBOOT=1 string
    /// instead of a HID reboot. An empty reply after progress falls through to the deadline checks.
    /// </summary>
    private async Task<bool> WaitForTaurusUpgradeProgressAndMaybeRebootAsync(string deviceId, string address,
        IProgress<double>? progress, CancellationToken token)
    {
        DateTime legacyDeadline = DateTime.UtcNow.Add(TaurusUpgradeProgressLegacyTimeout);
        DateTime? stallDeadline = null;
        bool hasReceivedProgress = false;
        int lastProgress = int.MinValue;

        Logger.Info(
            $"event=wait-progress-start source=Taurus target={deviceId} address={address} legacyTimeoutSec={TaurusUpgradeProgressLegacyTimeout.TotalSeconds} stallTimeoutSec={UpgradeProgressStallTimeout.TotalSeconds}");
        while (true)
        {
            token.ThrowIfCancellationRequested();

            try
            {
                // Returns null for an empty reply and throws IOException for an unparsable one,
                // which the catch below rethrows.
                int? progressValue = TryGetTaurusUpgradeProgressByPolling(deviceId, address);

                if (progressValue is null)
                {
                    if (!hasReceivedProgress)
                    {
                        Logger.Info(
                            $"event=legacy-no-progress source=Taurus target={deviceId} address={address} detection=empty-progress-response action=skip-reboot");
                        return false;
                    }
                }
                else
                {
                    if (progressValue != lastProgress)
                    {
                        bool firstProgress = !hasReceivedProgress;
                        hasReceivedProgress = true;
                        lastProgress = progressValue.Value;
                        stallDeadline = DateTime.UtcNow.Add(UpgradeProgressStallTimeout);
                        Logger.Info(
                            $"event=progress-polled source=Taurus target={deviceId} address={address} progress={progressValue}");
                        Logger.Info(
                            $"event={(firstProgress ? "progress-started" : "progress-advanced")} source=Taurus target={deviceId} address={address} progress={progressValue} nextStallDeadline={stallDeadline:O}");
                    }

                    switch (progressValue)
                    {
                        case -1:
                            Logger.Error(
                                $"event=device-error-md5 source=Taurus target={deviceId} address={address} progress={progressValue}");
                            throw new IOException("Extension mic firmware upgrade failed: device reported MD5 mismatch. target `" +
                                                  deviceId + "`");
                        case -2:
                            Logger.Error(
                                $"event=device-error-failure source=Taurus target={deviceId} address={address} progress={progressValue}");
                            throw new IOException("Extension mic firmware upgrade failed: device reported failure. target `" +
                                                  deviceId + "`");
                    }

                    if (progressValue >= 0)
                    {
                        progress?.Report(MapUpgradeProgress(progressValue.Value));
                    }

                    if (progressValue >= 100)
                    {
                        Logger.Info(
                            $"event=reboot-dispatch source=Taurus target={deviceId} address={address} progress={progressValue}");
                        // The reboot reply is only logged and not checked.
                        string rebootResponse = TaurusClient.Instance.SendCustomerString(address, "REBOOT=1");
                        Logger.Info(
                            $"event=reboot-dispatched source=Taurus target={deviceId} address={address} response={rebootResponse}");
                        progress?.Report(1);
                        return true;
                    }
                }
            }
            catch (IOException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Other errors are traced and the loop keeps polling until a deadline is reached.
                Logger.Trace(
                    $"event=query-progress-error source=Taurus target={deviceId} address={address} error={ex.Message}");
            }

            if (!hasReceivedProgress && DateTime.UtcNow >= legacyDeadline)
            {
                Logger.Warn(
                    $"event=legacy-no-progress source=Taurus target={deviceId} address={address} timeoutSec={TaurusUpgradeProgressLegacyTimeout.TotalSeconds} action=skip-reboot");
                return false;
            }

            if (hasReceivedProgress && stallDeadline is not null && DateTime.UtcNow >= stallDeadline.Value)
            {
                Logger.Error(
                    $"event=progress-stalled source=Taurus target={deviceId} address={address} lastProgress={lastProgress} stallTimeoutSec={UpgradeProgressStallTimeout.TotalSeconds}");
                throw new TimeoutException(
                    $"Extension mic firmware upgrade timed out: progress stalled at `{lastProgress}` for more than `{UpgradeProgressStallTimeout.TotalSeconds}` seconds. target `{deviceId}`");
            }

            await Task.Delay(TaurusUpgradeProgressPollInterval, token);
        }
    }

    /// <summary>
    /// Asks the device for progress and reads the number after the last '='; for example
    /// "UPGRADE_PROGRESS=42" gives 42 and " 57 " gives 57. A reply ending in '=' is parsed whole,
    /// fails, and throws IOException.
    /// </summary>
    private int? TryGetTaurusUpgradeProgressByPolling(string deviceId, string address)
    {
        string progressResult = TaurusClient.Instance.SendCustomerString(address, "UPGRADE_PROGRESS=?", respond: true);
        if (string.IsNullOrWhiteSpace(progressResult))
        {
            Logger.Trace("event=query-progress-empty source=Taurus target=" + deviceId + " address=" + address);
            return null;
        }

        string normalized = progressResult.Trim();
        int separatorIndex = normalized.LastIndexOf('=');
        if (separatorIndex >= 0 && separatorIndex < normalized.Length - 1)
        {
            normalized = normalized[(separatorIndex + 1)..].Trim();
        }

        if (!int.TryParse(normalized, out int progress))
        {
            throw new IOException("Invalid Taurus upgrade progress response: " + progressResult);
        }

        return progress;
    }

    /// <summary>
    /// Looks up the tool HID path again if it is blank and throws if it is still blank; the object
    /// is the one held in m_hostDevices, so a found path is kept for later calls.
    /// </summary>
    private async Task<InternalDevice> EnsureUacToolHidDevicePathAsync(string deviceId, InternalDevice hostDevice,
        CancellationToken token)
    {
        token.ThrowIfCancellationRequested();

        if (string.IsNullOrWhiteSpace(hostDevice.UacToolHidDevicePath))
        {
            // 尝试重新获取该设备拓展设备
            hostDevice.UacToolHidDevicePath = await SytazoDeviceServiceBase.GetUacToolHidDevicePathInternalAsync(
                hostDevice.ContainerId, hostDevice.VendorId, hostDevice.ProductId);
        }

        if (string.IsNullOrWhiteSpace(hostDevice.UacToolHidDevicePath))
        {
            throw new KeyNotFoundException("The host device associated with `" + deviceId +
                                           "` does not has a uac tool device");
        }

        return hostDevice;
    }

    /// <summary>
    /// Clamps device progress to 0..100 and maps it onto the upgrade's last stage: 0 gives 0.75, 50
    /// gives 0.85, 100 and above give 0.95.
    /// </summary>
    private static double MapUpgradeProgress(int deviceProgress)
    {
        int safeProgress = Math.Clamp(deviceProgress, 0, 100);
        return 0.75 + (safeProgress * 0.2 / 100d);
    }

    /// <summary>
    /// One bar host: its container and ids used to find the tool HID path, plus the two HID paths;
    /// the control path equals the watcher id.
    /// </summary>
    private class InternalDevice
    {
        public ushort VendorId { get; init; }
        public ushort ProductId { get; init; }

        public required string ContainerId { get; init; }

        /// <summary>
        /// Path for extension-list, dump, upgrade, progress and reboot commands.
        /// </summary>
        public string UacCtrlHidDevicePath { get; set; } = string.Empty;

        /// <summary>
        /// Path for file pushes and log reads; may stay empty until EnsureUacToolHidDevicePathAsync
        /// finds it.
        /// </summary>
        public string UacToolHidDevicePath { get; set; } = string.Empty;
    }

    /// <summary>
    /// Returned by PauseExtendDevicePollingAsync; disposing it resumes polling for the upgrade that
    /// took it.
    /// </summary>
    private sealed class ExtendDevicePollingPauseLease(
        MC33CDeviceService owner,
        string deviceId,
        string hidPath)
        : IDisposable
    {
        private readonly MC33CDeviceService m_owner = owner;
        private readonly string m_deviceId = deviceId;
        private readonly string m_hidPath = hidPath;

        private int m_disposed;

        public void Dispose()
        {
            // The exchange lets only the first Dispose lower the pause count, so disposing twice
            // cannot unpause another upgrade's lease.
            if (Interlocked.Exchange(ref m_disposed, 1) != 0)
            {
                return;
            }

            m_owner.ResumeExtendDevicePolling(m_deviceId, m_hidPath);
        }
    }
}
