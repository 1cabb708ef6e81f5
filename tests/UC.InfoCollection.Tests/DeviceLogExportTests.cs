using System.IO.Compression;

namespace UC.InfoCollection.Tests;

public class DeviceLogExportTests : IDisposable
{
    private readonly string _folder = Directory.CreateTempSubdirectory("uc-info-device-").FullName;

    public void Dispose() => Directory.Delete(_folder, true);

    [Fact]
    public async Task AnAudioDeviceLogLandsInTheZipUnderItsCleanedName()
    {
        var zipPath = Path.Combine(_folder, "logs.zip");
        var hidPath = @"\\?\hid#vid_1ff7&pid_040f&mi_03#7&1&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}";
        var reports = new List<double>();

        var builder = new AsyncZipBuilder(zipPath);
        var exported = await LogExportHandler.Instance.ExportDeviceLogsAsync(builder, "Bar/Mic", hidPath, "Audio", new SynchronousProgress(reports));
        var unknownType = await LogExportHandler.Instance.ExportDeviceLogsAsync(builder, "Bar/Mic", hidPath, "Printer", new SynchronousProgress([]));
        await builder.CompleteAsync();

        Assert.True(exported.Success, exported.ErrorMessage);
        Assert.False(unknownType.Success);
        Assert.Equal(1d, reports[^1], 9);
        using var zip = ZipFile.OpenRead(zipPath);
        var entry = Assert.Single(zip.Entries);
        Assert.Equal("Bar_Mic_Audio.log", entry.FullName);
        using var reader = new StreamReader(entry.Open());
        Assert.Contains("export log", reader.ReadToEnd());
    }
}
