using Win.Communication.UDI;

namespace Align.Tools.Tests;

public class ProgramTests
{
    /// <summary>An input that never ends by itself.</summary>
    private sealed class OpenInput : TextReader
    {
        public override string? ReadLine()
        {
            Thread.Sleep(Timeout.Infinite);
            return null;
        }
    }

    [Fact]
    public async Task HostStopsOnTheStopMessage()
    {
        Console.SetIn(new OpenInput());
        var run = Program.Main();
        await Task.Delay(500);
        Assert.False(run.IsCompleted);

        UdiCommunication.GetInstance().Broadcast("/v1/aligntools/stop", "");

        await run.WaitAsync(TimeSpan.FromSeconds(20));
    }

    [Fact]
    public async Task HostStopsWhenItsInputEnds()
    {
        Console.SetIn(new StringReader("a line\n"));

        await Program.Main().WaitAsync(TimeSpan.FromSeconds(20));
    }
}
