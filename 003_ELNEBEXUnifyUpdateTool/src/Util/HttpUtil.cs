using System.Net.Http;

namespace ELNEBEXUnifyUpdateTool.Util;

public static class HttpUtil
{
    private static readonly HttpClient Client = new() { Timeout = TimeSpan.FromMinutes(30) };

    /// <summary>
    /// The last path segment of the URL, or the fallback when the URL has none.
    /// </summary>
    public static string GetFileNameFromUrl(string url, string fallbackName)
    {
        if (Uri.TryCreate(url, UriKind.Absolute, out var uri))
        {
            var fileName = Path.GetFileName(Uri.UnescapeDataString(uri.AbsolutePath));
            if (!string.IsNullOrWhiteSpace(fileName) && fileName.IndexOfAny(Path.GetInvalidFileNameChars()) == -1)
            {
                return fileName;
            }
        }

        return fallbackName;
    }

    /// <summary>
    /// The response body, or null on a failed request.
    /// </summary>
    public static async Task<string?> GetStringAsync(string url)
    {
        try
        {
            using var response = await Client.GetAsync(url);
            if (!response.IsSuccessStatusCode)
            {
                Logger.Logger.Error($"GET {url} failed: {(int)response.StatusCode}");
                return null;
            }

            return await response.Content.ReadAsStringAsync();
        }
        catch (Exception ex)
        {
            Logger.Logger.Error($"GET {url} error: {ex.Message}");
            return null;
        }
    }

    /// <summary>
    /// Downloads to filePath, reporting percent (0..100) when the length is known. A file whose
    /// MD5 differs from expectedMd5 (any case) is deleted and false returned.
    /// </summary>
    public static async Task<bool> DownloadFileAsync(string url, string filePath, Action<double>? progress, string? expectedMd5)
    {
        try
        {
            using (var response = await Client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
            {
                if (!response.IsSuccessStatusCode)
                {
                    Logger.Logger.Error($"Download {url} failed: {(int)response.StatusCode}");
                    return false;
                }

                var total = response.Content.Headers.ContentLength ?? 0;
                await using var source = await response.Content.ReadAsStreamAsync();
                await using var target = File.Create(filePath);
                var buffer = new byte[81920];
                long received = 0;
                int read;
                while ((read = await source.ReadAsync(buffer)) > 0)
                {
                    await target.WriteAsync(buffer.AsMemory(0, read));
                    received += read;
                    if (total > 0)
                    {
                        progress?.Invoke(received * 100d / total);
                    }
                }
            }

            if (!string.IsNullOrWhiteSpace(expectedMd5))
            {
                var md5 = Md5Util.ComputeFileMd5(filePath);
                if (!expectedMd5.Equals(md5, StringComparison.OrdinalIgnoreCase))
                {
                    Logger.Logger.Error($"MD5 mismatch for {filePath}: expected {expectedMd5}, got {md5}");
                    File.Delete(filePath);
                    return false;
                }
            }

            return true;
        }
        catch (Exception ex)
        {
            Logger.Logger.Error($"Download {url} error: {ex.Message}");
            return false;
        }
    }
}
