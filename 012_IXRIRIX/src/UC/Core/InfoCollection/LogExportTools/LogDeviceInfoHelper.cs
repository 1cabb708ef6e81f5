/*
 * Collects descriptions of attached audio DSP, camera ISP and other devices for log export, plus a
 * summary of the host system and whether a console model is attached. GetDeviceInfos awaits the
 * three sources one after another and concatenates their lists in DSP, ISP, Mc33c order. DSP
 * entries come from HID paths; ISP entries come from an external console tool's HID and UVC
 * listings. Both read the vendor and product IDs with the same regex and look them up in a fixed
 * table, falling back to the Windows device name. Cameras are kept only if a version can be read
 * through their HID path.
 */
using System.Collections.Immutable;
using System.Text.RegularExpressions;
using UC.Common;
using UC.Common.Sytazo;
using UC.Common.Logging;
using UC.InfoCollection;
using UC.InfoCollection.LogExportTools;
using UC.InfoCollection.Models;
using UC.Model;
using Windows.Devices.Enumeration;

namespace UC.Core.InfoCollection.LogExportTools;

internal static partial class LogDeviceInfoHelper
{
    const string Dt12PaVidPid = "vid_1ff7&pid_0F75";

    /// <summary>
    /// Each tuple is (VID, PID, display name). IDs are compared case-insensitively, so mixed-case
    /// table entries still match the regex groups, and the first matching entry supplies the name.
    /// </summary>
    private static ImmutableArray<(string, string, string)> SupportedDspVidPids { get; } =
    [
        ("595A", "0750", "75_AP DSP"),
        ("595A", "0755", "75_AP DSP"),
        ("8C45", "8008", "AP DSP"),
        ("8C45", "8010", "AP DSP"),
        ("8C45", "8009", "AP DSP"),
        ("8C45", "8011", "AP DSP"),
        ("20D1", "9015", "AP DSP"),
    ];

    private static ImmutableArray<(string, string, string)> SupportedIspVidPids { get; } = [
        ("8C45", "8F07", "DT1.0"),
        ("8C45", "8301", "DT1.0_SPE"),
        ("8C45", "8601", "DT1.0(DT85)"),
        ("8C45", "602f", "DT1.2 ISP"),
        ("1ff7", "0F72", "DT1.2 ISP"),// The collaboration camera has the same VID/PID as the DT1.2 ISP and is listed under this name too.
        ("06a2", "7984", "ELNEBEX_Webcam"),
        ("f622", "0905", "ELNEBEX_Webcam"),
        ("f622", "0900", "ELNEBEX_Webcam"),
        ("f622", "9213", "ELNEBEX Webcam"),
        ("f622", "9211", "ELNEBEX Webcam"),
        ("20d1", "0402", "ELNEBEX Webcam W800"),
    ];

    /// <summary>
    /// Matched as case-insensitive substrings of the resolved name, so the second entry also covers
    /// the two table names that extend it.
    /// </summary>
    private static ImmutableArray<string> SpecialDeviceNames { get; } = [
    "DT1.2 manual",
    "DT1.0",
    ];

    public static readonly UcDeviceModel[] Dt10ConsoleModels =
    {
        UcDeviceModel.DT10PB,
        UcDeviceModel.DT10PC
    };

    public static readonly UcDeviceModel[] Dt12ConsoleModels =
    {
        UcDeviceModel.DT12PA,
        UcDeviceModel.DT12PB,
        UcDeviceModel.DT12PC,
        UcDeviceModel.DT12PD,
        UcDeviceModel.DT12PE
    };

    /// <summary>
    /// Each source is awaited in turn, not in parallel, so the total time is the sum of the three
    /// lookups.
    /// </summary>
    public static async Task<IReadOnlyList<LogDeviceInfo>> GetDeviceInfos() => [
        .. await GetDspDeviceInfos(),
        .. await GetIspDeviceInfos(),
        .. await GetMc33cDeviceInfos(),
    ];

    public static async Task<LogMainDeviceInfo> GetMainDeviceLogItems()
    {
        var info = SystemInformation.Current;
        var devices = DeviceManager.GetDeviceList();
        // The system checks run in this order and the first true flag decides the result. Each
        // matching branch reports whether any listed device has a model in the relevant console
        // array.
        if (info.IsElnebexBox3)
        {
            // The ElnebexBox3 system looks for DT1.0 console models, while the other system types look
            // for DT1.2 console models.
            return new LogMainDeviceInfo(info.SystemModel, true, false, devices.Any(a => Dt10ConsoleModels.Contains(a.DeviceModel)));
        }
        if (info.IsElnebexBox5)
        {
            return new LogMainDeviceInfo(info.SystemModel, true, false, devices.Any(a => Dt12ConsoleModels.Contains(a.DeviceModel)));
        }
        if (info.IsElnebexIfp7)
        {
            return new LogMainDeviceInfo(info.SystemModel, true, true, devices.Any(a => Dt12ConsoleModels.Contains(a.DeviceModel)));
        }
        if (info.IsElnebexBar75)
        {
            return new LogMainDeviceInfo(info.SystemModel, true, false, devices.Any(a => Dt12ConsoleModels.Contains(a.DeviceModel)));
        }
        // For any other system type, all three flags are false and the device list is not
        // consulted.
        return new LogMainDeviceInfo(info.SystemModel, false, false, false);
    }

    private static async Task<IReadOnlyList<LogDeviceInfo>> GetDspDeviceInfos()
    {
        // A path is kept only if it contains lowercase "vid_xxxx&pid_xxxx" text. Other paths are
        // skipped without a log entry, because the generated regex is case-sensitive.
        IEnumerable<string> dspHidPaths = await SytazoAudioHidUtility.GetHidDevicePathsAsync();
        var list = new List<LogDeviceInfo>();
        foreach (string item in dspHidPaths)
        {
            var m = GetVidPidRegex().Match(item);
            if (!m.Success) continue;
            var vid = m.Groups["vid"].Value;
            var pid = m.Groups["pid"].Value;
            string? name;
            if (SupportedDspVidPids.Any(x => x.Item1.Equals(vid, StringComparison.OrdinalIgnoreCase) && x.Item2.Equals(pid, StringComparison.OrdinalIgnoreCase)))
            {
                name = SupportedDspVidPids.First(x => x.Item1.Equals(vid, StringComparison.OrdinalIgnoreCase) && x.Item2.Equals(pid, StringComparison.OrdinalIgnoreCase)).Item3;
            }
            else
            {
                // For IDs not in the table, the Windows device name is checked. Only the one exact
                // name tested here is accepted and shortened; any other device is logged as
                // unsupported and skipped.
                var device = await DeviceInformation.CreateFromIdAsync(item);
                if (device.Name == "SOLLEVO XBoard V7")
                {
                    name = "XBoard V7";
                }
                else
                {
                    device = await DeviceInformation.CreateFromIdAsync(item);
                    Logger.Warn($"Unsupported DSP device: {device.Name} {m.Value}");
                    continue;
                }
            }
            if (string.IsNullOrEmpty(name))
            {
                var device = await DeviceInformation.CreateFromIdAsync(item);
                name = device.Name;
            }
            // The full HID path is stored as the device identifier.
            list.Add(new LogDeviceInfo(name, item, UC.InfoCollection.Constant.AudioDeviceType));
        }
        return list;
    }

    private static async Task<IReadOnlyList<LogDeviceInfo>> GetIspDeviceInfos()
    {
        string rawData = await ExeHelper.GetExecOutputAsync("USBCameraConsoleTool", "UsbCameraConsoleTool.exe", "list_hid");
        // A null tool output is treated as empty, so no lines are processed and the method returns
        // an empty list.
        rawData ??= "";
        string uvc = await ExeHelper.GetExecOutputAsync("USBCameraConsoleTool", "UsbCameraConsoleTool.exe", "list_uvc");
        uvc ??= "";
        var ispHidPaths = new List<LogDeviceInfo>();
        // Splitting on both CR and LF with RemoveEmptyEntries lets CRLF output yield one entry per
        // line.
        string[] lines = rawData.Split(['\r', '\n'], StringSplitOptions.RemoveEmptyEntries);
        foreach (string line in lines)
        {
            string vid;
            string pid;
            string? name;
            Match m = GetIspHidPathRegex().Match(line);
            if (!m.Success) continue;
            Match n = GetVidPidRegex().Match(line);
            if (!n.Success) continue;
            vid = n.Groups["vid"].Value;
            pid = n.Groups["pid"].Value;
            // This is an ordinal, case-sensitive substring test. The exact "vid_..&pid_.." text
            // from the HID line must appear in the UVC listing, or the device is skipped.
            if (!uvc.Contains(n.Value)) continue;
            string? hidPath = m.Groups["hidPath"].Value;
            if (SupportedIspVidPids.Any(x => x.Item1.Equals(vid, StringComparison.OrdinalIgnoreCase) && x.Item2.Equals(pid, StringComparison.OrdinalIgnoreCase)))
            {
                (_, _, name) = SupportedIspVidPids.First(x => x.Item1.Equals(vid, StringComparison.OrdinalIgnoreCase) && x.Item2.Equals(pid, StringComparison.OrdinalIgnoreCase));
            }
            else
            {
                var device = await DeviceInformation.CreateFromIdAsync(hidPath);
                if (device.Name == "SOLLEVO XBoard V7")
                {
                    name = "XBoard V7";
                }
                else
                {
                    device = await DeviceInformation.CreateFromIdAsync(hidPath);
                    Logger.Warn($"Unsupported ISP device: {device.Name} {n.Value}");
                    continue;
                }
            }
            if (string.IsNullOrEmpty(name))
            {
                var device = await DeviceInformation.CreateFromIdAsync(hidPath);
                name = device.Name;
            }
            // The original HID path is probed first. The container search below runs only when
            // that probe fails and the name contains one of SpecialDeviceNames.
            if (!await CanGetCameraVersion(hidPath, name))
            {
                if (SpecialDeviceNames.Any(x => name.Contains(x, StringComparison.OrdinalIgnoreCase)))
                {
                    try
                    {
                        var device = await DeviceInformation.CreateFromIdAsync(hidPath, ["System.Devices.ContainerId"], DeviceInformationKind.DeviceInterface);
                        // The "B" format gives the braced GUID form that the AQS string compares
                        // against.
                        var containerId = ((Guid)device.Properties["System.Devices.ContainerId"]).ToString("B");
                        // This finds an enabled HID interface in the same physical container on
                        // vendor-defined usage page 0xFF00 (65280). Its instance ID must start
                        // (~<) with this VID/PID.
                        var aqsQueryList = new string[]
                        {
                            "System.Devices.InterfaceEnabled:=System.StructuredQueryType.Boolean#True",
                            $"System.Devices.InterfaceClassGuid:=\"{DeviceGuids.GUID_DEVINTERFACE_HID:B}\"",
                            "System.Devices.ContainerId:=\"" + containerId + "\"",
                            "System.DeviceInterface.Hid.UsagePage:=65280",
                            $"System.Devices.DeviceInstanceId:~<\"HID\\VID_{vid}&PID_{pid}\"",
                        };
                        var aqsQuery = string.Join(" AND ", aqsQueryList);
                        var devices = await global::Windows.Devices.Enumeration.DeviceInformation.FindAllAsync(aqsQuery);
                        // If several interfaces match, the first one returned is used.
                        var uvcHidPath = devices?.FirstOrDefault()?.Id;
                        if (string.IsNullOrEmpty(uvcHidPath))
                        {
                            Logger.Warn($"Failed to find {name} UVC HID path for {hidPath}");
                            continue;
                        }
                        // Later steps, including the stored entry, use this alternate interface
                        // path instead of the tool's path.
                        hidPath = uvcHidPath;
                    }
                    catch (Exception e)
                    {
                        Logger.Warn($"Failed to get {name} UVC HID path for {hidPath}: {e}");
                        continue;
                    }
                }
                // Non-special names are probed again on the same path. Either way, a second
                // failure drops the device.
                if (!await CanGetCameraVersion(hidPath, name))
                {
                    Logger.Warn($"Failed to get camera version for {name} at {hidPath}");
                    continue;
                }
            }
            ispHidPaths.Add(new LogDeviceInfo(name, hidPath, UC.InfoCollection.Constant.VideoDeviceType));
        }
        return ispHidPaths;
    }

    private static async Task<IReadOnlyList<LogDeviceInfo>> GetMc33cDeviceInfos()
    {
        return await Mc33cLogsExportHelper.GetMc33cDeviceInfos();
    }

    /// <summary>
    /// Returns true only when a non-empty version string comes back. Any exception is logged and
    /// treated as false, so one bad camera does not stop enumeration.
    /// </summary>
    private static async Task<bool> CanGetCameraVersion(string hidPath, string name)
    {
        try
        {
            var version = await SytazoCameraHidUtility.GetVersionAsync(hidPath);
            Logger.Info($"Camera {name} version: {version}");
            return !string.IsNullOrEmpty(version);
        }
        catch (Exception e)
        {
            Logger.Warn($"Failed to get camera {name} version. {e}");
            return false;
        }
    }

    /// <summary>
    /// Example: "vid_1ff7&amp;pid_0f72" gives vid "1ff7" and pid "0f72". Uppercase "VID_" text does
    /// not match.
    /// </summary>
    [GeneratedRegex(@"vid_(?<vid>\w{4})&pid_(?<pid>\w{4})")]
    private static partial Regex GetVidPidRegex();

    /// <summary>
    /// This expects lines like "#2 name devicePath path" and captures everything after "devicePath
    /// " as the HID path.
    /// </summary>
    [GeneratedRegex(@"#\d+ .+ devicePath (?<hidPath>.+)")]
    private static partial Regex GetIspHidPathRegex();
}
