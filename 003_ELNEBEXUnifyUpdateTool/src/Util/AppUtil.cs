using Microsoft.Win32;

namespace ELNEBEXUnifyUpdateTool.Util;

using Logger = ELNEBEXUnifyUpdateTool.Logger.Logger;

public static class AppUtil
{
    private const string UNINSTALL_KEY_32 = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
    /// <summary>
    /// Despite the names, the key under WOW6432Node holds 32-bit uninstall entries, while
    /// UNINSTALL_KEY_32 is the native 64-bit location.
    /// </summary>
    private const string UNINSTALL_KEY_64 = @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall";

    /// <summary>
    /// Finds an application in the Windows registry by its GUID key
    /// </summary>
    /// <param name="appKey">The GUID key of the application to find</param>
    /// <returns>AppInfo object containing name and version if found, null otherwise</returns>
    public static AppInfo? FindAppByKey(string appKey)
    {
        if (string.IsNullOrWhiteSpace(appKey))
        {
            Logger.Error("AppKey is empty");
            return null;
        }

        try
        {
            Logger.Info($"Searching for app: {appKey}");

            // Search in 64-bit registry path first
            AppInfo? appInfo = GetAppFromRegistryPath(RegistryHive.LocalMachine, UNINSTALL_KEY_64, appKey);
            if (appInfo != null)
            {
                Logger.Info($"Found app in 64-bit registry: {appInfo.Name}, version: {appInfo.Version}");
                return appInfo;
            }

            // Search in 32-bit registry path
            appInfo = GetAppFromRegistryPath(RegistryHive.LocalMachine, UNINSTALL_KEY_32, appKey);
            if (appInfo != null)
            {
                Logger.Info($"Found app in 32-bit registry: {appInfo.Name}, version: {appInfo.Version}");
                return appInfo;
            }

            Logger.Error($"App not found: {appKey}");
            return null;
        }
        catch (Exception ex)
        {
            Logger.Error($"Error searching for app: {ex.Message}");
            return null;
        }
    }

    /// <summary>
    /// Gets application info from a specific registry path
    /// </summary>
    private static AppInfo? GetAppFromRegistryPath(RegistryHive hive, string basePath, string appKey)
    {
        try
        {
            // appKey is placed directly into the path, so it must be the exact subkey name; lookup
            // here is case-insensitive under registry rules.
            string keyPath = $"{basePath}\\{appKey}";
            Logger.Info($"Checking registry path: {keyPath}");

            using RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, RegistryView.Registry64);
            using RegistryKey? appKeySubKey = baseKey.OpenSubKey(keyPath);

            if (appKeySubKey == null)
            {
                Logger.Info($"Registry path does not exist: {keyPath}");
                return null;
            }

            // Get application name
            string? name = appKeySubKey.GetValue("DisplayName")?.ToString();

            // Get application version
            string version = appKeySubKey.GetValue("DisplayVersion")?.ToString() ?? string.Empty;

            // An entry lacking either DisplayName or DisplayVersion counts as not found, and the
            // caller then tries the other location.
            if (string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(version))
            {
                Logger.Error($"No DisplayName or DisplayVersion found in registry path: {keyPath}");
                return null;
            }

            return new AppInfo { Name = name, Version = version, };
        }
        catch (Exception ex)
        {
            // Registry errors such as access denied are logged and treated as not found, so the
            // search moves on to the next path.
            Logger.Error($"Error getting app from registry path {basePath}\\{appKey}: {ex.Message}");
            return null;
        }
    }

    /// <summary>
    /// Gets the version of an application by its GUID key
    /// </summary>
    /// <param name="appKey">The GUID key of the application</param>
    /// <returns>Application version if found, null otherwise</returns>
    public static string? GetAppVersion(string appKey)
    {
        // Returns null both when the app is missing and when the lookup fails.
        AppInfo? appInfo = FindAppByKey(appKey);
        return appInfo?.Version;
    }

    /// <summary>
    /// Checks if a specific application version is installed
    /// </summary>
    /// <param name="appKey">The GUID key of the application to check</param>
    /// <param name="version">The expected version</param>
    /// <returns>True if the application with specified version is installed, false otherwise</returns>
    public static bool CheckAppVersion(string appKey, string version)
    {
        // Empty or whitespace arguments give false without a registry search.
        if (string.IsNullOrWhiteSpace(appKey) || string.IsNullOrWhiteSpace(version))
        {
            return false;
        }

        try
        {
            AppInfo? appInfo = FindAppByKey(appKey);
            if (appInfo == null)
            {
                return false;
            }

            // Versions are compared as plain strings, ignoring case: "1.2" does not match "1.2.0".
            bool match = appInfo.Version.Equals(version, StringComparison.OrdinalIgnoreCase);
            Logger.Info($"App version check: {appKey} v{version} - {(match ? "matched" : "not matched")}");
            return match;
        }
        catch (Exception ex)
        {
            Logger.Error($"Error checking app version: {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// Application information structure
    /// </summary>
    public class AppInfo
    {
        public string Name { get; set; } = string.Empty;

        public string Version { get; set; } = string.Empty;
    }
}
