namespace UC.InfoCollection.Tests;

public class ProgressAndNamesTests
{
    [Fact]
    public async Task WeightedProgressOnlyRisesAndEndsAtOne()
    {
        var reports = new List<double>();
        var progress = new SynchronousProgress(reports);
        var quick = new TimerTaskProgress(TimeSpan.FromMilliseconds(50));
        var slow = new TimerTaskProgress(TimeSpan.FromMilliseconds(200), 3);

        await using (new ProgressProvider(progress, [quick, slow]))
        {
            await quick.WaitTask(Task.Delay(50));
            await slow.WaitTask(Task.Delay(200));
        }

        Assert.NotEmpty(reports);
        Assert.Equal(1d, reports[^1], 9);
        Assert.All(reports.Zip(reports.Skip(1)), pair => Assert.True(pair.Second >= pair.First));
    }

    [Fact]
    public void NameCounterNeverHandsOutANameTwice()
    {
        var counter = new NameCounter();
        string[] names = [.. new[] { "Cam", "Cam", "Cam (1)", "Cam", "Mic" }.Select(counter.GetUniqueName)];

        Assert.Equal(["Cam", "Cam (1)", "Cam (1) (1)", "Cam (2)", "Mic"], names);
        Assert.Throws<ArgumentException>(() => counter.GetUniqueName(""));
    }
}
