using System.Security.Cryptography;

namespace ELNEBEXUnifyUpdateTool.Util;

public static class Md5Util
{
    /// <summary>
    /// Lower-case hex MD5 of the file, or null when it cannot be read.
    /// </summary>
    public static string? ComputeFileMd5(string filePath)
    {
        try
        {
            using var stream = File.OpenRead(filePath);
            return Convert.ToHexStringLower(MD5.HashData(stream));
        }
        catch (Exception ex)
        {
            Logger.Logger.Error($"Error computing MD5 of {filePath}: {ex.Message}");
            return null;
        }
    }
}
