/*
 * Exports one device's logs into a zip archive, choosing an exporter by the type string: audio
 * devices use the DSP path, or the MC33C helper when the name starts with that product prefix, and
 * video devices use the ISP path. ISP export first finds a second HID interface in the same
 * physical container as the given one. The DSP and ISP exporters write to a temporary path, add
 * that file to the zip under a sanitized name and then delete it. Most failures are logged and
 * reported as false rather than thrown.
 */
using System.IO;
using System.Text.RegularExpressions;
using UC.InfoCollection;
using UC.InfoCollection.LogExportTools;
using UC.Common.Sytazo;
using UC.Common.Logging;

namespace UC.Core.InfoCollection.LogExportTools;

/// <summary>
/// 设备日志导出。
/// </summary>
internal static partial class DeviceLogsExportHelper
{
    public static async Task<bool> ExportDeviceLogs(IAsyncZipWriter zipWriter,
        string name,
        string hidPath,
        string type,
        IProgress<double> progress,
        CancellationToken token = default)
    {
        var ret = false;
        // The caller's progress is fed only by this timer-based sub-progress through the provider;
        // the exporter gets a fresh, unobserved Progress, so its own reports never reach the
        // caller.
        var subProgress = new TimerTaskProgress(TimeSpan.FromSeconds(2));
        await using var progressProvider = new ProgressProvider(progress, [subProgress]);
        // Since ret starts false, this just yields the export result.
        ret |= await subProgress.WaitTask(ExportDeviceLogsCore(zipWriter, name, hidPath, type, new Progress<double>(), token), token);
        return ret;
    }

    private static async Task<bool> ExportDeviceLogsCore(IAsyncZipWriter zipWriter,
        string name,
        string hidPath,
        string type,
        IProgress<double> progress,
        CancellationToken token = default)
    {
        switch (type)
        {
            case UC.InfoCollection.Constant.AudioDeviceType:
                return await TryExportDspLogs(zipWriter, name, hidPath, progress, token);
            case UC.InfoCollection.Constant.VideoDeviceType:
                return await TryExportIspLogs(zipWriter, name, hidPath, progress, token);
            default:
                Logger.Warn($"Unsupported type: {type}");
                return false;
        }
    }

    public static async Task<bool> TryExportDspLogs(IAsyncZipWriter zipWriter,
        string name,
        string hidPath,
        IProgress<double> progress,
        CancellationToken token)
    {
        try
        {
            // The name-prefix check runs before any temp file is made, so matching products never
            // reach the generic DSP export.
            if (name.StartsWith(UC.InfoCollection.Constant.Mc33cProductName))
            {
                return await TryExportMc33cLogs(zipWriter, name, hidPath, progress, token);
            }

            // 定义临时文件路径
            var tempFile = Path.GetTempFileName();
            try
            {
                // GetTempFileName creates an empty file; deleting it keeps only the unique path,
                // so the exporter starts from a path with no file at it.
                File.Delete(tempFile);

                // 声音 Xsp 芯片导出
                await SytazoAudioHidUtility.ExportLogAsync(hidPath, tempFile, progress, 5);
                await zipWriter.AddFileAsync(new(tempFile), $"{FilterPathChar(name)}_Audio.log", token);
            }
            finally
            {
                // Runs whether or not the export or zip step threw, so no temp file is left
                // behind.
                File.Delete(tempFile);
            }

            return true;
        }
        catch (Exception e)
        {
            Logger.Warn($"Failed to export DSP logs: {e}");
        }

        return false;
    }

    public static async Task<bool> TryExportIspLogs(IAsyncZipWriter zipWriter,
        string name,
        string hidPath,
        IProgress<double> progress,
        CancellationToken token)
    {
        // Lowercasing makes the captured VID comparable with "1ff7"; for example
        // "\\?\HID#VID_1FF7&PID_0A12#..." yields vid "1ff7" and pid "0a12".
        hidPath = hidPath.ToLowerInvariant();
        var vidPidRegex = GetVidPidRegex();
        var vidPidMatch = vidPidRegex.Match(hidPath);
        if (!vidPidMatch.Success)
        {
            Logger.Warn($"Failed to parse hidPath: {hidPath}");
            return false;
        }

        var vid = vidPidMatch.Groups["vid"].Value;
        var pid = vidPidMatch.Groups["pid"].Value;
        if (vid != "1ff7")
        {
            Logger.Warn($"Unsupported Isp VID: {vid}");
            return false;
        }

        try
        {
            // The container id groups all interfaces of one physical device, which lets the query
            // below find the sibling file interface.
            var hidDevice = await Windows.Devices.Enumeration.DeviceInformation.CreateFromIdAsync(hidPath, ["System.Devices.ContainerId"], Windows.Devices.Enumeration.DeviceInformationKind.DeviceInterface);
            var containerId = (Guid)hidDevice.Properties["System.Devices.ContainerId"];
            var containerIdStr = containerId.ToString("B");
            if (string.IsNullOrEmpty(containerIdStr))
            {
                Logger.Warn($"Failed to get containerId from hidPath: {hidPath}");
                return false;
            }

            const string andSegments = " AND ";
            // Filters for enabled HID interfaces in the same container, on usage page 65281
            // (0xFF01, in HID's vendor-defined range), whose instance id starts with the same VID
            // and PID; only the first result is used.
            var queryCondition = string.Join(andSegments, [
                "System.Devices.InterfaceEnabled:=System.StructuredQueryType.Boolean#True",
                $"System.Devices.InterfaceClassGuid:=\"{UC.Common.DeviceGuids.GUID_DEVINTERFACE_HID:B}\"",
                $"System.Devices.ContainerId:=\"{containerIdStr}\"",
                "System.DeviceInterface.Hid.UsagePage:=65281",
                $"System.Devices.DeviceInstanceId:~<\"HID\\VID_{vid}&PID_{pid}\""
            ]);
            Logger.Info($"File hid AQS: {queryCondition}");
            var deviceList = await Windows.Devices.Enumeration.DeviceInformation.FindAllAsync(queryCondition);
            var fileHidPath = deviceList?.FirstOrDefault()?.Id;
            if (string.IsNullOrEmpty(fileHidPath))
            {
                Logger.Warn($"Failed to get file hid path from hidPath: {hidPath}");
                return false;
            }

            Logger.Info($"Control hid path: {hidPath}");
            Logger.Info($"File hid path: {fileHidPath}");

            var tempFile = Path.GetTempFileName();
            try
            {
                File.Delete(tempFile);

                // The camera export needs both interfaces: the original control path and the file
                // path found above.
                await SytazoCameraHidUtility.ExportLogAsync(hidPath, fileHidPath, tempFile, progress, 5);
                await zipWriter.AddFileAsync(new(tempFile), $"{FilterPathChar(name)}_Video.tar", token);
            }
            finally
            {
                File.Delete(tempFile);
            }

            return true;
        }
        catch (Exception e)
        {
            Logger.Warn($"Failed to export Isp logs: {e}");
        }

        return false;
    }

    public static async Task<bool> TryExportMc33cLogs(IAsyncZipWriter zipWriter,
        string name,
        string hidPath,
        IProgress<double> progress,
        CancellationToken token)
    {
        try
        {
            // Any exception from the MC33C helper is turned into a logged false, matching the
            // other exporters.
            await Mc33cLogsExportHelper.ExportMc33cLogsAsync(zipWriter, name, hidPath, progress, token);
            return true;
        }
        catch (Exception e)
        {
            Logger.Warn($"Failed to export MC33C logs: {e}");
        }

        return false;
    }

    internal static string FilterPathChar(string str)
    {
        // Replaces every character that is invalid in a file name with '_', so "Cam:1" becomes
        // "Cam_1".
        return Path.GetInvalidFileNameChars().Aggregate(str, (current, c) => current.Replace(c, '_'));
    }

    /// <summary>
    /// Each group takes exactly four word characters after "vid_" and "pid_".
    /// </summary>
    [GeneratedRegex("vid_(?<vid>\\w{4})&pid_(?<pid>\\w{4})", RegexOptions.IgnoreCase)]
    private static partial Regex GetVidPidRegex();
}
