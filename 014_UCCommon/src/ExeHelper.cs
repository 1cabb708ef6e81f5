using System.ComponentModel;
using System.Diagnostics;
using UC.Common.Logging;

namespace UC.Common;

/// <summary>
/// Runs the helper tools that ship beside the program. <c>toolDir</c> is a folder beside the
/// program ("SYTAZO", "USBCameraConsoleTool") or a full path.
/// </summary>
public static class ExeHelper
{
    /// <summary>Runs the tool to its end and gives its output, or null when it cannot be started.</summary>
    public static async Task<string?> GetExecOutputAsync(string toolDir, string exeName, string args, CancellationToken cancellationToken = default)
    {
        using var process = Start(toolDir, exeName, args);
        if (process == null)
        {
            return null;
        }
        using var kill = cancellationToken.Register(() => Kill(process));
        var error = process.StandardError.ReadToEndAsync(CancellationToken.None);
        var output = await process.StandardOutput.ReadToEndAsync(CancellationToken.None).ConfigureAwait(false);
        await process.WaitForExitAsync(CancellationToken.None).ConfigureAwait(false);
        cancellationToken.ThrowIfCancellationRequested();
        var errorText = await error.ConfigureAwait(false);
        if (errorText.Length > 0)
        {
            Logger.Warn($"{exeName} {args} wrote to stderr: {errorText}");
        }
        return output;
    }

    /// <summary>
    /// Runs the tool and hands each line it prints to <paramref name="onOutputLine"/>. An exception
    /// from the callback ends the tool and is thrown from here. True when the tool exits with 0.
    /// </summary>
    public static async Task<bool> ExecuteWithOutputCallbackAsync(string toolDir, string exeName, string args, Action<string> onOutputLine, CancellationToken cancellationToken = default)
    {
        using var process = Start(toolDir, exeName, args);
        if (process == null)
        {
            return false;
        }
        using var kill = cancellationToken.Register(() => Kill(process));
        var error = process.StandardError.ReadToEndAsync(CancellationToken.None);
        try
        {
            while (await process.StandardOutput.ReadLineAsync(CancellationToken.None).ConfigureAwait(false) is { } line)
            {
                onOutputLine(line);
            }
        }
        catch
        {
            Kill(process);
            throw;
        }
        await process.WaitForExitAsync(CancellationToken.None).ConfigureAwait(false);
        cancellationToken.ThrowIfCancellationRequested();
        await error.ConfigureAwait(false);
        return process.ExitCode == 0;
    }

    private static Process? Start(string toolDir, string exeName, string args)
    {
        var directory = Path.Combine(AppContext.BaseDirectory, toolDir);
        var startInfo = new ProcessStartInfo(Path.Combine(directory, exeName), args)
        {
            WorkingDirectory = directory,
            UseShellExecute = false,
            CreateNoWindow = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        try
        {
            return Process.Start(startInfo);
        }
        catch (Exception ex) when (ex is Win32Exception or FileNotFoundException or InvalidOperationException)
        {
            Logger.Error($"Cannot start {startInfo.FileName} {args}: {ex.Message}");
            return null;
        }
    }

    private static void Kill(Process process)
    {
        try
        {
            process.Kill(true);
        }
        catch (InvalidOperationException)
        {
            // Already ended.
        }
    }
}
