using System.Text.Json.Nodes;
using UC.Common.Pipe;

namespace UC.Common.Tests;

/// <summary>Starts the real pipe server once, under a name of its own, with a handler shaped like Align.Service's.</summary>
public sealed class PipeServerFixture : IDisposable
{
    public PipeServerFixture()
    {
        PipeServer.PipeName = "UC.Common.Tests." + Guid.NewGuid().ToString("N");
        PipeServer.Instance.MessageReceived += (_, e) =>
        {
            if (!e.Message.Topic.StartsWith("Test_") && !e.Message.Topic.StartsWith("Process_"))
            {
                return;
            }
            var response = new PipeResponse(e.Message);
            switch (e.Message.Topic)
            {
                case "Test_Echo":
                    response.Success = true;
                    response.Data = e.Message.Data?.DeepClone();
                    break;
                case "Test_Notify":
                    response.Success = true;
                    PipeServer.Instance.Notify("Test_Notified", e.Message.Data?.DeepClone());
                    break;
                case "Process_LaunchApplication":
                    // Read as Align.Service's ProcessLauncher reads it, answered as it answers.
                    var filePath = e.Message.Data?["FilePath"]?.GetValue<string>();
                    var arguments = e.Message.Data?["Arguments"]?.GetValue<string>();
                    var runAsAdmin = e.Message.Data?["RunAsAdmin"]?.GetValue<bool>();
                    var topMost = e.Message.Data?["TopMost"]?.GetValue<bool>();
                    response.Success = true;
                    response.Data = new JsonObject { ["Data"] = filePath == "notepad.exe" && arguments == "a.txt" && topMost == true && runAsAdmin == false };
                    break;
                default:
                    response.Success = false;
                    response.Message = $"Unknown topic: {e.Message.Topic}";
                    break;
            }
            e.ResponseAsync(response).NoWarning();
        };
        PipeServer.Instance.Start();
    }

    public void Dispose() => PipeServer.Instance.Stop();
}

public class PipeTests(PipeServerFixture fixture) : IClassFixture<PipeServerFixture>
{
    [Fact]
    public async Task RequestIsAnsweredAcrossThePipe()
    {
        var response = await PipeClient.SendRequestAsync(new PipeRequest("Test_Echo") { Data = new JsonObject { ["Step"] = 3 } });

        Assert.True(response.Success);
        Assert.Equal("Test_Echo", response.Topic);
        Assert.Equal(3, response.Data?["Step"]?.GetValue<int>());
    }

    [Fact]
    public async Task ConcurrentRequestsGetTheirOwnAnswers()
    {
        var responses = await Task.WhenAll(Enumerable.Range(0, 20).Select(i =>
            PipeClient.SendRequestAsync(new PipeRequest("Test_Echo") { Data = i })));

        Assert.Equal(Enumerable.Range(0, 20), responses.Select(r => r.Data!.GetValue<int>()));
    }

    [Fact]
    public async Task UnknownTopicIsAnsweredWithFailure()
    {
        var response = await PipeClient.SendRequestAsync(new PipeRequest("Test_Nothing"));

        Assert.False(response.Success);
        Assert.Equal("Unknown topic: Test_Nothing", response.Message);
    }

    [Fact]
    public async Task NotificationReachesTheClient()
    {
        var received = new TaskCompletionSource<PipeMessage>();
        EventHandler<PipeMessageEventArgs> handler = (_, e) =>
        {
            if (e.Message.Topic == "Test_Notified")
            {
                received.TrySetResult(e.Message);
            }
        };
        PipeClient.MessageReceived += handler;
        try
        {
            await PipeClient.SendRequestAsync(new PipeRequest("Test_Notify") { Data = true });
            var message = await received.Task.WaitAsync(TimeSpan.FromSeconds(10));
            Assert.True(message.Data!.GetValue<bool>());
        }
        finally
        {
            PipeClient.MessageReceived -= handler;
        }
    }

    [Fact]
    public async Task LaunchApplicationSendsWhatAlignServiceReads()
    {
        Assert.True(await ProcessLauncher.LaunchApplicationAsync("notepad.exe", "a.txt", true, false));
    }
}
