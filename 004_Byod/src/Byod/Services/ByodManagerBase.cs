using Byod.Utils;
using Byod.Windows;
using UC.Audio;
using UC.Byod;
using UC.Camera;
using UC.Common.Logging;

namespace Byod.Services;

/// <summary>
/// Base class for BYOD managers that defines common interfaces and properties
/// Serves as the foundation for platform-specific manager implementations
/// </summary>
public abstract class ByodManagerBase : IDisposable
{
    /// <summary>
    /// Lazy-initialized singleton instance
    /// Determines appropriate implementation based on platform
    /// </summary>
    private static readonly Lazy<ByodManagerBase> _instance = new(() =>
    {
        // The concrete type is chosen once, on first access to Instance, so the platform check in
        // SystemHelper.IsIfpDevice is never re-evaluated for the life of the process.
        ByodManagerBase instance = SystemHelper.IsIfpDevice
            ? new IfpByodManager()
            : new BarByodManager();
        // Runs inside the Lazy factory, so this line is logged only once even if several threads
        // read Instance at the same time.
        Logger.Info($"ByodManager instance created: {instance.GetType().Name}");
        return instance;
    });

    /// <summary>
    /// Gets the singleton instance of the appropriate manager type
    /// </summary>
    public static ByodManagerBase Instance => _instance.Value;

    /// <summary>
    /// Initializes the BYOD manager
    /// Sets up device monitoring and state
    /// </summary>
    public abstract Task InitializeAsync();

    /// <summary>
    /// Handles enter BYOD request event
    /// Determines appropriate action based on platform
    /// </summary>
    public abstract Task HandleEnterByodRequestAsync();

    /// <summary>
    /// Handles leave BYOD request event
    /// Terminates BYOD session and restores normal operation
    /// </summary>
    public abstract Task HandleLeaveByodRequestAsync();

    /// <summary>
    /// Unified BYOD entry for both BAR and IFP platforms
    /// Enter BYOD and replace native applications with BYOD interface
    /// </summary>
    public abstract Task HandleEnterByodAsync(Action<string>? onError = null);

    /// <summary>
    /// Disposes resources and unregisters event handlers
    /// </summary>
    public abstract void Dispose();
}
