using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using UC.Common;
using UC.Common.Logging;

namespace Align.Service.Motion;

/// <summary>
/// Provides methods for initializing and interacting with the Lt6911 hardware via external executables.
/// </summary>
/// <remarks>The Lt6911Service class encapsulates the process of starting, configuring, and querying the Lt6911
/// device using command-line tools. All hardware interactions are performed asynchronously, and errors are logged
/// internally. This class is typically used as a singleton through the Instance property.</remarks>
public class Lt6911Service : IAlignService
{
    public static readonly Lt6911Service Instance = new();

    private Lt6911Service()
    {
    }

    /// <summary>
    /// Gets the directory path of the currently executing tool or, if unavailable, the base directory of the
    /// application domain appended with '6911'.
    /// </summary>
    /// <remarks>The '6911' folder name is specific to external deployment and may not exist in all
    /// environments. This method uses assembly location or application base directory, and is not suitable when
    /// assemblies are loaded from non-file sources.</remarks>
    /// <returns>A string containing the full path to the tool directory with a trailing '6911'. If the directory cannot be
    /// determined, returns the base directory followed by '6911'.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string GetToolDirectory()
    {
        string exeFolder = string.Empty;
        // The calling assembly is read here, which is why NoInlining is set: inlining could change
        // which assembly is seen as the caller. Location is empty for assemblies loaded from
        // memory.
        string? assemblyPath = Assembly.GetCallingAssembly()?.Location;

        if (!string.IsNullOrWhiteSpace(assemblyPath))
            exeFolder = Path.GetDirectoryName(assemblyPath);

        // This fallback also covers a path for which GetDirectoryName returns null, such as a root
        // path.
        if (string.IsNullOrEmpty(exeFolder))
            exeFolder = AppContext.BaseDirectory;

        return Path.Combine(exeFolder, @"6911");
    }

    /// <summary>
    /// Initializes the Lt6911 device if required, obtains its firmware version, and saves it to the system registry.
    /// </summary>
    /// <remarks>If the system is an MTRBOX5 device, the Resetpin is set before the version query. If the
    /// Lt6911 firmware version is empty or not found, a warning is logged. Any errors encountered during
    /// version retrieval or registry access are logged, but not thrown.</remarks>
    /// <returns>A task that represents the asynchronous initialization operation.</returns>
    private async Task InitLt6911Async()
    {
        try
        {
            Logger.Info("Get Lt6911 firmware version");

            // On MTRBOX5 the reset pin is written before the version is read, so the version query
            // runs after the pin change and the 2-second settle delay.
            if (SystemInformation.Current.IsElnebexBox5)
            {
                Logger.Info("Set Lt6911 Resetpin for MTRBOX5");
                await Set6911ResetpinAsync();
            }

            string firmwareVersion = await GetLt6911VersionAsync();

            // An empty result leaves any earlier registry value in place instead of overwriting it
            // with an empty string.
            if (!string.IsNullOrWhiteSpace(firmwareVersion))
            {
                Logger.Info("Lt6911 firmware version: " + firmwareVersion);

                using RegistryKey rootKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                using RegistryKey lt6911Key = rootKey.CreateSubKey(@"SOFTWARE\SOLLEVO\AlignSetting\Lontium");

                lt6911Key.SetValue("Lt6911FirmwareVersion", firmwareVersion, RegistryValueKind.String);
            }
            else
                Logger.Warn("Lt6911 firmware version is empty or not found.");
        }
        catch (Exception ex)
        {
            Logger.Error($"Failed to initialize Lt6911: {ex}");
        }
    }

    /// <summary>
    /// Sets the value of the Resetpin register to a fixed hexadecimal value by executing an external tool.
    /// </summary>
    /// <param name="cancelToken">A cancellation token that can be used to cancel the asynchronous operation.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    private static async Task Set6911ResetpinAsync(CancellationToken cancelToken = default)
    {
        string toolDirPath = GetToolDirectory();
        // The read output is split on '\r' and each line on single spaces, and the fifth field of
        // a line containing "Value" is taken. SingleOrDefault gives null when no line matches and
        // throws when more than one matches.
        string curResetpinValue = (await ExeHelper.GetExecOutputAsync(toolDirPath, "SpesTechMmioAccess.exe", $"-r 0xFD6A08D0", cancelToken)).Split('\r', StringSplitOptions.RemoveEmptyEntries)
                                         .Where(x => x.Contains("Value"))
                                         .Select(line => line.Split(' '))
                                         .Where(x => x.Length > 4)
                                         .Select(x => x[4])
                                         .SingleOrDefault();

        string hexValue = "0x84000201";
        // The comparison is an exact, case-sensitive string match, so the same value written in a
        // different letter case or format still triggers a write.
        if (curResetpinValue == hexValue)
        {
            Logger.Info($"Current 6911 Resetpin Value already {curResetpinValue}.");
            return;
        }

        // Empty output from the write command counts as failure; any non-empty output is taken as
        // success and is then checked by reading the register again.
        if (string.IsNullOrEmpty(await ExeHelper.GetExecOutputAsync(toolDirPath,
                                                              "SpesTechMmioAccess.exe",
                                                              $"-w 0xFD6A08D0 {hexValue}",
                                                              cancelToken)))
        {
            Logger.Warn("Failed to write 6911 Resetpin value.");
            return;
        }

        // The two-second pause comes before the verifying read; cancelling during it throws, and
        // the caller logs that as an initialization error.
        await Task.Delay(2000, cancelToken);
        string newResetpinValue = (await ExeHelper.GetExecOutputAsync(toolDirPath,
                                                                      "SpesTechMmioAccess.exe",
                                                                      $"-r 0xFD6A08D0",
                                                                      cancelToken)).Split('\r',
                                                                                        StringSplitOptions.RemoveEmptyEntries)
                                         .Where(x => x.Contains("Value"))
                                         .Select(line => line.Split(' '))
                                         .Where(x => x.Length > 4)
                                         .Select(x => x[4])
                                         .SingleOrDefault();

        if (newResetpinValue == hexValue)
            Logger.Info($"Through script calls, Current 6911 Resetpin Value is {newResetpinValue}.");
        else
            Logger.Warn($"Through script calls, Current 6911 Resetpin Value is {newResetpinValue}, not equal {hexValue}, script execute exit!!!");
    }

    /// <summary>
    /// Asynchronously retrieves the firmware version of the Lt6911 device by executing an external tool and parsing its
    /// output.
    /// </summary>
    /// <remarks>Any errors encountered during execution of the firmware version query are logged. If the
    /// query fails, an empty string is returned.</remarks>
    /// <returns>A task that represents the asynchronous operation. The task result contains the firmware version as a string,
    /// or an empty string if the version cannot be determined.</returns>
    private static async Task<string> GetLt6911VersionAsync()
    {
        string firmwareVersion = string.Empty;

        string toolDirPath = GetToolDirectory();
        ProcessStartInfo startInfo = new()
        {
            FileName = Path.Combine(toolDirPath, @"NewFwTool.exe"),
            Arguments = "checkmain",
            UseShellExecute = false,
            RedirectStandardOutput = true,
            CreateNoWindow = true,
            WorkingDirectory = toolDirPath
        };

        using Process process = new();
        process.StartInfo = startInfo;
        try
        {
            process.Start();
            // Standard output is read to the end before waiting for exit, so a full output pipe
            // cannot block the tool while this method waits.
            string output = await process.StandardOutput.ReadToEndAsync();
            await process.WaitForExitAsync();

            Logger.Info($"`{startInfo.FileName} {startInfo.Arguments}` output: {output}");

            string[] lines = output.Split(['\r', '\n'], StringSplitOptions.RemoveEmptyEntries);
            foreach (string line in lines)
            {
                // The version is the rest of the first matching line after the marker, trimmed.
                // Example: "Device fw version : 1.2.3 " gives "1.2.3".
                var index = line.IndexOf("Device fw version : ", StringComparison.OrdinalIgnoreCase);
                if (index >= 0)
                {
                    firmwareVersion = line.Substring(index + "Device fw version : ".Length).Trim();
                    break;
                }
            }
        }
        catch (Exception e)
        {
            // Errors are logged but not thrown, including a missing NewFwTool.exe, so callers get
            // an empty string and must treat that as "unknown".
            Logger.Error($"`{startInfo.FileName} {startInfo.Arguments}` error: {e}");
        }

        return firmwareVersion;
    }

    ///<summary>
    /// Starts the service asynchronously and initializes the Lt6911 component.
    /// </summary>
    /// <remarks>This method initializes the Lt6911 service in the background. Any exceptions thrown during
    /// initialization are not propagated to the caller; error handling should be implemented within the initialization
    /// logic if required.</remarks>
    public void Start()
    {
        Logger.Info("Lt6911 service start");
        // The task is not stored, so Stop cannot cancel or wait for initialization, and calling
        // Start again runs initialization again.
        Task.Run(InitLt6911Async);
    }

    /// <summary>
    /// Stops the Lt6911 service.
    /// </summary>
    /// <remarks>This method logs the stop event for diagnostic purposes.</remarks>
    public void Stop()
    {
        Logger.Info("Lt6911 service stop");
    }
}
