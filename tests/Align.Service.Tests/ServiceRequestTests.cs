using System.Text.Json.Nodes;
using UC.Common.Ingest;
using UC.Common.Pipe;
using UC.Model.Ingest;

namespace Align.Service.Tests;

/// <summary>The helpers a Bar75 selects and the pipe requests they serve, through UC.Common's clients.</summary>
[Collection("Bar75")]
public class ServiceRequestTests
{
    [Fact]
    public void Bar75SelectsItsHelpersInOrder()
    {
        var services = (List<IAlignService>)typeof(MainApp).GetField("m_alignServices", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)!
            .GetValue(MainApp.Instance)!;
        Assert.Equal(
            ["AppInstallerService", "IngestService", "Lt6911Service", "ByodConfigService", "ByodService", "AudioSrvService", "AlignToolsService", "MultiAudioToolService", "ProcessLauncher"],
            services.Select(s => s.GetType().Name));
    }

    [Fact]
    public async Task LaunchApplicationStartsTheProgramItNames()
    {
        var marker = Path.Combine(Path.GetTempPath(), "Align.Service.Tests." + Guid.NewGuid().ToString("N"));
        Assert.True(await UC.Common.ProcessLauncher.LaunchApplicationAsync("touch", marker, false, false));
        await WaitForFileAsync(marker);
        File.Delete(marker);

        Assert.False(await UC.Common.ProcessLauncher.LaunchApplicationAsync("no-such-program-" + Guid.NewGuid().ToString("N"), "", false, false));
    }

    [Fact]
    public async Task LaunchRequestWithoutAFileAndOtherProcessTopicsFail()
    {
        var noFile = await PipeClient.SendRequestAsync(new PipeRequest(nameof(Topics.Process_LaunchApplication)) { Data = new JsonObject() });
        Assert.False(noFile.Success);
        Assert.Contains("FilePath is required", noFile.Message);

        var unknown = await PipeClient.SendRequestAsync(new PipeRequest("Process_NoSuchTopic"));
        Assert.False(unknown.Success);
        Assert.Equal("Unknown topic: Process_NoSuchTopic", unknown.Message);
    }

    [Fact]
    public async Task SwitchIngestRequestReachesTheSavedSetting()
    {
        // The setting lives in the registry, which is Windows-only: the service's failure comes back.
        var ex = await Assert.ThrowsAsync<InvalidOperationException>(() => IngestHelper.SwitchIngestAsync(IngestType.Hdmi));
        Assert.Contains(nameof(PlatformNotSupportedException), ex.Message);

        var noData = await PipeClient.SendRequestAsync(new PipeRequest(nameof(Topics.Ingest_SwitchIngestType)));
        Assert.False(noData.Success);
        Assert.Contains(nameof(ArgumentNullException), noData.Message);
    }

    internal static async Task WaitForFileAsync(string path)
    {
        for (var i = 0; i < 100 && !File.Exists(path); i++)
        {
            await Task.Delay(100);
        }
        Assert.True(File.Exists(path), $"{path} was not created");
    }
}
