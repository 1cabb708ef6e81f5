using System.Reflection;
using System.Text;
using System.Text.Json.Nodes;
using Align.Tools.Services;
using UC.Common.Sytazo;
using Win.Communication.UDI;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Align.Tools.Tests;

/// <summary>
/// The service runs against the UDI stand-in. Device discovery is Windows-only, so a test that
/// needs a device sets the paths the watcher would set.
/// </summary>
public sealed class AirplayVerifyCodeServiceTests : IDisposable
{
    private const string Topic = "/v1/aligntools/airplay/verify/code/";
    private readonly AirplayVerifyCodeService m_service = new();
    private readonly UdiCommunication m_udi = UdiCommunication.GetInstance();

    public AirplayVerifyCodeServiceTests()
    {
        m_udi.InitBilateralLink("token", "app", m_service.GetRegisterApis());
        m_service.StartUdiCommunication();
    }

    public void Dispose() => m_service.StopUdiCommunication();

    private void SetDevice(string? rv1126Path, string? airplayPath)
    {
        void Set(string name, object? value) =>
            typeof(AirplayVerifyCodeService).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(m_service, value);
        Set("m_deviceAvailable", true);
        Set("m_currentRv1126HidPath", rv1126Path);
        Set("m_currentAirplayHidPath", airplayPath);
    }

    private async Task<JsonNode> RequestAsync(string action) =>
        JsonNode.Parse(await m_udi.PostReqeustAsync(Topic + action, "", 3000))!;

    [Theory]
    [InlineData("enable")]
    [InlineData("disable")]
    [InlineData("get")]
    [InlineData("status")]
    public async Task WithoutDeviceEveryTopicFails(string action)
    {
        var reply = await RequestAsync(action);

        Assert.False((bool)reply["Success"]!);
        Assert.Equal("Device not available", (string?)reply["Message"]);
    }

    [Fact]
    public async Task EnableAndDisableChangeTheStatus()
    {
        SetDevice("rv1126-enable-" + Guid.NewGuid(), null);

        Assert.True((bool)(await RequestAsync("enable"))["Enabled"]!);
        Assert.True((bool)(await RequestAsync("status"))["Enabled"]!);
        Assert.False((bool)(await RequestAsync("disable"))["Enabled"]!);
        var status = await RequestAsync("status");

        Assert.True((bool)status["Success"]!);
        Assert.False((bool)status["Enabled"]!);
    }

    [Fact]
    public async Task GetAnswersTheDevicesCodeOrFails()
    {
        var path = "rv1126-get-" + Guid.NewGuid();
        SetDevice(path, null);

        Assert.False((bool)(await RequestAsync("get"))["Success"]!);

        SytazoDeviceState.Of(path).SetReport(0x95, 0x20, "7315\0\0"u8.ToArray());
        Assert.Equal("7315", (string?)(await RequestAsync("get"))["VerifyCode"]);
    }

    [Fact]
    public async Task ReportsShowTheCodeAndHideIt()
    {
        // A 0x24 report carries the code (length at byte 5, text from byte 7); a 0x25 report with
        // a nonzero flag closes the popup.
        var reports = new byte[128];
        new byte[] { 0x55, 0xBB, 0xCC, 0x95, 0x24, 6, 0 }.CopyTo(reports, 0);
        "482913"u8.CopyTo(reports.AsSpan(7));
        new byte[] { 0x55, 0xBB, 0xCC, 0x95, 0x25, 1 }.CopyTo(reports, 64);
        var reportFile = Path.GetTempFileName();
        File.WriteAllBytes(reportFile, reports);
        SetDevice(null, reportFile);
        var notices = new List<JsonNode>();
        var closed = new TaskCompletionSource();
        m_udi.AddMonitorApis(["/v1/iris/notice/start/service"]);
        EventHandler<NotifyInfo> onNotify = (_, e) =>
        {
            var notice = JsonNode.Parse(Encoding.UTF8.GetString(Convert.FromBase64String((string)JsonNode.Parse(e.Content)!["title"]!)))!;
            notices.Add(notice);
            if (notices.Count > 1 && notice["autoClose"] != null)
            {
                closed.TrySetResult();
            }
        };
        m_udi.NotifyReceived += onNotify;

        await m_service.StartAsync();
        await closed.Task.WaitAsync(TimeSpan.FromSeconds(20));
        m_udi.NotifyReceived -= onNotify;
        await m_service.StopAsync();

        var shown = Assert.Single(notices, n => n["autoClose"] == null);
        Assert.Equal("482913", (string?)shown["contentNode"]!["content"]);
        Assert.Equal((string?)shown["msgId"], (string?)notices.Last()["msgId"]);
        Assert.Equal(0, (int)notices.Last()["autoClose"]!["time"]!);
        File.Delete(reportFile);
    }
}
