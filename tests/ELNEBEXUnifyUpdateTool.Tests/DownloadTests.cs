using System.Security.Cryptography;
using ELNEBEXUnifyUpdateTool.Dto;
using ELNEBEXUnifyUpdateTool.Update;
using ELNEBEXUnifyUpdateTool.Util;

namespace ELNEBEXUnifyUpdateTool.Tests;

public class DownloadTests
{
    private static readonly byte[] Payload = Enumerable.Range(0, 300_000).Select(i => (byte)i).ToArray();
    private static readonly string PayloadMd5 = Convert.ToHexString(MD5.HashData(Payload));

    [Fact]
    public async Task DownloadReportsProgressAndChecksMd5()
    {
        using var server = new LocalServer(Payload);
        var path = Path.GetTempFileName();
        var progress = new List<double>();

        Assert.True(await HttpUtil.DownloadFileAsync(server.BaseUrl + "/pkg/setup.exe", path, progress.Add, PayloadMd5));
        Assert.Equal(Payload, File.ReadAllBytes(path));
        Assert.Equal(100, progress.Last());

        Assert.False(await HttpUtil.DownloadFileAsync(server.BaseUrl + "/pkg/setup.exe", path, null, "00112233445566778899aabbccddeeff"));
        Assert.False(File.Exists(path));
    }

    [Fact]
    public void FileNameComesFromTheUrlPath()
    {
        Assert.Equal("setup 1.exe", HttpUtil.GetFileNameFromUrl("http://h/a/setup%201.exe?x=1", "key_1.0"));
        Assert.Equal("key_1.0", HttpUtil.GetFileNameFromUrl("http://h/", "key_1.0"));
    }

    [Fact]
    public async Task PrepareReusesACachedFileWithTheSameMd5()
    {
        using var server = new LocalServer(Payload);
        var cache = Directory.CreateTempSubdirectory().FullName;
        var cached = Path.Combine(cache, "old-name.exe");
        File.WriteAllBytes(cached, Payload);
        var service = new CacheAppUpdate(cache);

        Assert.Equal(cached, await service.PrepareAsync(server.BaseUrl + "/setup.exe", PayloadMd5.ToLowerInvariant()));
        Assert.Empty(server.Requests);

        File.WriteAllText(cached, "stale");
        Assert.Equal(Path.Combine(cache, "setup.exe"), await service.PrepareAsync(server.BaseUrl + "/setup.exe", PayloadMd5));
        Assert.Equal(["setup.exe"], Directory.GetFiles(cache).Select(Path.GetFileName));
        Directory.Delete(cache, true);
    }

    [Fact]
    public async Task OtaCheckSendsKeyVersionPlatformAndMac()
    {
        using var server = new LocalServer("""{"hasUpdate":true,"versionCode":"2.0"}"""u8.ToArray());
        Environment.SetEnvironmentVariable("ELNEBEX_OTA_HOST", server.BaseUrl);

        var info = await OtaUtil.CheckUpdateAsync("ota key", "1.0 beta", "android_rom");

        var query = System.Web.HttpUtility.ParseQueryString(server.Requests.Single().Query);
        Assert.Equal("/api/v1/update", server.Requests.Single().AbsolutePath);
        Assert.Equal(("ota key", "1.0 beta", "android_rom", NetworkUtil.GetPhysicalMacAddress()),
                     (query["appKey"], query["versionCode"], query["platform"], query["deviceMac"]));
        Assert.Equal("2.0", info!.VersionCode);
        Assert.Null(await OtaUtil.CheckUpdateAsync("ota key", " "));
        Assert.Single(server.Requests);
    }

    private sealed class CacheAppUpdate(string cacheDirectory)
        : AppUpdateService(new CustomConfig { Type = CustomConfig.UpdateType.App, AppKey = "a", OtaKey = "o", Version = "1" }, null!)
    {
        protected override string GetCacheDirectory() => cacheDirectory;

        public Task<string?> PrepareAsync(string url, string md5)
        {
            m_updateInfo = new UpdateInfo { HasUpdate = true, VersionCode = "2", DownloadUrl = url, FileMd5 = md5 };
            return PrepareUpdateAsync();
        }
    }
}
