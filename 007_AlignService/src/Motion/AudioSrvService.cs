using System.Diagnostics;
using System.ServiceProcess;
using UC.Common.Logging;

namespace Align.Service.Motion;

/// <summary>
/// Provides a monitoring service for managing the "Audiosrv" Windows service, including automatic start and failure
/// detection.
/// </summary>
/// <remarks>AudioSrvService implements the IAlignService interface and offers singleton access through the
/// Instance property. It periodically monitors the status of the Audiosrv service and attempts to restart it if it is
/// found to be stopped. The service maintains a background monitoring task that can be started and stopped as needed.
/// Use this service to automate recovery of the Audiosrv service in environments where audio service reliability is
/// critical.</remarks>
public class AudioSrvService : IAlignService
{
    public static readonly AudioSrvService Instance = new();
    private const string ServiceName = "Audiosrv";
    private const int CheckIntervalSeconds = 30; // 检查间隔（秒）
    private CancellationTokenSource? m_cancellationTokenSource;
    private Task? m_monitoringTask;

    private AudioSrvService()
    {
    }

    /// <summary>
    /// Monitors the status of the audio service asynchronously and performs recovery actions when needed.
    /// </summary>
    /// <remarks>This method continuously checks the audio service's status at fixed intervals until
    /// monitoring is cancelled. If the service is detected to have failed or be stopped, it automatically attempts to
    /// restart the service. The method handles and logs exceptions encountered during monitoring, ensuring that
    /// transient errors do not interrupt overall service monitoring. Monitoring can be stopped by signaling
    /// cancellation via the associated cancellation token.</remarks>
    /// <returns>A task that represents the asynchronous monitoring operation.</returns>
    private async Task MonitoringAudioSrvAsync()
    {
        // The token source is created inside the background task, so a Stop that runs before this
        // line finds it null and cancels nothing; the loop then keeps running.
        m_cancellationTokenSource = new CancellationTokenSource();

        try
        {
            Logger.Info("Start monitoring Audiosrv service status after 1min");
            // The first check waits one minute after Start; cancelling during this delay ends
            // monitoring through the OperationCanceledException handler below.
            await Task.Delay(TimeSpan.FromMinutes(1), m_cancellationTokenSource.Token);

            while (!m_cancellationTokenSource.Token.IsCancellationRequested)
            {
                try
                {
                    // Errors from a single check are logged here so that one failed check does not
                    // end the loop; only cancellation or an error outside this block stops
                    // monitoring.
                    await MonitorAudioServiceAsync();
                }
                catch (Exception ex)
                {
                    Logger.Error($"Error occurred while monitoring {ServiceName} service: {ex}");
                }

                // The next check begins at least 30 seconds after the previous one ends, and a
                // check can wait up to two minutes for the service, so the time between checks
                // varies.
                await Task.Delay(TimeSpan.FromSeconds(CheckIntervalSeconds), m_cancellationTokenSource.Token);
            }
        }
        catch (OperationCanceledException)
        {
            Logger.Info("Audiosrv service monitoring stopped");
        }
        catch (Exception ex)
        {
            Logger.Error($"{ServiceName} service monitoring exited with exception: {ex}");
        }
    }

    /// <summary>
    /// Monitors the status of a service and attempts to start or wait for it asynchronously as needed.
    /// </summary>
    /// <remarks>If the service is stopped or starting, this method will attempt to start or wait for the
    /// service to reach the running state. Any exceptions encountered while accessing or controlling the service are
    /// logged.</remarks>
    /// <returns>A task that represents the asynchronous operation.</returns>
    private async Task MonitorAudioServiceAsync()
    {
        try
        {
            using ServiceController service = new(ServiceName);

            Logger.Debug($"{ServiceName} service current status: {service.Status}");

            // Only Stopped and StartPending get a response; Paused, StopPending and the other
            // states are logged at debug level and left until the next check.
            if (service.Status == ServiceControllerStatus.Stopped)
            {
                Logger.Warn("Audiosrv service is stopped, trying to start...");
                await StartAudioServiceAsync(service);
            }
            else if (service.Status == ServiceControllerStatus.StartPending)
            {
                Logger.Info("Audiosrv service is starting, waiting for completion...");
                // A timeout is not reported here; if the service is still starting after two
                // minutes, the next check sees it again.
                await WaitForServiceStatusAsync(service, ServiceControllerStatus.Running, TimeSpan.FromMinutes(2));
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"Error checking {ServiceName} service status: {ex}");
        }
    }

    /// <summary>
    /// Starts the specified service asynchronously and waits for it to reach the running state.
    /// </summary>
    /// <remarks>If the service fails to start within the specified timeout, a warning is logged. Any
    /// exceptions that occur during startup are caught and logged as errors.</remarks>
    /// <param name="service">The service controller instance representing the service to start. Cannot be null.</param>
    /// <returns>A task that represents the asynchronous start operation.</returns>
    private async Task StartAudioServiceAsync(ServiceController service)
    {
        try
        {
            // Start throws if the service is already running or cannot be started; the catch below
            // logs the error, and the next check tries again.
            service.Start();
            Logger.Info("Start command sent to Audiosrv service");

            // 等待服务启动完成
            await WaitForServiceStatusAsync(service, ServiceControllerStatus.Running, TimeSpan.FromMinutes(2));

            // Status is the value read by the last Refresh in the wait loop, so this reports the
            // state at the moment the wait ended.
            if (service.Status == ServiceControllerStatus.Running)
                Logger.Info("Audiosrv service started successfully");
            else
                Logger.Warn($"{ServiceName} service start timeout, current status: {service.Status}");
        }
        catch (Exception ex)
        {
            Logger.Error($"Failed to start {ServiceName} service: {ex}");
        }
    }

    /// <summary>
    /// Waits asynchronously until the specified service reaches the target status or the timeout elapses.
    /// </summary>
    /// <remarks>This method polls the service status at regular intervals and does not guarantee
    /// immediate completion upon reaching the target status. If the timeout elapses before the service reaches the
    /// target status, the method returns without throwing an exception.</remarks>
    /// <param name="service">The service controller representing the service to monitor. Cannot be null.</param>
    /// <param name="targetStatus">The target status to wait for. The method completes when the service reaches this status.</param>
    /// <param name="timeout">The maximum duration to wait for the service to reach the target status. Must be a positive time span.</param>
    /// <returns>A task that represents the asynchronous wait operation.</returns>
    private async Task WaitForServiceStatusAsync(ServiceController service,
                                                 ServiceControllerStatus targetStatus,
                                                 TimeSpan timeout)
    {
        Stopwatch stopwatch = Stopwatch.StartNew();

        // Status is cached by ServiceController and changes only after Refresh, so the wait polls
        // once a second and refreshes after each delay. Example: a 2-minute timeout allows about
        // 120 polls.
        while (stopwatch.Elapsed < timeout && service.Status != targetStatus)
        {
            // This delay has no cancellation token, so Stop can take up to the two-minute timeout,
            // not its own 5-second wait, to stop a running wait.
            await Task.Delay(1000);
            service.Refresh();
        }

        stopwatch.Stop();
    }

    /// <summary>
    /// Determines whether a service with the specified name exists on the local system.
    /// </summary>
    /// <remarks>The search is case-insensitive. This method checks for the presence of a service using
    /// its name, not its display name.</remarks>
    /// <returns>true if a service with the specified name exists; otherwise, false.</returns>
    private bool IsSkyMendSvcExist()
    {
        try
        {
            // Returning false on error means a failed service enumeration still starts monitoring.
            return ServiceController.GetServices()
                            .Any(s => string.Equals(s.ServiceName, "SkyMendSvc", StringComparison.OrdinalIgnoreCase));
        }
        catch (Exception ex)
        {
            Logger.Error($"Error checking SkyMendSvc existence: {ex}");
            return false;
        }
    }

    /// <summary>
    /// Starts the Audio Service if it is not already running and no existing service handler is detected.
    /// </summary>
    /// <remarks>This method checks for the presence of an existing service handler before starting the
    /// Audio Service. If a handler is found, the method returns without starting a new instance.</remarks>
    public void Start()
    {
        // When SkyMendSvc is installed, no monitoring task is created, so Stop finds nothing to
        // cancel or wait for.
        if (IsSkyMendSvcExist())
        {
            Logger.Info("SkyMendSvc service exists, skipping audiosrv service");
            return;
        }

        Logger.Info("Audiosrv service start");
        m_monitoringTask = Task.Run(MonitoringAudioSrvAsync);
    }

    public void Stop()
    {
        Logger.Info("Audiosrv service stop");
        m_cancellationTokenSource?.Cancel();

        try
        {
            // Wait returns false after 5 seconds instead of throwing, so the token source can be
            // disposed while the task is still running.
            m_monitoringTask?.Wait(TimeSpan.FromSeconds(5));
        }
        catch (Exception ex)
        {
            Logger.Error($"Error stopping {ServiceName} service monitoring: {ex}");
        }

        // The field keeps pointing at the disposed source, and each Start replaces it with a new
        // one.
        m_cancellationTokenSource?.Dispose();
    }
}
