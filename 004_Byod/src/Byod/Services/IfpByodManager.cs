using Byod.Services.TeamsDetection;
using Byod.Utils;
using Byod.Windows;
using UC.Byod;
using UC.Common.Logging;
using UC.Model.Byod;

namespace Byod.Services;

/// <summary>
/// BYOD manager for IFP platform
/// Uses ModalWindow instead of ByodCoverWindow
/// </summary>
public class IfpByodManager : ByodManagerBase
{
    /// <summary>
    /// Guards InitializeAsync against a second call, which would otherwise add the event handlers
    /// twice and fire every window update twice.
    /// </summary>
    private bool _isInitialized;
    private readonly ConfigurationService _configService = ConfigurationService.Instance;

    // Cached device ingest status - these are updated via hardware event notifications
    private bool _cachedUsbIngested;
    /// <summary>
    /// The previous-value fields let the update logic act on edges (started or stopped) rather than
    /// on levels, so a repeated event with the same value does not reopen or reclose windows.
    /// </summary>
    private bool _cachedStreamIngested;
    private bool _previousStreamIngested;
    private bool _cachedWirelessDongleIngested;
    private bool _cachedPcIngested;
    private bool _previousPcIngested;

    public IfpByodManager()
    {
        Logger.Info("IfpByodManager created");
    }

    /// <summary>
    /// Initializes the IFP BYOD manager
    /// Subscribes to hardware ingest change events for real-time device state updates
    /// </summary>
    public override async Task InitializeAsync()
    {
        try
        {
            if (_isInitialized)
                return;

            // Query and cache initial ingest status for all channels
            _cachedUsbIngested = await ByodApi.IsIngestedAsync(ChannelType.UsbIn);
            _cachedStreamIngested = await ByodApi.IsIngestedAsync(ChannelType.Ingest);
            _cachedWirelessDongleIngested = await ByodApi.IsIngestedAsync(ChannelType.WirelessDongle);
            _cachedPcIngested = await ByodApi.IsIngestedAsync(ChannelType.PC);
            // Seeding the previous values from the initial query means a channel that is already
            // streaming at startup is not treated as a fresh start on the first event.
            _previousStreamIngested = _cachedStreamIngested;
            _previousPcIngested = _cachedPcIngested;

            Logger.Info($"[IfpByodManager] Initialized ingest status - " +
                        $"Usb: {_cachedUsbIngested}, " +
                        $"Stream: {_cachedStreamIngested}, " +
                        $"Dongle: {_cachedWirelessDongleIngested}, " +
                        $"PC: {_cachedPcIngested}");

            // Subscribe to ingest change events from hardware
            ByodApi.IngestChanged += OnIngestChanged;

            // Subscribe to Teams status changes
            TeamsDetectionService.Instance.StatusChanged +=
                OnTeamsStatusChanged;

            // Set last, so a failed query leaves the manager uninitialized and a later call
            // retries the whole setup.
            _isInitialized = true;
        }
        catch (Exception ex)
        {
            Logger.Error($"[IfpByodManager] Error during initialization: {ex.Message}");
            // Rethrown after logging so the caller sees the failure; no handlers are attached yet
            // at this point.
            throw;
        }
    }

    /// <summary>
    /// Handles ingest state change event from hardware
    /// Updates cached ingest status
    /// </summary>
    private void OnIngestChanged(object? sender, IngestChangedEventArgs e)
    {
        try
        {
            Logger.Info($"Device ingest changed - Channel: {e.ChannelType}, Ingested: {e.IsIngested}");

            var channel = e.ChannelType;

            // Other channel types leave the cache unchanged but still fall through to the window
            // update below.
            switch (channel)
            {
                case ChannelType.PC:
                    _cachedPcIngested = e.IsIngested;
                    break;
                case ChannelType.Ingest:
                    _cachedStreamIngested = e.IsIngested;
                    break;
                case ChannelType.UsbIn:
                    _cachedUsbIngested = e.IsIngested;
                    break;
                case ChannelType.WirelessDongle:
                    _cachedWirelessDongleIngested = e.IsIngested;
                    break;
            }

            // Update modal window based on new status
            HandleDeviceIngestionChanged();
        }
        catch (Exception ex)
        {
            Logger.Error($"Error handling device ingest change: {ex.Message}");
        }
    }

    /// <summary>
    /// Handles Teams status change event
    /// Closes ModalWindow when user enters a Teams meeting
    /// </summary>
    private async void OnTeamsStatusChanged(object? sender, TeamsDetection.TeamsStatusChangedEventArgs e)
    {
        Logger.Info($"Teams status changed - OldStatus: {e.OldStatus}, NewStatus: {e.NewStatus}, InMeeting: {e.InMeeting}");

        // Close ModalWindow when user enters a Teams meeting
        if (e.OldStatus != TeamsDetection.TeamsStatus.InMeeting &&
            e.NewStatus == TeamsDetection.TeamsStatus.InMeeting)
        {
            // Windows are closed on the dispatcher thread because the status event may be raised
            // off the UI thread.
            await App.Current.Dispatcher.InvokeAsync(() =>
            {
                WindowService.CloseWindows<ModalWindow>();
            });
        }
    }

    /// <summary>
    /// Handles enter BYOD request event
    /// For IFP, this is just an entry point
    /// </summary>
    public override async Task HandleEnterByodRequestAsync()
    {
        await Task.CompletedTask;
    }

    /// <summary>
    /// Handles leave BYOD request event
    /// For IFP, closes all fullscreen windows immediately
    /// </summary>
    public override async Task HandleLeaveByodRequestAsync()
    {
        try
        {
            Logger.Info("IFP: Processing BYOD leave request");

            // Close all fullscreen windows: ModalWindow and ByodGuideWindow
            WindowService.CloseAllFullScreenWindows();

            await Task.CompletedTask;
        }
        catch (Exception ex)
        {
            Logger.Error($"IFP: Error processing BYOD leave request: {ex.Message}");
        }
    }

    /// <summary>
    /// Unified BYOD entry for both BAR and IFP platforms
    /// Directly shows ByodControlWindow on the console screen
    /// </summary>
    /// <param name="onError">Error callback</param>
    public override async Task HandleEnterByodAsync(Action<string>? onError = null)
    {
        try
        {
            Logger.Info("IFP: Entering BYOD mode via unified entry");

            // Get console screen using SystemHelper
            var screen = await SystemHelper.GetIfPConsoleScreenAsync();
            if (screen != null)
            {
                // Close ModalWindow
                WindowService.CloseWindows<ModalWindow>();

                // Show ByodControlWindow on console screen
                WindowService.CreateWindowOnScreen<ByodControlWindow>(screen);
                Logger.Info($"IFP: Created ByodControlWindow on screen {screen.ScreenNumber}, HardwareId: {screen.HardwareId}");
            }
            else
            {
                Logger.Error("IFP: Console screen not found");
                // With no console screen the control window is not created at all; the caller
                // learns of it only through onError.
                onError?.Invoke("Console screen not found");
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"IFP: Error handling enter: {ex.Message}");
            onError?.Invoke("Failed to enter BYOD mode");
        }
    }

    /// <summary>
    /// Handles device ingestion status change and updates window visibility accordingly
    /// </summary>
    private void HandleDeviceIngestionChanged()
    {
        // Check BYOD prompt configuration
        if (!_configService.ByodPromptEnabled)
        {
            return;
        }

        CheckAndUpdateModalWindowFromCache();
    }

    /// <summary>
    /// Checks cached device ingest status and updates window visibility
    /// Uses cached values from ingest change events instead of hardware scanning
    /// </summary>
    private async void CheckAndUpdateModalWindowFromCache()
    {
        try
        {
            var isStreaming = _cachedStreamIngested;
            var wasStreaming = _previousStreamIngested;
            var isDongleConnected = _cachedWirelessDongleIngested;
            var isPcIngested = _cachedPcIngested;
            var wasPcIngested = _previousPcIngested;
            var isInMeeting = TeamsDetectionService.Instance.InMeeting;
            // Only the primary screen is checked for the guide window, while the control window
            // may be on any screen.
            var hasGuideWindowOnScreen = WindowService.HasWindowOnPrimaryScreen<ByodGuideWindow>();
            var hasControlWindow = WindowService.HasWindow<ByodControlWindow>();
            var isStreamStarted = !wasStreaming && isStreaming;
            var streamStopped = wasStreaming && !isStreaming;
            var pcIngestStarted = !wasPcIngested && isPcIngested;

            Logger.Info($"[IfpByodManager] State check - " +
                        $"Streaming: {wasStreaming} -> {isStreaming}, " +
                        $"PcIngested: {wasPcIngested} -> {isPcIngested}, " +
                        $"DongleConnected: {isDongleConnected}, " +
                        $"InMeeting: {isInMeeting}, " +
                        $"HasGuideWindow: {hasGuideWindowOnScreen}, " +
                        $"HasControlWindow: {hasControlWindow}, " +
                        $"ByodPromptEnabled: {_configService.ByodPromptEnabled}");

            // If ByodPromptEnabled is false, close ModalWindow
            if (!_configService.ByodPromptEnabled)
            {
                Logger.Info("[IfpByodManager] BYOD prompt disabled, closing ModalWindow");
                WindowService.CloseWindows<ModalWindow>();
                // The previous values are advanced here too, so re-enabling the prompt later does
                // not replay a stream start seen while it was disabled.
                _previousStreamIngested = isStreaming;
                _previousPcIngested = isPcIngested;
                return;
            }

            // Scenario A: Fully disconnected (no dongle, no streaming), close all fullscreen windows
            if (!isDongleConnected && !isStreaming)
            {
                Logger.Info("[IfpByodManager] Scenario A: Fully disconnected, closing all fullscreen windows");
                WindowService.CloseAllFullScreenWindows();
            }
            // Scenario B: Dongle connected but streaming stopped, close GuideWindow only
            else if (streamStopped && isDongleConnected)
            {
                Logger.Info("[IfpByodManager] Scenario B: Streaming stopped but dongle connected, closing ByodGuideWindow");
                WindowService.CloseWindows<ByodGuideWindow>();
            }
            // Scenario C: Streaming from disconnected to connected (start streaming)
            else if (isStreamStarted)
            {
                await HandleStreamStarted(hasGuideWindowOnScreen, hasControlWindow, isInMeeting);
            }
            // Scenario D: Restore default state - no streaming
            else if (!isStreaming)
            {
                Logger.Info("[IfpByodManager] Scenario D: Not streaming, ensuring ModalWindow is closed");
                WindowService.CloseWindows<ModalWindow>();
            }

            // Scenario E: PC ingest started, close GuideWindow
            if (pcIngestStarted)
            {
                Logger.Info("[IfpByodManager] Scenario E: PC ingest started, closing ByodGuideWindow");
                WindowService.CloseWindows<ByodGuideWindow>();
            }

            // Scenario F: Streaming stopped and dongle not connected, close all fullscreen windows
            if (streamStopped && !isDongleConnected)
            {
                Logger.Info("[IfpByodManager] Scenario F: Streaming stopped and dongle disconnected, closing all fullscreen windows");
                WindowService.CloseAllFullScreenWindows();
            }

            // Advanced only after the handling above so that each transition is acted on exactly
            // once; if an exception is thrown earlier, the same transition is seen again on the
            // next event.
            _previousStreamIngested = isStreaming;
            _previousPcIngested = isPcIngested;
        }
        catch (Exception ex)
        {
            Logger.Error($"[IfpByodManager] CheckAndUpdateModalWindowFromCache error: {ex.Message}");
        }
    }

    /// <summary>
    /// Handles the scenario when streaming has just started (from disconnected to connected)
    /// </summary>
    private async Task HandleStreamStarted(bool hasGuideWindowOnScreen, bool hasControlWindow, bool isInMeeting)
    {
        // The order sets the priority: an open guide window wins over an open control window,
        // which wins over an active meeting; the prompt is shown only when none of these apply.
        if (hasGuideWindowOnScreen)
        {
            Logger.Info("[IfpByodManager] Scenario C1: Streaming started with guide window, closing ByodGuideWindow");
            WindowService.CloseWindows<ByodGuideWindow>();
        }
        else if (hasControlWindow)
        {
            Logger.Info("[IfpByodManager] Scenario C1.5: Streaming started with control window, skipping ModalWindow");
        }
        else if (isInMeeting)
        {
            Logger.Info("[IfpByodManager] Scenario C2: Streaming started but in meeting, skipping ModalWindow");
        }
        else
        {
            Logger.Info("[IfpByodManager] Scenario C3: Streaming started, showing ModalWindow after 300ms delay");
            // Because the caller is async void, other ingest events can run during this wait, so
            // the prompt is created even if streaming stops in that time.
            await Task.Delay(300);
            WindowService.CreateFullScreenWindows<ModalWindow>();
            Logger.Info("[IfpByodManager] Scenario C3: ModalWindow created");
        }
    }

    /// <summary>
    /// Disposes resources and unregisters event handlers
    /// </summary>
    public override void Dispose()
    {
        try
        {
            // Handlers were attached only when initialization finished, so they are removed only
            // in that case.
            if (_isInitialized)
            {
                ByodApi.IngestChanged -= OnIngestChanged;
                TeamsDetectionService.Instance.StatusChanged -= OnTeamsStatusChanged;
            }

            // Disposes the shared ConfigurationService instance taken from
            // ConfigurationService.Instance, not a private copy.
            _configService?.Dispose();

            Logger.Info("IfpByodManager disposed");
        }
        catch (Exception ex)
        {
            Logger.Error($"Error disposing IfpByodManager: {ex.Message}");
        }
    }
}
