using System.Diagnostics;
using Microsoft.Win32;
using UC.Common.Logging;

namespace Align.Service.AppInstaller;

/// <summary>
/// Keeps the companion apps of <see cref="AppInstallerConfig.TargetApps"/> installed at their target
/// versions: an app whose uninstall entry is missing, or older than the target, gets its installer run
/// with its arguments. The installers ship beside the service executable.
/// </summary>
public class AppInstallerService : IAlignService
{
    public static readonly AppInstallerService Instance = new();

    private const string UninstallKeyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

    private CancellationTokenSource? m_cancellationTokenSource;

    private AppInstallerService()
    {
    }

    public void Start()
    {
        Logger.Info("App installer service start");
        m_cancellationTokenSource = new CancellationTokenSource();
        var token = m_cancellationTokenSource.Token;
        // Installing runs in the background so Start returns before any installer finishes.
        _ = Task.Run(() => InstallApps(token));
    }

    public void Stop()
    {
        Logger.Info("App installer service stop");
        // An installer already running is left to finish; only the apps after it are skipped.
        m_cancellationTokenSource?.Cancel();
    }

    private void InstallApps(CancellationToken token)
    {
        foreach (var app in AppInstallerConfig.TargetApps)
        {
            if (token.IsCancellationRequested)
            {
                return;
            }

            try
            {
                InstallApp(app);
            }
            catch (Exception ex)
            {
                Logger.Error($"Install {app.InstallerFileName} error: {ex}");
            }
        }
    }

    private static void InstallApp(AppInstallInfo app)
    {
        var installed = GetInstalledVersion(app.ProductKey);
        var target = Version.Parse(app.TargetVersion);
        Logger.Info($"App {app.ProductKey} installed version: {installed?.ToString() ?? "none"}, target version: {target}");
        if (installed != null && installed >= target)
        {
            return;
        }

        var installerPath = Path.Combine(AppContext.BaseDirectory, app.InstallerFileName);
        if (!File.Exists(installerPath))
        {
            Logger.Error($"Installer not found: {installerPath}");
            return;
        }

        Logger.Info($"Run installer: {installerPath} {app.InstallArguments}");
        using var process = Process.Start(installerPath, app.InstallArguments);
        process.WaitForExit();
        Logger.Info($"Installer {app.InstallerFileName} exit code: {process.ExitCode}");
    }

    /// <summary>
    /// Reads DisplayVersion from the app's uninstall entry, named after the product key, or after the
    /// key with the "_is1" suffix that Inno Setup adds, in the 64-bit and then the 32-bit registry view.
    /// </summary>
    private static Version? GetInstalledVersion(string productKey)
    {
        foreach (var view in new[] { RegistryView.Registry64, RegistryView.Registry32 })
        {
            using var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view);
            foreach (var name in new[] { productKey, productKey + "_is1" })
            {
                using var key = baseKey.OpenSubKey($@"{UninstallKeyPath}\{name}");
                if (key?.GetValue("DisplayVersion") is string text && Version.TryParse(text, out var version))
                {
                    return version;
                }
            }
        }

        return null;
    }
}
