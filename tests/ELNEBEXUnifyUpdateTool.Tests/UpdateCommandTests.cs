using ELNEBEXUnifyUpdateTool.Dto;
using ELNEBEXUnifyUpdateTool.Update;
using ELNEBEXUnifyUpdateTool.Util;

namespace ELNEBEXUnifyUpdateTool.Tests;

public class UpdateCommandTests
{
    [Fact]
    public void AllModeWithPrintIgnoresUpdate()
    {
        var command = new UpdateCommand();

        Assert.True(command.Parse(["-module", "ALL", "-print", "-update", "true"]));
        Assert.Equal(UpdateCommand.ModuleType.All, command.Module);
        Assert.True(command.Print);
        Assert.False(command.Update);
    }

    [Fact]
    public void AppModeTakesItsParameters()
    {
        var command = new UpdateCommand();

        Assert.True(command.Parse(["-module", "app", "-appkey", "key", "-version", "1.2", "-otakey", "ota", "-args", "/S", "-update", "false"]));
        Assert.Equal(("key", "1.2", "ota", "/S", false), (command.AppKey, command.Version, command.OtaKey, command.Args, command.Update));
    }

    [Fact]
    public void CustomConfigModeKeepsOnlyValidItems()
    {
        var path = Path.GetTempFileName();
        File.WriteAllText(path, """
            [ { "type": "App", "appKey": "a", "otaKey": "o" },
              { "type": "App", "appKey": "missing ota key" },
              { "type": "Firmware", "deviceModel": "Unknown", "firmwareType": "Camera", "filePath": "fw.bin", "force": true } ]
            """);

        var command = new UpdateCommand();

        Assert.True(command.Parse(["-module", "custom_config", "-config", path]));
        Assert.Equal([CustomConfig.UpdateType.App, CustomConfig.UpdateType.Firmware], command.Configs.Select(c => c.Type));
        File.Delete(path);
    }

    [Theory]
    [InlineData("enable", TaskScheduleUtil.TaskConfigType.Create)]
    [InlineData("Status", TaskScheduleUtil.TaskConfigType.Status)]
    public void AutoUpdateSelectsTheTaskAction(string value, TaskScheduleUtil.TaskConfigType expected)
    {
        var command = new UpdateCommand();

        Assert.True(command.Parse(["-module", "all", "-auto_update", value]));
        Assert.Equal(expected, command.AutoUpdateConfigType);
    }

    [Fact]
    public void HelpWinsOverEverythingElse()
    {
        var command = new UpdateCommand();

        Assert.True(command.Parse(["-update", "maybe", "-help"]));
        Assert.True(command.ShowHelpRequired);
    }

    [Theory]
    [InlineData("")]
    [InlineData("-update false")]
    [InlineData("-module all -update yes")]
    [InlineData("-module custom_config")]
    [InlineData("-module custom_config -config /no/such/file.json")]
    [InlineData("-module app -version 1.0")]
    [InlineData("-module firmware")]
    [InlineData("-auto_update sometimes")]
    public void BadCommandLinesFail(string commandLine)
    {
        Assert.False(new UpdateCommand().Parse(commandLine.Split(' ', StringSplitOptions.RemoveEmptyEntries)));
    }
}
