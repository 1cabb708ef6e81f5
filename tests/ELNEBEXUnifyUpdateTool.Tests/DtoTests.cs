using System.Text.Json.Nodes;
using ELNEBEXUnifyUpdateTool.Dto;
using UC.Model;

namespace ELNEBEXUnifyUpdateTool.Tests;

public class DtoTests
{
    [Fact]
    public void CustomConfigReadsNamesAndNumbers()
    {
        var config = CustomConfig.FromJson("""{ "Type": 1, "firmwareType": "Camera", "DEVICEMODEL": 0, "filePath": "fw.bin", "targetFirmwareVersion": "2.0" }""");

        Assert.NotNull(config);
        Assert.Equal((CustomConfig.UpdateType.Firmware, UcFirmwareType.Camera, UcDeviceModel.Unknown), (config.Type, config.FirmwareType, config.DeviceModel));
        Assert.True(config.IsValid());
    }

    [Theory]
    [InlineData("""{ "type": "App", "otaKey": "o" }""")]
    [InlineData("""{ "type": "Firmware", "filePath": "fw.bin" }""")]
    public void CustomConfigRejectsIncompleteItems(string json)
    {
        Assert.False(CustomConfig.FromJson(json)!.IsValid());
    }

    [Theory]
    [InlineData("[1, 2]")]
    [InlineData("""{ "type": "Driver" }""")]
    public void CustomConfigFromBadJsonIsNull(string json)
    {
        Assert.Null(CustomConfig.FromJson(json));
    }

    [Fact]
    public void UpdateInfoReadsTheServerAnswer()
    {
        var info = UpdateInfo.FromJson("""{ "hasUpdate": true, "versionCode": "2.1", "downloadUrl": "http://h/a.exe", "fileMd5": "ABC", "updateDesc": "fixes" }""");

        Assert.NotNull(info);
        Assert.Equal((true, "2.1", "http://h/a.exe", "ABC", "fixes"), (info.HasUpdate, info.VersionCode, info.DownloadUrl, info.FileMd5, info.UpdateDesc));
        Assert.Null(UpdateInfo.FromJson("not json"));
    }

    [Fact]
    public void UpdateResultWritesOneJsonObject()
    {
        var json = JsonNode.Parse(new UpdateResult(true, "2.1", 42, false, ErrorCode.Downloading, "m", true, "d").ToJson())!;

        Assert.Equal("""{"hasUpdate":true,"versionCode":"2.1","progress":42,"retry":false,"errorCode":"Downloading","message":"m","autoUpdateEnabled":true,"updateDesc":"d"}""",
                     json.ToJsonString());
    }
}
