using System.Diagnostics;
using System.Dynamic;
using UC.InfoCollection.Models;

namespace UC.InfoCollection.Tests;

public class NetworkQualityTests
{
    [Fact]
    public async Task InputIsClampedToTenPingsAtLeastAHundredMillisecondsApart()
    {
        dynamic input = new ExpandoObject();
        input.TargetIp = "127.0.0.1";
        input.PingCount = 1;
        input.Interval = 1;

        var stopwatch = Stopwatch.StartNew();
        NetworkQualityStatus status = await InfoCollectionHandler.Instance.GetNetworkQualityStatus(input);
        stopwatch.Stop();

        Assert.InRange(stopwatch.Elapsed, TimeSpan.FromMilliseconds(950), TimeSpan.FromSeconds(10));
        Assert.Equal(0, status.PacketLossPercent);
        Assert.InRange(status.RttMs, 0, 100);
        Assert.InRange(status.JitterMs, 0, 100);
    }

    [Fact]
    public async Task AnUnresolvableTargetGivesNoStatus()
    {
        dynamic input = new ExpandoObject();
        input.TargetIp = "host.invalid";
        input.PingCount = 10;
        input.Interval = 100;

        NetworkQualityStatus? status = await InfoCollectionHandler.Instance.GetNetworkQualityStatus(input);

        Assert.Null(status);
    }
}
