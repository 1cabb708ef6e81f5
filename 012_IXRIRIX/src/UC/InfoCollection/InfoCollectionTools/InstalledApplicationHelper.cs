using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;
using UC.Common.Logging;
using UC.InfoCollection.Models;
using Windows.ApplicationModel;
using Windows.Management.Deployment;
using Windows.System;

namespace UC.InfoCollection.InfoCollectionTools;

/// <summary>
/// Collects installed-application records from the Uninstall registry keys and, on request, from
/// store packages.
/// </summary>
internal static class InstalledApplicationHelper
{
    /// <summary>
    /// Returns null, not a partial list, if anything throws; store packages are only listed when
    /// includeUwp is true.
    /// </summary>
    public static IReadOnlyList<InstalledApplication>? GetInstalledApplications(bool includeUwp = false)
    {
        try
        {
            var results = new List<InstalledApplication>();
            // The registry sequence is lazy, so its errors surface here inside AddRange and are
            // caught below.
            results.AddRange(GetRegistryInstalledApplications());
            if (includeUwp)
                results.AddRange(GetUwpInstalledApplications());

            return results;
        }
        catch (Exception ex)
        {
            Logger.Warn($"Failed to get installed applications.{ex}");
            return null;
        }
    }

    /// <summary>
    /// Walks every hive and view pair, so a program registered in both views is yielded twice.
    /// </summary>
    private static IEnumerable<InstalledApplication> GetRegistryInstalledApplications() // This method is mainly used to obtain information about the installation of other software.
    {
        // A 32-bit OS has no 64-bit view, so only the 32-bit view is queried there.
        var registryHives = Environment.Is64BitOperatingSystem
            ? new (RegistryHive Hive, RegistryView View)[]
            {
                (RegistryHive.LocalMachine, RegistryView.Registry64), // 64-bit programs from HKLM
                (RegistryHive.LocalMachine, RegistryView.Registry32), // 32-bit programs from HKLM (Wow6432Node)
                (RegistryHive.Users, RegistryView.Registry64),        // User-specific 64-bit programs
                (RegistryHive.Users, RegistryView.Registry32) // User-specific 32-bit programs(Wow6432Node)
            }
            : new (RegistryHive Hive, RegistryView View)[]
            {
                (RegistryHive.LocalMachine, RegistryView.Registry32), // 32-bit programs from HKLM
                (RegistryHive.Users, RegistryView.Registry32)         // User-specific 32-bit programs
            };

        foreach (var (hive, view) in registryHives)
        {
            using var baseKey = RegistryKey.OpenBaseKey(hive, view);
            const string uninstallKeyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            // HKEY_USERS holds one subkey per loaded profile (its SID), each with its own Uninstall key.
            IEnumerable<string> uninstallPaths = hive == RegistryHive.Users
                ? baseKey.GetSubKeyNames().Select(sid => $@"{sid}\{uninstallKeyPath}")
                : [uninstallKeyPath];

            foreach (var uninstallPath in uninstallPaths)
            {
                using var key = baseKey.OpenSubKey(uninstallPath);

                // A hive or profile without an Uninstall key is skipped, not treated as an error.
                if (key == null) continue;

                foreach (var subkeyName in key.GetSubKeyNames())
                {
                    using var subkey = key.OpenSubKey(subkeyName);
                    if (subkey == null) continue;

                    // Entries without a DisplayName come back null and are dropped.
                    var insApp = Get(subkey);
                    if (insApp != null)
                        yield return insApp;
                }
            }
        }
    }

    /// <summary>
    /// Lists every package the package manager finds and maps it to the shared record.
    /// </summary>
    private static IEnumerable<InstalledApplication> GetUwpInstalledApplications()
    {
        var packageManager = new PackageManager();
        var packages = packageManager.FindPackages();

        foreach (var pkg in packages)
        {
            // Falls back to the package identity name when DisplayName is empty; the version is
            // joined as Major.Minor.Build.Revision.
            var insApp = new InstalledApplication
            {
                Name = string.IsNullOrEmpty(pkg.DisplayName) ? pkg.Id.Name : pkg.DisplayName,
                Version =
                    $"{pkg.Id.Version.Major}.{pkg.Id.Version.Minor}.{pkg.Id.Version.Build}.{pkg.Id.Version.Revision}",
                Publisher = pkg.Id.Publisher,
                IsUwp = true,
                Is64Bit = pkg.Id.Architecture == ProcessorArchitecture.X64 ||
                          pkg.Id.Architecture == ProcessorArchitecture.Arm64,
                // Windows.ApplicationModel.PackageSignatureKind
                SignatureKind = pkg.SignatureKind.ToString()
            };

            yield return insApp;
        }
    }

    /// <summary>
    /// Returns null for a missing path or an unexpected error, and an empty array when the file
    /// carries no signature.
    /// </summary>
    private static string[]? GetExecuteFileSign(string? path)
    {
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
            return null;

        try
        {
            // The signer's certificate of the file's Authenticode signature; an unsigned file
            // throws CryptographicException.
            // X509CertificateLoader has no loader for the signer of a signed file.
#pragma warning disable SYSLIB0057
            var certificate = X509Certificate.CreateFromSignedFile(path);
#pragma warning restore SYSLIB0057

            return [certificate.ToString()];
        }
        catch (CryptographicException)
        {
            return [];
        }
        catch (Exception ex)
        {
            Logger.Warn($"Error getting certificate hash.{ex}");
        }

        return null;
    }

    /// <summary>
    /// Tries DisplayIcon first, then InstallLocation plus DisplayName, and returns only a path that
    /// exists.
    /// </summary>
    private static string? TryGetInstallPath(RegistryKey uninstallKey)
    {
        // Checking DisplayIcon / 解析 DisplayIcon
        string? appPath = uninstallKey.GetStringValue("DisplayIcon")?
            .Replace("\"", "")
            .Split(",")[0];

        // Return file path if exists
        if (!string.IsNullOrEmpty(appPath) && File.Exists(appPath))
        {
            // DisplayIcon may point at an icon or DLL, so only an .exe is accepted from it.
            var ext = Path.GetExtension(appPath);
            if (!string.IsNullOrEmpty(ext) && ext.ToLower().Equals(".exe"))
                return appPath;
        }

        // Checking InstallLocation & DisplayName / 检查 InstallLocation 和 DisplayName
        string? installPath = uninstallKey.GetStringValue("InstallLocation");
        string? displayName = uninstallKey.GetStringValue("DisplayName");

        if (!string.IsNullOrEmpty(installPath) && !string.IsNullOrEmpty(displayName))
        {
            // Path.GetFileName keeps only the last segment of DisplayName, e.g. "App" under
            // "C:\Tools" gives "C:\Tools\App.exe".
            string exePath = Path.Join(installPath, Path.GetFileName(displayName) + ".exe");
            if (File.Exists(exePath))
                return exePath;
        }

        // No installation path found / 未找到安装路径
        return null;
    }

    /// <summary>
    /// Builds one record from an Uninstall subkey, or null when DisplayName is missing or empty.
    /// </summary>
    internal static InstalledApplication? Get(
        RegistryKey subkey)
    {
        // Non-string values read as null through the "as" cast.
        var installedAppName = subkey.GetValue("DisplayName") as string;
        if (string.IsNullOrEmpty(installedAppName))
            return null;

        var exePath = TryGetInstallPath(subkey);

        var installedApp = new InstalledApplication
        {
            Name = installedAppName,
            Version = subkey.GetValue("DisplayVersion") as string,
            Publisher = subkey.GetValue("Publisher") as string,
            IsSystemComponent = subkey.GetValue("SystemComponent") is int v && v == 1,
            ExecutablePath = exePath,
            X509S = GetExecuteFileSign(exePath),
            Is64Bit = subkey.View == RegistryView.Registry64
        };
        return installedApp;
    }
}
