using System.IO.Compression;
using UC.Common.Logging;

namespace UC.InfoCollection;

/// <summary>
/// Zips every file under a folder, including subfolders; files that cannot be read are logged and
/// skipped.
/// </summary>
internal static class ZipFileHelper
{
    public static async Task CreateFromDirectory(string sourceDirectoryName, string destinationFileName, CompressionLevel compressionLevel, bool includeBaseDirectory)
    {
        // The file is created or overwritten and closed once the archive has been written.
        await using var destinationStream = File.Create(destinationFileName);
        await CreateFromDirectory(sourceDirectoryName, destinationStream, compressionLevel, includeBaseDirectory);
    }

    public static async Task CreateFromDirectory(string sourceDirectoryName, Stream destinationStream, CompressionLevel compressionLevel, bool includeBaseDirectory)
    {
        if (!Directory.Exists(sourceDirectoryName))
            throw new DirectoryNotFoundException($"Source directory '{sourceDirectoryName}' does not exist.");

        // With the base directory included, entry paths start with the folder's own name, because
        // they are taken relative to its parent.
        string basePath = includeBaseDirectory
            ? Path.GetDirectoryName(sourceDirectoryName)!
            : sourceDirectoryName;

        // leaveOpen keeps the caller's stream usable; disposing the archive still writes the
        // central directory into it.
        using var zipArchive = new ZipArchive(destinationStream, ZipArchiveMode.Create, leaveOpen: true);

        foreach (string filePath in Directory.EnumerateFiles(sourceDirectoryName, "*", SearchOption.AllDirectories))
        {
            string relativePath = Path.GetRelativePath(basePath, filePath);

            try
            {
                var entry = zipArchive.CreateEntry(relativePath, compressionLevel);
                await using var entryStream = entry.Open();
                // FileShare.Read lets files that others hold open for reading be copied, while
                // writers block the open.
                await using var fileStream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                await fileStream.CopyToAsync(entryStream);
            }
            catch (Exception ex)
            {
                Logger.Warn($"Failed to add file '{filePath}' to zip archive: {ex.Message}");
                // 继续处理其他文件，不中断整个过程
            }
        }
    }
}
