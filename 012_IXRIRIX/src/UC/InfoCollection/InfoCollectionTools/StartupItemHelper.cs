using Microsoft.Win32;
using UC.Common.Logging;
using UC.InfoCollection.Models;

namespace UC.InfoCollection.InfoCollectionTools;

/// <summary>
/// Lists the programs Windows starts at sign-in: the Run registry keys and the Startup folders.
/// </summary>
internal static class StartupItemHelper
{
    private const string RunKeyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";

    /// <summary>
    /// User items come from the current user's Run key and Startup folder; machine items from the
    /// machine's Run key (both registry views on a 64-bit OS) and the common Startup folder. Null
    /// when the registry cannot be read.
    /// </summary>
    public static StartupItemInfo? GetStartupItems()
    {
        try
        {
            RegistryView[] machineViews = Environment.Is64BitOperatingSystem
                ? [RegistryView.Registry64, RegistryView.Registry32]
                : [RegistryView.Registry32];

            return new StartupItemInfo
            {
                UserStartupItems =
                [
                    .. GetRunKeyItems(RegistryHive.CurrentUser, RegistryView.Default),
                    .. GetFolderItems(Environment.SpecialFolder.Startup),
                ],
                MachineStartupItems =
                [
                    .. machineViews.SelectMany(view => GetRunKeyItems(RegistryHive.LocalMachine, view)),
                    .. GetFolderItems(Environment.SpecialFolder.CommonStartup),
                ],
            };
        }
        catch (Exception ex)
        {
            Logger.Warn($"Failed to get startup items.{ex}");
            return null;
        }
    }

    /// <summary>
    /// One item per value of the Run key: the value name and the command line it holds.
    /// </summary>
    private static List<StartupItem> GetRunKeyItems(RegistryHive hive, RegistryView view)
    {
        using var baseKey = RegistryKey.OpenBaseKey(hive, view);
        using var key = baseKey.OpenSubKey(RunKeyPath);
        if (key == null)
        {
            return [];
        }

        return key.GetValueNames()
            .Select(name => new StartupItem { Name = name, Path = key.GetValue(name)?.ToString() })
            .ToList();
    }

    /// <summary>
    /// One item per file (usually a shortcut) in the folder; the folder's desktop.ini is not an item.
    /// </summary>
    private static List<StartupItem> GetFolderItems(Environment.SpecialFolder specialFolder)
    {
        var folder = Environment.GetFolderPath(specialFolder);
        if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
        {
            return [];
        }

        return Directory.EnumerateFiles(folder)
            .Where(file => !Path.GetFileName(file).Equals("desktop.ini", StringComparison.OrdinalIgnoreCase))
            .Select(file => new StartupItem { Name = Path.GetFileNameWithoutExtension(file), Path = file })
            .ToList();
    }
}
