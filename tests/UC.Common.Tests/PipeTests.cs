using System.Text.Json.Nodes;
using UC.Common.Pipe;

namespace UC.Common.Tests;

/// <summary>Starts the real pipe server once, under a name of its own, with a handler for the test topics.</summary>
public sealed class PipeServerFixture : IDisposable
{
    public PipeServerFixture()
    {
        PipeServer.PipeName = "UC.Common.Tests." + Guid.NewGuid().ToString("N");
        PipeServer.Instance.MessageReceived += Handler;
        PipeServer.Instance.Start();
    }

    public EventHandler<PipeRequestEventArgs> Handler { get; } = (_, e) =>
    {
        var response = new PipeResponse(e.Message) { Success = true };
        if (e.Message.Topic == "Test_Notify")
        {
            PipeServer.Instance.Notify("Test_Notified", e.Message.Data?.DeepClone());
        }
        else
        {
            response.Data = e.Message.Data?.DeepClone();
        }
        e.ResponseAsync(response).NoWarning();
    };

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
        PipeServer.Instance.MessageReceived -= fixture.Handler;
        try
        {
            var response = await PipeClient.SendRequestAsync(new PipeRequest("Test_Nothing"));

            Assert.False(response.Success);
            Assert.Equal("No service handles topic: Test_Nothing", response.Message);
        }
        finally
        {
            PipeServer.Instance.MessageReceived += fixture.Handler;
        }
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
}
