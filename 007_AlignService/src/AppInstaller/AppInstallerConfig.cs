/*
 * Declares a fixed list of three application entries, each pairing a braced GUID product key with
 * a target version, an installer file name that repeats that version, and empty install arguments.
 */
namespace Align.Service.AppInstaller;

/// <summary>
/// Each property starts as string.Empty, so an entry built without setting one holds an empty
/// string rather than null.
/// </summary>
public class AppInstallInfo
{
    public string ProductKey { get; set; } = string.Empty;
    public string TargetVersion { get; set; } = string.Empty;
    public string InstallerFileName { get; set; } = string.Empty;
    public string InstallArguments { get; set; } = string.Empty;
}

public static class AppInstallerConfig
{
    /// <summary>
    /// Being static readonly fixes only the list reference; callers can still add, remove or change
    /// entries through their public setters.
    /// </summary>
    public static readonly List<AppInstallInfo> TargetApps =
    [
        new AppInstallInfo
        {
            ProductKey = @"{798edd67-9480-4f56-a645-f80ac6e5ef5f}",
            TargetVersion = "1.0.9.51",
            InstallerFileName = @"szGuarderSetup_1.0.9.51.exe",
            InstallArguments = ""
        },
        new AppInstallInfo
        {
            ProductKey = @"{61069e85-6105-4859-a799-e22fe077d4ee}",
            TargetVersion = "1.0.0.33",
            InstallerFileName = @"notice_serviceSetup_1.0.0.33.exe",
            InstallArguments = ""
        },
        new AppInstallInfo
        {
            ProductKey = @"{c6c91f85-3f74-4c25-8304-6f246f4f6a0c}",
            TargetVersion = "3.4.1.23",
            InstallerFileName = @"UdiServerSetup_3.4.1.23.exe",
            InstallArguments = ""
        }
    ];
}
