using System.Diagnostics;
using System.Text;

namespace Align.Service.Tests;

/// <summary>
/// The README's start: `Align.Service -c` in its own process. Its pipe requests are tested in this process
/// (ServiceRequestTests): the one pipe client of a process must not be pointed at this child as well.
/// </summary>
public class ConsoleStartTests
{
    [Fact]
    public async Task ConsoleStartSelectsTheHelpersOfEveryModelAndEndsWithItsInput()
    {
        var dotnet = Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet";
        var start = new ProcessStartInfo(dotnet, $"\"{Path.Combine(AppContext.BaseDirectory, "Align.Service.dll")}\" -c")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        using var process = Process.Start(start)!;
        var output = new StringBuilder();
        var started = new TaskCompletionSource();
        process.OutputDataReceived += (_, e) =>
        {
            lock (output)
            {
                output.AppendLine(e.Data);
            }
            if (e.Data?.Contains("MainApp startup completed") == true)
            {
                started.TrySetResult();
            }
        };
        process.BeginOutputReadLine();
        try
        {
            await started.Task.WaitAsync(TimeSpan.FromSeconds(60));
            // No model is reported here, so only the helpers of every model are selected.
            lock (output)
            {
                Assert.Contains("align service(s)", output.ToString());
                Assert.Contains(": AppInstallerService, MultiAudioToolService, ProcessLauncher", output.ToString());
            }

            process.StandardInput.Close();
            Assert.True(process.WaitForExit(30000));
            Assert.Equal(0, process.ExitCode);
        }
        finally
        {
            if (!process.HasExited)
            {
                process.Kill();
            }
        }
    }
}
