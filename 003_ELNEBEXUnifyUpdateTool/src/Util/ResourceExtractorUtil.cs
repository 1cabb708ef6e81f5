/*
 * Copies every manifest resource embedded in the running assembly to a file under targetRoot. Each
 * resource name becomes a relative path with both slash kinds turned into the platform separator,
 * and missing directories are created. An existing file is kept when its length equals the
 * resource's and overwritten otherwise; a missing file is created. An error on one resource is
 * logged and the loop moves on. An error outside the loop ends the whole extraction, and nothing
 * is thrown to the caller.
 */
using System;
using System.IO;
using System.Reflection;

namespace ELNEBEXUnifyUpdateTool.Util;

public class ResourceExtractorUtil
{
    public static void ExtractResources(string targetRoot)
    {
        try
        {
            var assembly = Assembly.GetExecutingAssembly();
            var resourceNames = assembly.GetManifestResourceNames();

            foreach (var resourceName in resourceNames)
            {
                Logger.Logger.Info(
                    $"Resource name: {resourceName} is a ThirdParty resource, extract");
                // For example, a name "Tools/a.dll" becomes "Tools\a.dll" on Windows. A name
                // without slashes is written directly into targetRoot.
                var relativePath = resourceName
                    .Replace('\\', Path.DirectorySeparatorChar)
                    .Replace('/', Path.DirectorySeparatorChar);

                // 如果路径是根路径，就去掉开头的分隔符
                if (Path.IsPathRooted(relativePath))
                {
                    relativePath = relativePath.TrimStart(Path.DirectorySeparatorChar);
                }

                var outputPath = Path.Combine(targetRoot, relativePath);
                Directory.CreateDirectory(Path.GetDirectoryName(outputPath)!);

                try
                {
                    if (File.Exists(outputPath))
                    {
                        using var fs = assembly.GetManifestResourceStream(resourceName);
                        //PART1: if file exist and same length, skip
                        var fileInfo = new FileInfo(outputPath);
                        // Files are compared only by length, so a file that differs in content but
                        // has the same size is kept.
                        if (fileInfo.Length == fs.Length)
                        {
                            Logger.Logger.Info(
                                $"Resource name: {resourceName} is the same as the file, skip");
                            continue;
                        }

                        //PART2: if file exist and different length, overwrite
                        Logger.Logger.Info(
                            $"Resource name: {resourceName} is different from the file, overwrite");
                        // File.Create truncates an existing file, so the resource replaces it in
                        // full.
                        using (var fl= File.Create(outputPath))
                        {
                            fs.CopyTo(fl);
                        }
                    }
                    else
                    {
                        //PART3: if file not exist, create
                        Logger.Logger.Info(
                            $"Resource name: {resourceName} is not exist, create");
                        using var resourceStream = assembly.GetManifestResourceStream(resourceName);
                        using var file = File.Create(outputPath);
                        resourceStream!.CopyTo(file);
                    }

                }
                catch (Exception ex)
                {
                    // Caught per resource, so one failed file does not stop the rest.
                    Logger.Logger.Error($"Error extracting resource: {ex.Message}");
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Logger.Error($"Error extracting resources: {ex.Message}");
        }
    }
}
