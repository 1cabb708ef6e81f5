// Stand-in for UC.Common.Sytazo.SytazoAudioHidUtility, the HID control of the Sytazo audio devices and their
// extension microphones (device protocol not here). No protocol bytes: every call reads or changes the device path's
// SytazoDeviceState; the device paths it lists are the ones it has been called with.
using System.Collections.Concurrent;

namespace UC.Common.Sytazo;

public static class SytazoAudioHidUtility
{
    private static readonly ConcurrentDictionary<string, byte> s_paths = new(StringComparer.OrdinalIgnoreCase);

    public static Task<IEnumerable<string>> GetHidDevicePathsAsync() => Task.FromResult<IEnumerable<string>>(s_paths.Keys.ToList());

    public static Task<string> GetVersionAsync(string path) => Task.FromResult(Of(path).Version);

    public static Task<string> GetOtaKeyAsync(string path) => Task.FromResult(Of(path).OtaKey);

    /// <summary>Sends the firmware file to the device, reporting progress from 0 to 1.</summary>
    public static async Task UpgradeFirmwareAsync(string path, string firmwareFilePath, IProgress<double>? progress)
    {
        Of(path).Record($"upgrade {Path.GetFileName(firmwareFilePath)}");
        await Of(path).SendFileAsync(firmwareFilePath, Path.GetFileName(firmwareFilePath), progress);
    }

    /// <summary>Writes the device's log to outFile; progress starts at startProgress percent and ends at 1.</summary>
    public static Task ExportLogAsync(string path, string outFile, IProgress<double>? progress, int startProgress) =>
        Of(path).ExportLogAsync(outFile, progress, startProgress);

    /// <summary>Asks the host to collect its extension devices' logs.</summary>
    public static Task DumpExtensionLogsAsync(string path)
    {
        Of(path).Record("dump extension logs");
        return Task.CompletedTask;
    }

    /// <summary>Writes the host's log, which holds what its extension devices received, to outFile.</summary>
    public static Task ExportExtensionLogAsync(string path, string outFile, IProgress<double>? progress, int startProgress) =>
        Of(path).ExportLogAsync(outFile, progress, startProgress);

    public static Task<string?> GetExtensionDeviceAsync(string path) => Task.FromResult<string?>(Of(path).ExtensionDevices);

    /// <summary>Uploads a file to remotePath on the device; a failed read is retried up to maxRetryCount times.</summary>
    public static async Task PushFileWithRetryAsync(string path, string localFile, string remotePath, IProgress<double>? progress, int maxRetryCount)
    {
        for (var attempt = 0; ; attempt++)
        {
            try
            {
                await Of(path).SendFileAsync(localFile, remotePath, progress);
                return;
            }
            catch (IOException) when (attempt < maxRetryCount)
            {
            }
        }
    }

    public static Task ExecuteExtensionUpgradeAsync(string path, int index)
    {
        Of(path).StartExtensionUpgrade(index);
        return Task.CompletedTask;
    }

    /// <summary>Null when no upgrade runs on that extension; else its progress in percent.</summary>
    public static Task<int?> GetExtensionUpgradeProgressAsync(string path, int index) => Task.FromResult(Of(path).ReadExtensionUpgradeProgress(index));

    public static Task RebootExtensionDeviceAsync(string path, int index)
    {
        Of(path).RebootExtension(index);
        return Task.CompletedTask;
    }

    private static SytazoDeviceState Of(string path)
    {
        s_paths.TryAdd(path, 0);
        return SytazoDeviceState.Of(path);
    }
}
