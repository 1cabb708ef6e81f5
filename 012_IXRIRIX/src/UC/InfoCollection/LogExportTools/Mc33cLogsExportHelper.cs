/*
 * Finds MC33C audio devices reachable through two routes, a Taurus client and BarHost HID
 * interfaces, and exports their logs as .tar files into the zip under DM30_Log.
 * GetMc33cDeviceInfos merges both routes into LogDeviceInfo entries. Each entry's path string
 * records the route: "taurus-" plus the device address, or "barhost-::<HID path>::<companion MI_01
 * path>". ExportMc33cLogsAsync receives one of these strings, chooses the route by its prefix,
 * writes the log to a temp .tar and adds that file to the zip. The listing and export code must
 * therefore keep this path format in step.
 */
using System.Text.RegularExpressions;
using UC.Common;
using UC.Common.Sytazo;
using UC.Common.Logging;
using UC.Common.Taurus;
using UC.InfoCollection.Models;
using Windows.Devices.Enumeration;

namespace UC.InfoCollection.LogExportTools;

internal static partial class Mc33cLogsExportHelper
{
    /// <summary>
    /// MC33C 设备名称
    /// </summary>
    static readonly string Mc33cDeviceName = "MC33C";

    /// <summary>
    /// BarHost 设备 HID 路径前缀
    /// </summary>
    static readonly string BarHostDevicePrefix = "barhost-"; // DO NOT CHANGE, BarHost 设备 hid path 的前缀决定了前端对其的处理

    /// <summary>
    /// Taurus 设备 HID 路径前缀
    /// </summary>
    static readonly string TaurusDevicePrefix = "taurus-"; // DO NOT CHANGE, Taurus 设备 hid path 的前缀决定了前端对其的处理

    /// <summary>
    /// 设备 HID 路径分隔符
    /// </summary>
    static readonly string BarHostDevicePathSeparator = "::"; // DO NOT CHANGE, BarHost 设备的分隔符决定了前端对其的处理

    /// <summary>
    /// MC33C 设备日志存放路径, 在 zip 中存放
    /// </summary>
    static readonly string Mc33cLogsEntryPath = "DM30_Log"; // DO NOT CHANGE, 前端的处理决定了无法修改到其他路径

    /// <summary>
    /// Captures the text inside each pair of braces; every capture is one comma-separated
    /// extension-device record that GetMC33CBarHostDeviceSizeAsync parses.
    /// </summary>
    [GeneratedRegex(@"\{([^}]+)\}", RegexOptions.Compiled)]
    private static partial Regex MC33CExtendDeviceRegex();

    public static async Task<IReadOnlyList<LogDeviceInfo>> GetMc33cDeviceInfos()
    {
        // Yielding makes the caller get a pending task before the synchronous listing work below
        // begins.
        await Task.Yield();

        List<LogDeviceInfo> result = [];
        // Taurus entries come first; each helper catches its own errors, so a failing route still
        // leaves the other route's entries.
        result.AddRange(await GetMc33cTaurusDeviceInfos());
        result.AddRange(await GetMc33cBarHostDeviceList());
        return result;
    }

    public static async Task ExportMc33cLogsAsync(
        IAsyncZipWriter zipWriter, string name, string hidPath, IProgress<double> progress, CancellationToken token)
    {
        // The GUID in "N" format (32 hex digits, no hyphens) keeps names unique per export; the
        // same file name is reused as the zip entry name.
        var logFileName = $"{name}-{Guid.NewGuid():N}.tar";
        var logPath = Path.Combine(Path.GetTempPath(), logFileName);

        switch (hidPath)
        {
            case var _ when hidPath.StartsWith(BarHostDevicePrefix):
                {
                    // "barhost-::A::B" splits into ["barhost-", "A", "B"], so exactly three parts
                    // are required; a HID path that itself contains "::" yields more parts and is
                    // rejected.
                    string[] hidPathParts = hidPath.Split(BarHostDevicePathSeparator); // format: barhost-::HID\\VID_1FF7&PID_0479&MI_00\\7&2d2ea4d2&0&0000::\\\\?\\hid#vid....
                    if (hidPathParts.Length != 3)
                    {
                        throw new ArgumentException("Invalid device hid path: " + hidPath);
                    }

                    string mc33cHidPath = hidPathParts[1];
                    string uacToolHidDevicePath = hidPathParts[2];
                    // The dump is requested on the MC33C interface, and the log is then read
                    // through the companion interface after a cancellable 10-second wait.
                    await SytazoAudioHidUtility.DumpExtensionLogsAsync(mc33cHidPath);
                    await Task.Delay(10000, token);
                    await SytazoAudioHidUtility.ExportExtensionLogAsync(uacToolHidDevicePath, logPath, progress, 1);
                }
                break;
            case var _ when hidPath.StartsWith(TaurusDevicePrefix):
                {
                    // Strips the prefix, so "taurus-ABC" passes the address "ABC".
                    await TaurusClient.Instance.ExportDeviceLogAsync(hidPath[TaurusDevicePrefix.Length..], logPath, progress, token);
                }
                break;
            default:
                throw new ArgumentException("Invalid device hid path: " + hidPath);
        }

        Logger.Info("Export MC33C logs to: " + logPath);
        // The entry path becomes "DM30_Log/<name>-<guid>.tar".
        await zipWriter.AddFileAsync(new FileInfo(logPath), Mc33cLogsEntryPath + "/" + logFileName, token);
        File.Delete(logPath);
    }

    private static async Task<IReadOnlyList<LogDeviceInfo>> GetMc33cTaurusDeviceInfos()
    {
        await Task.Yield();

        List<LogDeviceInfo> result = [];
        var deviceList = TaurusClient.Instance.GetDeviceList();
        foreach (var device in deviceList)
        {
            try
            {
                if (device.Name != Mc33cDeviceName)
                {
                    continue;
                }

                // Only devices named exactly "MC33C" get here; a device is listed only if this
                // call completes, and a throw is logged and skips just that device.
                await TaurusClient.Instance.GetDeviceExtensionInfoAsync(device.Address);
                result.Add(new LogDeviceInfo(Constant.Mc33cProductName, TaurusDevicePrefix + device.Address, Constant.AudioDeviceType));
            }
            catch (Exception e)
            {
                Logger.Error($"Get MC33C taurus device {device} info failed, ex: {e}");
            }
        }
        return result;
    }

    private static async Task<IReadOnlyList<LogDeviceInfo>> GetMc33cBarHostDeviceList()
    {
        var result = new List<LogDeviceInfo>();
        try
        {
            // The AQS query matches enabled HID interfaces whose instance id begins with the
            // VID/PID/MI_00/COL01 prefix (`~<` is the starts-with operator).
            var deviceInfos = await DeviceInformation.FindAllAsync(
                $"System.Devices.InterfaceEnabled:=System.StructuredQueryType.Boolean#True AND " +
                $"System.Devices.InterfaceClassGuid:=\"{DeviceGuids.GUID_DEVINTERFACE_HID:B}\" AND " +
                $"System.Devices.DeviceInstanceId:~<\"HID\\VID_1FF7&PID_0479&MI_00&COL01\"");
            foreach (var device in deviceInfos)
            {
                // The container id is formatted with braces ("B") or left empty; it is used to
                // find the sibling MI_01 interface in the same physical device.
                var containerId = (device.Properties["System.Devices.ContainerId"] as Guid?)?.ToString("B") ?? "";
                var (vendorId, productId) = DevUtility.ResolveVidAndPid(device.Properties["System.Devices.DeviceInstanceId"] as string ?? "");
                string hidPath = device.Id;
                if (string.IsNullOrWhiteSpace(hidPath))
                {
                    continue;
                }

                // A count of 0 or less drops the interface; a count of 2 gives the name
                // Mc33cProductName + "(2 Devices)".
                int size = await GetMC33CBarHostDeviceSizeAsync(hidPath);
                string name = Constant.Mc33cProductName;
                if (size <= 0)
                {
                    continue;
                }
                else if (size > 1)
                {
                    name += $"({size} Devices)";
                }

                // After failed retries this can be empty, and the entry is still added with an
                // empty last segment.
                var devicePath = await GetUacToolHidDevicePathInternalAsync(containerId, vendorId, productId);
                var transferDeviceHidPath = $"{BarHostDevicePrefix}{BarHostDevicePathSeparator}{hidPath}{BarHostDevicePathSeparator}{devicePath}";
                result.Add(new LogDeviceInfo(name, transferDeviceHidPath, Constant.AudioDeviceType));
            }
        }
        catch (Exception e)
        {
            Logger.Error($"Get MC33C bar host device list failed, ex: {e}");
        }
        return result;
    }

    /// <summary>
    /// Looks up the MI_01 HID interface with the same VID/PID in the given container, with the IDs
    /// as four uppercase hex digits (0x1FF7 → "1FF7"). It makes up to 3 attempts, waits 1 second
    /// only between attempts, and returns an empty string if none is found.
    /// </summary>
    static async Task<string> GetUacToolHidDevicePathInternalAsync(string containerId, ushort vendorId, ushort productId)
    {
        string ret = string.Empty;
        string aqs = $"" +
            $"System.Devices.ContainerId:=\"{containerId}\" AND " +
            $"System.Devices.InterfaceEnabled:=System.StructuredQueryType.Boolean#True AND " +
            $"System.Devices.InterfaceClassGuid:=\"{DeviceGuids.GUID_DEVINTERFACE_HID:B}\" AND " +
            $"System.Devices.DeviceInstanceId:~<\"HID\\VID_{vendorId:X4}&PID_{productId:X4}&MI_01\"";
        int attempts = 3;
        for (int i = 0; i < attempts; i++)
        {
            try
            {
                var array = await DeviceInformation.FindAllAsync(aqs, null, DeviceInformationKind.DeviceInterface);
                ret = array.FirstOrDefault()?.Id ?? string.Empty;
                if (!string.IsNullOrWhiteSpace(ret))
                {
                    break;
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Get hid device path failed, aqs: {aqs}, ex: {ex}");
            }

            if (i < attempts - 1)
            {
                await Task.Delay(1000);
            }
        }

        return ret;
    }

    /// <summary>
    /// Counts the valid MC33C records in the extension-device reply. A record such as
    /// "{1,MC33C,x,SN1}" counts once: it needs at least four fields, an integer index, the name
    /// "MC33C" and a non-blank serial in the fourth field. An exception returns the count reached
    /// so far.
    /// </summary>
    private static async Task<int> GetMC33CBarHostDeviceSizeAsync(string hidPath)
    {
        int count = 0;
        if (string.IsNullOrWhiteSpace(hidPath))
        {
            return count;
        }
        try
        {
            var result = await SytazoAudioHidUtility.GetExtensionDeviceAsync(hidPath);
            foreach (Match m in MC33CExtendDeviceRegex().Matches(result))
            {
                if (m.Success && m.Groups.Count > 1)
                {
                    string value = m.Groups[1].Value;
                    var fields = value.Split(',');
                    if (fields.Length < 4)
                    {
                        Logger.Error("Invalid extend device format: " + value);
                        continue;
                    }

                    if (!int.TryParse(fields.ElementAtOrDefault(0), out _))
                    {
                        Logger.Error("Invalid extend device index: " + fields.ElementAtOrDefault(0));
                        continue;
                    }

                    string deviceName = fields.ElementAtOrDefault(1) ?? string.Empty;
                    string sn = fields.ElementAtOrDefault(3) ?? string.Empty;
                    if (string.IsNullOrWhiteSpace(sn) || deviceName != Mc33cDeviceName)
                    {
                        Logger.Error("Unsupported MC33C extend device: " + deviceName + ", sn: " + sn);
                        continue;
                    }

                    count++;
                }
            }
        }
        catch (Exception e)
        {
            Logger.Error($"Get extension device failed, hidPath: {hidPath}, ex: {e}");
        }
        return count;
    }
}
