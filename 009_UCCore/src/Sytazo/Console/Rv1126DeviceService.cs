/*
 * Tracks a fixed set of USB console devices through a Windows device watcher and exposes their HID
 * control channels to the rest of the service layer. The singleton's constructor builds an AQS
 * filter from the supported-device table and starts the watcher in the background. Each arrival
 * reads the firmware version and OTA key, finds sibling HID collections by container ID, stores a
 * record in a concurrent map and raises a change event; each removal drops the record and raises a
 * removal event. Most operations map the caller's device ID back to the map key, resolve the
 * needed HID path (querying it again if it was empty at arrival), then send paired HID control
 * requests or run an external log-export tool. Hotspot, ingest and screen-share settings are
 * explicit interface implementations, and several of them are limited to the DT12PA and DT12PD
 * models.
 */
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using UC.Common;
using UC.Common.Sytazo;
using UC.Common.Ingest;
using UC.Common.Logging;
using UC.Model;
using UC.Model.Hotspot;
using UC.Model.Ingest;

using Windows.Devices.Enumeration;
using static UC.Common.Sytazo.SytazoConsoleHidUtility;

namespace UC.Core.Sytazo.Console
{
    [UcDeviceService(priority: 0)]
    class Rv1126DeviceService : SytazoDeviceServiceBase, IRv1126DeviceService, IIngestSettings, INetworkSettings, IScreenShareSettings
    {
        /// <summary>
        /// Immutable description of one supported model. It holds the USB vendor and product IDs
        /// used to name an arriving device, the display name reported to callers, the
        /// device-instance-ID prefix matched by the watcher's AQS filter, and the model and
        /// manufacturer stored on the device record. Every prefix ends in MI_01, so only interface
        /// 01 of each composite USB device is watched.
        /// </summary>
        private class Rv1126Device(
            ushort vendorId, ushort productId, string productName,
            string hidDeviceIdPrefix,
            UcDeviceModel deviceModel, UcManufacturer manufacturer)
        {
            // 96D-M20
            public static readonly Rv1126Device Dt12pa = new(0x1FF7, 0x0F75, "TCP30T",
                @"HID\VID_1FF7&PID_0F75&MI_01", UcDeviceModel.DT12PA, UcManufacturer.SYTAZO);

            // iPod Board
            public static readonly Rv1126Device Dt12pd = new(0x1FF7, 0x0F84, "TCP31T",
                @"HID\VID_1FF7&PID_0F84&MI_01", UcDeviceModel.DT12PD, UcManufacturer.SYTAZO);

            // iPad Board
            public static readonly Rv1126Device Dt12pc = new(0x1FF7, 0x0F83, "TCP33T",
                @"HID\VID_1FF7&PID_0F83&MI_01", UcDeviceModel.DT12PC, UcManufacturer.SYTAZO);

            // SyvoMex MRC211
            public static readonly Rv1126Device Dt12pe = new(0x0543, 0xA038, "SyvoMex MRC111T",
                @"HID\VID_0543&PID_A038&MI_01", UcDeviceModel.DT12PE, UcManufacturer.SyvoMex);

            public ushort VendorId => vendorId;

            public ushort ProductId => productId;

            public string ProductName => productName;

            public string HidDeviceIdPrefix => hidDeviceIdPrefix;

            public UcDeviceModel DeviceModel => deviceModel;

            public UcManufacturer Manufacturer => manufacturer;
        }

        /// <summary>
        /// Mutable per-device record, kept in m_devices under the watcher's interface ID.
        /// DevicePath is that watched interface and is used for the firmware version, the OTA key
        /// and upgrades. Rv1126HidDevicePath and AirplayHidDevicePath are sibling HID collections
        /// found through ContainerId. The paths, firmware version and OTA key may be empty after
        /// arrival; the lazy getters fill them in later and write back into this same object.
        /// </summary>
        private class ConsoleHidDevice
        {
            /// <summary>
            /// The ID shown to callers, built from DevicePath by FakeDeviceId; public methods turn
            /// it back into the map key with RealDeviceId before any lookup.
            /// </summary>
            public required string DeviceId { get; init; }

            public required string InstanceId { get; set; }

            public required string DeviceName { get; set; }

            public required string ContainerId { get; set; }

            public string? Rv1126HidDevicePath { get; set; }

            public string? AirplayHidDevicePath { get; set; }

            /// <summary>
            /// The watched interface ID itself, the same string used as the key in m_devices.
            /// </summary>
            public required string DevicePath { get; set; }

            public UcDeviceModel DeviceModel { get; set; }

            public required string FirmwareVersion { get; set; }

            public required string OtaKey { get; set; }

            public UcManufacturer Manufacturer { get; set; }
        }

        /// <summary>
        /// Single table of supported models. The constructor turns each entry into an OR clause of
        /// the watcher query, and GetDeviceNameAndModel looks entries up by VID and PID. Adding an
        /// entry here therefore makes the watcher report the device and gives it its name and
        /// model.
        /// </summary>
        private static readonly ReadOnlyCollection<Rv1126Device> SupportedDevices =
        [
            Rv1126Device.Dt12pa,
            Rv1126Device.Dt12pd,
            Rv1126Device.Dt12pc,
            Rv1126Device.Dt12pe
        ];

        /// <summary>
        /// Usage page and usage ID of the control HID collection. They are interpolated into AQS in
        /// decimal, so the filter compares against 65413 and 1.
        /// </summary>
        private const ushort Rv1126UsagePage = 0xFF85;
        private const ushort Rv1126UsageId = 0x01;

        /// <summary>
        /// Usage page and usage ID of the collection used for the Airplay path; in the AQS text
        /// they appear as 65402 and 165.
        /// </summary>
        private const ushort AirplayUsagePage = 0xFF7A;
        private const ushort AirplayUsageId = 0xA5;

        /// <summary>
        /// Values of the status byte read with the 0x95 0x1c / 0x95 0x1d pair.
        /// IsSupportDongleAccelerateAsync treats anything but 99 as supported,
        /// GetDongleAccelerateStatusAsync treats 0 as enabled, and EnableDongleAccelerateAsync
        /// writes 0 to enable and 1 to disable.
        /// </summary>
        private enum DongleAccelerateStatus
        {
            Enabled = 0,
            Disabled = 1,
            NotSupported = 99
        }

        /// <summary>
        /// AQS filter built once in the constructor and reused by every watcher attempt: enabled
        /// HID interfaces whose instance ID starts with one of the supported prefixes.
        /// </summary>
        private readonly string Dt12Aqs;

        public override string DeviceIdPrefix => "rv1126device-";

        /// <summary>
        /// Creating the singleton starts device monitoring, because the private constructor
        /// launches StartMonitorAsync.
        /// </summary>
        public static readonly Rv1126DeviceService Instance = new Rv1126DeviceService();

        /// <summary>
        /// Set only after a watcher has started without throwing; if every attempt fails it stays
        /// null.
        /// </summary>
        private DeviceWatcher? m_dt12Watcher;

        /// <summary>
        /// Keyed by the watcher's interface ID (DeviceInformation.Id). Watcher callbacks and the
        /// async arrival path write to it while API calls read it from other threads, hence the
        /// concurrent dictionary.
        /// </summary>
        private ConcurrentDictionary<string, ConsoleHidDevice> m_devices = [];

        private Rv1126DeviceService()
        {
            // The query text has the form: enabled AND HID interface class AND ( prefix1 OR
            // prefix2 ... ). The ~< operator is AQS's begins-with comparison on the instance ID.
            var sb = new StringBuilder();
            sb.AppendLine($"{DeviceProperties.EnabledSystemPropertyName}:=System.StructuredQueryType.Boolean#True AND");
            sb.AppendLine($"{DeviceProperties.InterfaceClassGuidSystemPropertyName}:=\"{DeviceGuids.GUID_DEVINTERFACE_HID:B}\"");
            sb.AppendLine("AND (");

            foreach (var item in SupportedDevices)
            {
                sb.AppendLine($"\t({DeviceProperties.DeviceInstanceIdSystemPropertyName}:~<\"{item.HidDeviceIdPrefix}\") OR");
            }

            // Each clause line ends in " OR" plus the two-character Windows newline, so the last
            // four characters are O, R, CR and LF. Removing three characters from there drops the
            // final OR and the CR and keeps the LF before the closing parenthesis.
            sb.Remove(sb.Length - 4, 3); // remove the last "OR" keyword
            sb.AppendLine(")");

            Dt12Aqs = sb.ToString();
            // Fire-and-forget: the constructor returns at once and monitoring starts on the thread
            // pool. Any failure is only logged inside StartMonitorAsync.
            _ = Task.Run(StartMonitorAsync);
        }

        private async Task StartMonitorAsync()
        {
            await Task.Delay(1000);
            Logger.Info("Rv1126 aqs: " + Dt12Aqs);
            // Makes up to three attempts. A successful start breaks out before the two-second
            // pause. A failed attempt unhooks the handlers, tries to stop the partly built watcher
            // and waits two seconds before the next try. After three failures no watcher is
            // running and m_dt12Watcher stays null.
            const int MAX_RETRY = 3;
            for (int i = 0; i < MAX_RETRY; i++)
            {
                DeviceWatcher? deviceWatcher = null;
                try
                {
                    // 创建一个监听设备插入移出的设备对象
                    deviceWatcher = DeviceInformation.CreateWatcher(
                        Dt12Aqs,
                        [
                            DeviceProperties.ContainerIdSystemPropertyName,
                            DeviceProperties.InstanceIdSystemPropertyName
                	    ],
                        DeviceInformationKind.DeviceInterface
                    );
                    // Windows needs Added and Updated handlers subscribed before Start for the
                    // watcher to enumerate, which is why the log-only Updated handler is still
                    // wired up.
                    deviceWatcher.Added += Dt12Watcher_Added;
                    deviceWatcher.Updated += Dt12Watcher_Updated;
                    deviceWatcher.Removed += Dt12Watcher_Removed;
                    deviceWatcher.EnumerationCompleted += Dt12Watcher_EnumerationCompleted;
                    deviceWatcher.Start();
                    Logger.Info($"Rv1126 device service start success at {i + 1} attempt");
                    // Stored only once Start has returned, so a watcher that threw is never kept.
                    this.m_dt12Watcher = deviceWatcher;
                    break;
                }
                catch (Exception ex)
                {
                    Logger.Error($"Rv1126 device service start error: {ex}");
                    // deviceWatcher is still null if CreateWatcher itself threw, and then there is
                    // nothing to unhook.
                    if (deviceWatcher is not null)
                    {
                        // Cleanup has its own try/catch, so an error while stopping is logged and
                        // the loop still goes on to the next attempt.
                        try
                        {
                            deviceWatcher.Added -= Dt12Watcher_Added;
                            deviceWatcher.Updated -= Dt12Watcher_Updated;
                            deviceWatcher.Removed -= Dt12Watcher_Removed;
                            deviceWatcher.EnumerationCompleted -= Dt12Watcher_EnumerationCompleted;
                            deviceWatcher.Stop();
                            deviceWatcher = null;
                        }
                        catch (Exception e)
                        {
                            Logger.Error($"Error stopping device watcher: {e}");
                        }
                    }
                }

                await Task.Delay(2000);
            }
        }

        private void Dt12Watcher_Updated(DeviceWatcher sender, DeviceInformationUpdate args)
        {
            // Property changes are only logged and the stored record is not refreshed, so a device
            // keeps the data read at arrival.
            Logger.Info("Rv1126 updated: " + args.Id);
        }

        private void Dt12Watcher_EnumerationCompleted(DeviceWatcher sender, object args)
        {
            Logger.Info("Rv1126 enumeration completed");
        }

        private void Dt12Watcher_Removed(DeviceWatcher sender, DeviceInformationUpdate args)
        {
            Logger.Info("Rv1126 removed: " + args.Id);

            // Uses the same interface ID that CreateDt12Async stored under. A removal for an ID
            // that was never stored raises no event.
            if (m_devices.TryRemove(args.Id, out var consoleHidDevice))
            {
                OnDeviceChanged(consoleHidDevice.DeviceId, consoleHidDevice.DeviceModel, UcChangeType.Removal);
            }
        }

        private void Dt12Watcher_Added(DeviceWatcher sender, DeviceInformation args)
        {
            // The container GUID is formatted with braces ("B" format) and inserted as is into the
            // container queries. A missing property gives an empty string, and the later HID
            // lookups then run with an empty container ID.
            var containerId = (args.Properties[DeviceProperties.ContainerIdSystemPropertyName] as Guid?)?.ToString("B") ?? "";
            var instanceId = (args.Properties[DeviceProperties.InstanceIdSystemPropertyName] as string) ?? "";
            // VID and PID are taken from the instance-ID text and decide the name and model in
            // GetDeviceNameAndModel.
            var (vendorId, productId) = instanceId.ResolveVidAndPid();
            Logger.Info($"Rv1126 added: {args.Name}({args.Id}), vid: 0x{vendorId:X4}, pid: 0x{productId:X4}, container: {containerId}");
            // Not awaited: the HID reads and lookups run after the handler returns, so the device
            // appears in m_devices and the arrival event fires only once they finish.
            CreateDt12Async(args, instanceId, containerId, vendorId, productId).NoWarning();
        }

        private async Task CreateDt12Async(DeviceInformation device, string instanceId,
            string containerId, ushort vendorId, ushort productId)
        {
            (string deviceName, UcDeviceModel deviceModel, UcManufacturer manufacturer)
                = GetDeviceNameAndModel(vendorId, productId, device.Name);
            // Each read is awaited in turn, and every helper logs and returns an empty string on
            // failure, so one failed read never stops the arrival. The version and OTA key are
            // read through the watched interface itself (device.Id), not through the container
            // lookups below.
            string firmwareVersion = await GetFirmwareVersionAsync(device.Id);
            string otakey = await GetOtaKeyAsync(device.Id);
            string rv1126Path = await GetRv1126HidDevicePathByContainerIdAsync(containerId);
            string airplayPath = await GetAirplayHidDevicePathByContainerIdAsync(containerId);

            var consoleHidDevice = new ConsoleHidDevice()
            {
                DeviceId = FakeDeviceId(device.Id),
                InstanceId = instanceId,
                DeviceName = deviceName,
                ContainerId = containerId,
                Rv1126HidDevicePath = rv1126Path,
                AirplayHidDevicePath = airplayPath,
                DevicePath = device.Id,
                DeviceModel = deviceModel,
                FirmwareVersion = firmwareVersion,
                OtaKey = otakey,
                Manufacturer = manufacturer
            };

            // Indexer assignment, so a repeated Added for the same interface replaces the earlier
            // record instead of failing.
            m_devices[device.Id] = consoleHidDevice;

            // Raised only after the record is stored, so a handler that calls back into
            // GetDeviceInfos or another method finds the device.
            OnDeviceChanged(consoleHidDevice.DeviceId, deviceModel, UcChangeType.Arrival);
        }

        private static async Task<string> GetFirmwareVersionAsync(string hidPath)
        {
            // Returns an empty string instead of throwing; GetFirmwareInfosAsync treats empty as
            // not yet read and tries again.
            string firmwareVersion = string.Empty;
            try
            {
                firmwareVersion = await SytazoAudioHidUtility.GetVersionAsync(hidPath);
            }
            catch (Exception ex)
            {
                Logger.Error($"Rv1126(`{hidPath}`) get fm ver error: {ex}");
            }
            return firmwareVersion;
        }

        private static async Task<string> GetOtaKeyAsync(string hidPath)
        {
            // Same contract as GetFirmwareVersionAsync: empty on failure, and read again later by
            // GetFirmwareInfosAsync.
            string otaKey = string.Empty;
            try
            {
                otaKey = await SytazoAudioHidUtility.GetOtaKeyAsync(hidPath);
            }
            catch (Exception ex)
            {
                Logger.Error($"Rv1126(`{hidPath}`) get ota key error: {ex}");
            }
            return otaKey;
        }

        /// <summary>
        /// 根据容器 ID 获取 Rv1126 的 HID 设备路径
        /// </summary>
        private static async Task<string> GetRv1126HidDevicePathByContainerIdAsync(string containerId)
        {
            string hidPath = string.Empty;
            try
            {
                // Restricts the search to enabled HID interfaces in the same container, that is
                // the same physical device, whose usage page and usage ID are those of the control
                // collection. The numbers are written in decimal; for example, usage page 0xFF85
                // becomes 65413.
                string aqs = $"{DeviceProperties.EnabledSystemPropertyName}:=" +
                   $"{DeviceProperties.BooleanTrueString} AND " +
                    $"{DeviceProperties.InterfaceClassGuidSystemPropertyName}:=\"" +
                    $"{DeviceGuids.GUID_DEVINTERFACE_HID:B}\" AND " +
                    $"{DeviceProperties.HidUsagePageProperty}:=" +
                    $"{Rv1126UsagePage} AND " +
                    $"{DeviceProperties.HidUsageIdProperty}:=" +
                    $"{Rv1126UsageId} AND " +
                    $"{DeviceProperties.ContainerIdSystemPropertyName}:=\"{containerId}\"";
                Logger.Info("Rv1126 hid aqs: " + aqs);
                var hidDevices = await DeviceInformation.FindAllAsync(aqs, [
                        DeviceProperties.HidUsageIdProperty,
                        DeviceProperties.HidUsagePageProperty,
                    ], DeviceInformationKind.DeviceInterface);
                Logger.Info($"Rv1126 hid devices count: {hidDevices.Count}");
                // When several interfaces match, the first one returned is used. No match gives an
                // empty string, which the callers treat as not found.
                hidPath = hidDevices.FirstOrDefault()?.Id ?? "";
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the caller gets an empty result rather than
                // an exception.
                Logger.Error($"Rv1126(`{containerId}`) get hid error: {ex}");
            }

            return hidPath;
        }


        private static async Task<string> GetAirplayHidDevicePathByContainerIdAsync(string containerId)
        {
            string hidPath = string.Empty;
            try
            {
                // Same query as the control lookup except for usage page 0xFF7A (65402) and usage
                // ID 0xA5 (165).
                string aqs = $"{DeviceProperties.EnabledSystemPropertyName}:=" +
                    $"{DeviceProperties.BooleanTrueString} AND " +
                    $"{DeviceProperties.InterfaceClassGuidSystemPropertyName}:=\"" +
                    $"{DeviceGuids.GUID_DEVINTERFACE_HID:B}\" AND " +
                    $"{DeviceProperties.HidUsagePageProperty}:=" +
                    $"{AirplayUsagePage} AND " +
                    $"{DeviceProperties.HidUsageIdProperty}:=" +
                    $"{AirplayUsageId} AND " +
                    $"{DeviceProperties.ContainerIdSystemPropertyName}:=\"{containerId}\"";
                Logger.Info("Airplay hid aqs: " + aqs);
                var hidDevices = await DeviceInformation.FindAllAsync(aqs, [
                        DeviceProperties.HidUsageIdProperty,
                        DeviceProperties.HidUsagePageProperty,
                    ], DeviceInformationKind.DeviceInterface);
                Logger.Info($"Airplay hid devices count: {hidDevices.Count}");
                // Empty when nothing matches; GetSupportFunctionsAsync reports connection
                // verification only when this path is non-empty.
                hidPath = hidDevices.FirstOrDefault()?.Id ?? "";
            }
            catch (Exception ex)
            {
                Logger.Error($"Airplay(`{containerId}`) get hid error: {ex}");
            }

            return hidPath;
        }

        private static (string, UcDeviceModel, UcManufacturer) GetDeviceNameAndModel(ushort vendorId, ushort productId, string defaultName)
        {
            // Example: VID 0x1FF7 with PID 0x0F84 matches Dt12pd and gives ("TCP31T", DT12PD, its
            // manufacturer). An unknown pair keeps the name Windows reported, with Unknown model
            // and manufacturer, and then fails every DT12PA/DT12PD check below.
            var rv1126 = SupportedDevices.FirstOrDefault(
				a => a.VendorId == vendorId && a.ProductId == productId);
            if (rv1126 is not null)
            {
                return (rv1126.ProductName, rv1126.DeviceModel, rv1126.Manufacturer);
            }

            return (defaultName, UcDeviceModel.Unknown, UcManufacturer.Unknown);
        }

        public override IReadOnlyCollection<UcDeviceInfo> GetDeviceInfos()
        {
            // Enumerating the concurrent dictionary does not throw if devices arrive or leave
            // meanwhile, so such a device may or may not be in the list. Every entry is reported
            // as a console with log export.
            var devices = new List<UcDeviceInfo>();
            foreach (var item in m_devices)
            {
                var deviceInfo = new UcDeviceInfo()
                {
                    DeviceId = item.Value.DeviceId,
                    DeviceName = item.Value.DeviceName,
                    FirmwareVersion = item.Value.FirmwareVersion,
                    DeviceType = UcDeviceType.Console,
                    DeviceModel = item.Value.DeviceModel,
                    Manufacturer = item.Value.Manufacturer,
                    DeviceFeature = UcDeviceFeature.DeviceLog,
                    CanLog = true
                };
                devices.Add(deviceInfo);
            }
            return devices;
        }

        public override async Task ExportDeviceLogAsync(string deviceId, string logPath, IProgress<double> progress, CancellationToken token)
        {
            string hidPath = string.Empty;
            try
            {
                // A line such as "Progress=42.5%" is reported as 0.425 and "Export completed"
                // reports 1. A line containing "Export failed" is logged and thrown as an
                // IOException from inside the output callback. The completion and failure checks
                // ignore case.
                var progressRegex = new Regex(@"Progress=(\d+(?:\.\d+)?)%");
                var exportCompletedRegex = new Regex(@"Export completed", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                var exportFailedRegex = new Regex(@"Export failed", RegexOptions.IgnoreCase | RegexOptions.Compiled);

                // Resolved before the tool runs and kept in the outer variable so the cancel
                // handler can reuse it for the reset command. A KeyNotFoundException from
                // resolution propagates as is.
                hidPath = await GetRv1126HidDevicePathAsync(deviceId);
                var result = await ExeHelper.ExecuteWithOutputCallbackAsync(
                    "SYTAZO", "ConsoleDeviceExportLog.exe",
                    $"\"{hidPath}\" \"{logPath}\"",
                    output =>
                    {
                        var match = progressRegex.Match(output);
                        // The progress pattern is checked first, so a line holding both a
                        // percentage and a completion message reports the percentage.
                        if (match.Success && double.TryParse(match.Groups[1].Value, out var value))
                        {
                            progress.Report(value / 100.0);
                        }
                        else if (exportCompletedRegex.IsMatch(output))
                        {
                            progress.Report(1);
                        }
                        else if (exportFailedRegex.IsMatch(output))
                        {
                            Logger.Error("Export log failed: " + output);
                            throw new IOException("Export log failed: " + output);
                        }
                    }, token);
                // Reported whether or not the tool succeeded; a false result is turned into an
                // IOException right after.
                progress.Report(1);
                if (!result)
                {
                    throw new IOException($"Export log failed, hidPath: {hidPath}");
                }
            }
            catch (OperationCanceledException)
            {
                // On cancellation the tool runs again with -reset on the same HID path. It uses
                // CancellationToken.None so the reset is not cancelled too, and the caller then
                // sees a TimeoutException instead of the cancellation.
                Logger.Warn("Operation canceled, reset log");
                await ExeHelper.GetExecOutputAsync("SYTAZO", "ConsoleDeviceExportLog.exe", $"\"{hidPath}\" -reset", CancellationToken.None);
                throw new TimeoutException("Hid read timeout");
            }
        }

        public async Task ExportDeviceLogByProcessAsync(string deviceId, string logPath, CancellationToken token)
        {
            // Same tool without progress reporting: the whole output is collected, and the export
            // counts as successful only if the output contains "Export completed". That comparison
            // is case-sensitive, unlike the regex in ExportDeviceLogAsync.
            string hidPath = await GetRv1126HidDevicePathAsync(deviceId);
            var output = await ExeHelper.GetExecOutputAsync(
                "SYTAZO", "ConsoleDeviceExportLog.exe", $"\"{hidPath}\" \"{logPath}\"", token);

            if (string.IsNullOrWhiteSpace(output) || !output.Contains("Export completed"))
            {
                Logger.Error($"Export log failed, hidPath: {hidPath}, output: {output}");
                throw new IOException($"Export log failed, hidPath: {hidPath}, output: {output}");
            }
        }

        public async Task<string> GetPinCodeAsync(string deviceId)
        {
            var hidPath = await GetRv1126HidDevicePathAsync(deviceId);
            // The reply bytes are decoded as ASCII and NUL padding is trimmed from both ends; for
            // example, "1234\0\0" gives "1234".
            var data = await SytazoCameraHidUtility.HidControlRequestAsync( // 0x95 0x09 0x95 0x0A
                hidPath, 0x95, 0x09, 0x95, 0x0A,
                data => Encoding.ASCII.GetString(data.Span));
            return data.Trim('\0');
        }

        public async Task ResetLogAsync(string deviceId)
        {
            var hidPath = await GetRv1126HidDevicePathAsync(deviceId);
            // Sends the request pair without a payload, and any reply is ignored.
            await SytazoCameraHidUtility.HidControlRequestAsync(
                    hidPath, 0x95, 0x18, 0x95, 0x19);
        }

        public async Task SetMiracastHostNameAsync(string deviceId, string hostName)
        {
            // Encoding.ASCII replaces each non-ASCII character with '?', so a host name must be
            // ASCII to reach the device unchanged.
            var bytes = Encoding.ASCII.GetBytes(hostName);
            var hidPath = await GetRv1126HidDevicePathAsync(deviceId);
            await SytazoCameraHidUtility.HidControlRequestAsync(
                hidPath, 0x95, 0x0F, bytes, 0x95, 0x10);
        }

        public override async Task<IReadOnlyCollection<UcFirmwareInfo>> GetFirmwareInfosAsync(string deviceId)
        {
            var result = new List<UcFirmwareInfo>();
            // An unknown device yields an empty list instead of an exception.
            var realDeviceId = RealDeviceId(deviceId);
            if (m_devices.TryGetValue(realDeviceId, out var device) && device is not null)
            {
                // Repeats reads that came back empty at arrival and stores the result on the
                // shared record, so later calls skip the device round trip once a value is known.
                if (string.IsNullOrWhiteSpace(device.FirmwareVersion))
                {
                    device.FirmwareVersion = await GetFirmwareVersionAsync(device.DevicePath);
                }

                if (string.IsNullOrWhiteSpace(device.OtaKey))
                {
                    device.OtaKey = await GetOtaKeyAsync(device.DevicePath);
                }

                result.Add(new UcFirmwareInfo()
                {
                    FirmwareVersion = device.FirmwareVersion,
                    FirmwareType = UcFirmwareType.Rv1126,
                    OtaKey = device.OtaKey,
                    FirmwareName = device.DeviceModel.ToString(),
                    CanLocalUpgrade = true,
                    CanExportLog = true
                });
                
                // Only these two models report the extra HdmiIn entry.
                if (device.DeviceModel == UcDeviceModel.DT12PA || device.DeviceModel == UcDeviceModel.DT12PD)
                {
                    result.Add(GetHdmiInFirmwareInfo());
                }
            }

            return result;
        }

        /// <summary>
        /// The HDMI-in chip of the console. Its version is not read here: the code names no HID
        /// path for it, and it is not upgraded through this service.
        /// </summary>
        private static UcFirmwareInfo GetHdmiInFirmwareInfo()
        {
            return new UcFirmwareInfo
            {
                FirmwareType = UcFirmwareType.HdmiIn,
                FirmwareName = nameof(UcFirmwareType.HdmiIn),
                CanLocalUpgrade = false,
                CanExportLog = false
            };
        }

        public override async Task UpgradeFirmwareAsync(string deviceId, UcFirmwareType firmwareType,
            string firmwareFilePath, IProgress<double> progress, CancellationToken token)
        {
            // Only the Rv1126 entry can be upgraded. Requesting HdmiIn, which
            // GetFirmwareInfosAsync marks with CanLocalUpgrade false, throws
            // NotSupportedException.
            if (firmwareType != UcFirmwareType.Rv1126)
            {
                throw new NotSupportedException($"The firmware type `{firmwareType}` is not supported");
            }

            if (!File.Exists(firmwareFilePath))
            {
                throw new FileNotFoundException($"The firmware file `{firmwareFilePath}` does not exist");
            }

            // Upgrades through the watched interface path from GetHidDevicePath, not through the
            // control collection used by the HID control requests.
            await SytazoAudioHidUtility.UpgradeFirmwareAsync(GetHidDevicePath(deviceId), firmwareFilePath, progress);
        }

        private string GetHidDevicePath(string deviceId)
        {
            // Throws KeyNotFoundException for an unknown device or an empty DevicePath; it does no
            // lookup of its own.
            var realDeviceId = RealDeviceId(deviceId);
            if (!m_devices.TryGetValue(realDeviceId, out var device))
            {
                throw new KeyNotFoundException($"The device associated with `{deviceId}` does not exist");
            }

            var hidDevicePath = device.DevicePath;
            if (string.IsNullOrWhiteSpace(hidDevicePath))
            {
                throw new KeyNotFoundException($"The hid device associated with `{deviceId}` does not exist");
            }

            return hidDevicePath;
        }

        private async Task<string> GetRv1126HidDevicePathAsync(string deviceId)
        {
            var realDeviceId = RealDeviceId(deviceId);
            if (!m_devices.TryGetValue(realDeviceId, out var device))
            {
                throw new KeyNotFoundException($"The device associated with `{deviceId}` does not exist");
            }

            // Lazy resolution: if the path was empty at arrival, it is queried again by container
            // ID and cached on the record. A result that is still empty throws
            // KeyNotFoundException, so callers get either a non-empty path or an exception.
            if (string.IsNullOrWhiteSpace(device.Rv1126HidDevicePath))
            {
                device.Rv1126HidDevicePath = await GetRv1126HidDevicePathByContainerIdAsync(device.ContainerId);
            }

            var rv1126HidDevicePath = device.Rv1126HidDevicePath;
            if (string.IsNullOrWhiteSpace(rv1126HidDevicePath))
            {
                throw new KeyNotFoundException($"The rv1126 hid device associated with `{deviceId}` does not exist");
            }

            return rv1126HidDevicePath;
        }

        private async Task<string> GetAirplayHidDevicePathAsync(string deviceId)
        {
            var realDeviceId = RealDeviceId(deviceId);
            if (!m_devices.TryGetValue(realDeviceId, out var device))
            {
                throw new KeyNotFoundException($"The device associated with `{deviceId}` does not exist");
            }

            // Same caching rule as GetRv1126HidDevicePathAsync, applied to the Airplay collection.
            if (string.IsNullOrWhiteSpace(device.AirplayHidDevicePath))
            {
                device.AirplayHidDevicePath = await GetAirplayHidDevicePathByContainerIdAsync(device.ContainerId);
            }

            var airplayHidDevicePath = device.AirplayHidDevicePath;
            if (string.IsNullOrWhiteSpace(airplayHidDevicePath))
            {
                throw new KeyNotFoundException($"The airplay hid device associated with `{deviceId}` does not exist");
            }

            return airplayHidDevicePath;
        }

        #region IIngestSettings

        // hidverify以下两款机器支持驱动验证功能，需要切换输入
        // mtrbox5（tcp30t/tcp31t/tcp33t），mtrbar75（mrc111t）
        async Task<IngestStatus> IIngestSettings.GetIngestStatusAsync(string deviceId)
        {
            var realDeviceId = RealDeviceId(deviceId);
            if (!m_devices.TryGetValue(realDeviceId, out var device))
            {
                throw new KeyNotFoundException($"The device associated with `{deviceId}` does not exist");
            }

            // Supported only when the device is a DT12PA or DT12PD and one of the two SKU flags
            // checked is set. Every other combination, including unknown models, throws
            // NotSupportedException with the model and SKU in the message.
            var sysInfo = SystemInformation.Current;
            if (device.DeviceModel == UcDeviceModel.DT12PA || device.DeviceModel == UcDeviceModel.DT12PD)
            {
                if (sysInfo.IsElnebexBox5 || sysInfo.IsElnebexBar75)
                {
                    // The status comes from IngestHelper for the host, not from a HID request to
                    // the console; deviceId only gates the call.
                    return await IngestHelper.GetIngestStatusAsync();
                }
            }

            throw new NotSupportedException($"The device `{deviceId}` does not support ingest settings, model: {device.DeviceModel}, sku: {sysInfo.SystemSKU}");
        }

        async Task<bool> IIngestSettings.SwitchIngestAsync(string deviceId, IngestType type)
        {
            var realDeviceId = RealDeviceId(deviceId);
            if (!m_devices.TryGetValue(realDeviceId, out var device))
            {
                throw new KeyNotFoundException($"The device associated with `{deviceId}` does not exist");
            }

            // Same gate as GetIngestStatusAsync. The switch itself is done by IngestHelper without
            // using the device's HID paths.
            var sysInfo = SystemInformation.Current;
            if (device.DeviceModel == UcDeviceModel.DT12PA || device.DeviceModel == UcDeviceModel.DT12PD)
            {
                if (sysInfo.IsElnebexBox5 || sysInfo.IsElnebexBar75)
                {
                    return await IngestHelper.SwitchIngestAsync(type);
                }
            }

            throw new NotSupportedException($"The device `{deviceId}` does not support ingest settings, model: {device.DeviceModel}, sku: {sysInfo.SystemSKU}");
        }

        #endregion IIngestSettings

        #region INetworkSettings

        /// <summary>
        /// cv-txr 不能操作hotspot
        /// </summary>
        async Task<bool> INetworkSettings.IsHotspotAvailableAsync(string deviceId)
        {
            var realDeviceId = RealDeviceId(deviceId);
            if (!m_devices.TryGetValue(realDeviceId, out var device))
            {
                throw new KeyNotFoundException($"The device associated with `{deviceId}` does not exist");
            }

            // Decided by model alone with no HID request sent. An unknown device ID throws rather
            // than returning false.
            if (device.DeviceModel == UcDeviceModel.DT12PA || device.DeviceModel == UcDeviceModel.DT12PD)
            {
                return await Task.FromResult(true);
            }
            return await Task.FromResult(false);
        }

        async Task INetworkSettings.EnableHotspotAsync(string deviceId, bool enable)
        {
            var hidPath = await GetRv1126HidDevicePathAsync(deviceId);
            // Enable and disable use different request pairs, and neither sends a payload.
            if (enable)
            {
                await SytazoCameraHidUtility.HidControlRequestAsync(
                    hidPath, 0x95, 0x0D, 0x95, 0x0E);
            }
            else
            {
                await SytazoCameraHidUtility.HidControlRequestAsync(
                    hidPath, 0x95, 0x0B, 0x95, 0x0C);
            }
        }

        async Task INetworkSettings.SetHotspotConfigAsync(string deviceId, string ssid, string password)
        {
            var hidPath = await GetRv1126HidDevicePathAsync(deviceId);
            // A null SSID or password leaves that setting untouched, while an empty string is sent
            // as a zero-length payload. Both values are ASCII-encoded, so non-ASCII characters
            // arrive as '?'.
            if (ssid is not null)
            {
                var ssidBytes = Encoding.ASCII.GetBytes(ssid);
                await SytazoCameraHidUtility.HidControlRequestAsync(
                    hidPath, 0x95, 0x05, ssidBytes, 0x95, 0x06);
            }

            if (password is not null)
            {
                var passwordBytes = Encoding.ASCII.GetBytes(password);
                await SytazoCameraHidUtility.HidControlRequestAsync(
                    hidPath, 0x95, 0x07, passwordBytes, 0x95, 0x08);
            }
        }

        async Task<HotspotInfo?> INetworkSettings.GetHotspotConfigAsync(string deviceId)
        {
            var hidPath = await GetRv1126HidDevicePathAsync(deviceId);
            // Three requests are sent one after another on the same path. Enabled is true only for
            // a non-empty reply whose first byte is 1.
            var enabled = await SytazoCameraHidUtility.HidControlRequestAsync( // 0x95 0x11 0x95 0x12
                hidPath, 0x95, 0x11, 0x95, 0x12,
                data => data.Length > 0 && data.Span[0] == 1);

            var ssidData = await SytazoCameraHidUtility.HidControlRequestAsync( // 0x95 0x01 0x95 0x02
                    hidPath, 0x95, 0x01, 0x95, 0x02,
                    data => Encoding.ASCII.GetString(data.Span));
            // Replies are NUL-padded ASCII, and trimming leaves only the text.
            var ssid = ssidData.Trim('\0');

            var passwordData = await SytazoCameraHidUtility.HidControlRequestAsync( // 0x95 0x03 0x95 0x04
                hidPath, 0x95, 0x03, 0x95, 0x04,
                data => Encoding.ASCII.GetString(data.Span));
            var password = passwordData.Trim('\0');

            // IsAvailable is set to true here without the model check that IsHotspotAvailableAsync
            // applies.
            return new HotspotInfo
            {
                IsAvailable = true,
                IsEnabled = enabled,
                Ssid = ssid,
                Password = password
            };
        }

        #endregion INetworkSettings

        #region IScreenShareSettings

        async Task<ScreenShareFunctions> IScreenShareSettings.GetSupportFunctionsAsync(string deviceId)
        {
            string? airplayPath = null;
            try
            {
                // Any failure to find the Airplay collection, including an unknown device, is
                // swallowed and leaves airplayPath null. That turns ConnectionVerification off
                // instead of failing the call.
                airplayPath = await GetAirplayHidDevicePathAsync(deviceId);
            }
            catch
            {
                // ignore
            }

            // Airplay is always reported as supported, while Miracast, RemoteInput and HideUdisk
            // never are; only dongle acceleration and connection verification depend on the
            // device.
            return new ScreenShareFunctions
            {
                Airplay = true,
                Miracast = false,
                DongleAccelerate = await IsSupportDongleAccelerateAsync(deviceId),
                ConnectionVerification = !string.IsNullOrWhiteSpace(airplayPath),
                RemoteInput = false,
                HideUdisk = false
            };
        }

        async Task<ScreenShareStates> IScreenShareSettings.GetFunctionStatesAsync(string deviceId)
        {
            var hidPath = await GetRv1126HidDevicePathAsync(deviceId);
            // Verification counts as on when the first reply byte is 0, with true passed as the
            // default value to the console HID utility. The bool is mapped to 1 or 0 for the
            // states object. Writes for this setting go through the camera HID utility instead.
            var connectVerify = await SytazoConsoleHidUtility.HidControlRequestAsync(
                hidPath, 0x95, 0x22, 0x95, 0x23,
                data => data.Span[0] == 0, defaultValue: true);

            return new ScreenShareStates
            {
                Airplay = true,
                Miracast = false,
                DongleAccelerate = await GetDongleAccelerateStatusAsync(deviceId),
                ConnectionVerification = connectVerify ? 1 : 0
            };
        }

        async Task IScreenShareSettings.EnableConnectionVerificationAsync(string deviceId, int connectverify)
        {
            // Values 0, 1 and 2 pass the range check; 1 and 0 send their request pairs, and 2
            // sends nothing.
            if (connectverify < 0 || connectverify > 2)
            {
                throw new ArgumentOutOfRangeException(nameof(connectverify), "ConnectVerify must be between 0 and 2");
            }

            // Verification commands go to the control interface.
            var hidPath = await GetRv1126HidDevicePathAsync(deviceId);

            if (string.IsNullOrWhiteSpace(hidPath))
            {
                throw new KeyNotFoundException($"The rv1126 hid device associated with `{deviceId}` does not exist");
            }

            // The same trace token tags the start and error log lines so the two can be matched;
            // errors are rethrown unchanged after logging.
            var trace = TraceToken.Newest;
            Logger.Info($"[{trace}]EnableConnectionVerificationAsync, device: {deviceId}, connectverify: {connectverify}");
            try
            {
                if (connectverify == 1)
                {
                    await SytazoCameraHidUtility.HidControlRequestAsync(
                        hidPath, 0x95, 0x1E, 0x95, 0x26);
                }
                else if (connectverify == 0)
                {
                    await SytazoCameraHidUtility.HidControlRequestAsync(
                        hidPath, 0x95, 0x1F, 0x95, 0x27);
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]EnableConnectionVerificationAsync error, ex: {ex}");
                throw;
            }
        }

        async Task IScreenShareSettings.EnableDongleAccelerateAsync(string deviceId, bool enable)
        {
            var hidPath = await GetRv1126HidDevicePathAsync(deviceId);

            if (string.IsNullOrWhiteSpace(hidPath))
            {
                throw new KeyNotFoundException($"The rv1126 hid device associated with `{deviceId}` does not exist");
            }

            // Enable writes 0 and disable writes 1, matching the Enabled and Disabled values of
            // DongleAccelerateStatus.
            var data = new byte[] { (byte)(enable ? 0x00 : 0x01) };
            await SytazoCameraHidUtility.HidControlRequestAsync(
                hidPath, 0x95, 0x1A, data, 0x95, 0x1B);
        }

        /// <summary>
        /// 检查是否支持快速连接功能
        /// </summary>
        private async Task<bool> IsSupportDongleAccelerateAsync(string deviceId)
        {
            // Any error, including an unknown device or a missing control path, is logged and
            // reported as unsupported. This reads the same request pair as
            // GetDongleAccelerateStatusAsync, and only a first byte of 99 means not supported;
            // false is the default passed to the utility.
            try
            {
                var hidPath = await GetRv1126HidDevicePathAsync(deviceId);
                if (string.IsNullOrWhiteSpace(hidPath))
                {
                    return false;
                }

                // 不支持则返回99
                return await SytazoConsoleHidUtility.HidControlRequestAsync(
                    hidPath, 0x95, 0x1c, 0x95, 0x1d,
                    data => data.Span[0] is not 99, defaultValue: false);
            }
            catch (Exception ex)
            {
                Logger.Error($"IsSupportDongleAccelerateAsync error, ex: {ex}");
                return false;
            }
        }

        /// <summary>
        /// 获取快速连接状态
        /// </summary>
        private async Task<bool> GetDongleAccelerateStatusAsync(string deviceId)
        {
            // Reads the same status byte and returns true only when it is 0. A device that answers
            // 99 (not supported) or 1 reads as disabled, and errors also give false.
            try
            {
                var hidPath = await GetRv1126HidDevicePathAsync(deviceId);
                if (string.IsNullOrWhiteSpace(hidPath))
                {
                    return false;
                }
                return await SytazoConsoleHidUtility.HidControlRequestAsync(
                    hidPath, 0x95, 0x1c, 0x95, 0x1d,
                    data => data.Span[0] is 0, defaultValue: false);
            }
            catch (Exception ex)
            {
                Logger.Error($"GetDongleAccelerateStatusAsync error, ex: {ex}");
                return false;
            }
        }
        
        #endregion
    }
}
