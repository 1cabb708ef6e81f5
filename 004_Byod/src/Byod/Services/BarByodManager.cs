using System;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using UC.Common.Logging;
using UC.Byod;
using System.Text.Json.Nodes;

namespace Byod.Services
{
    /// <summary>
    /// BYOD orchestration service that coordinates all BYOD services
    /// </summary>
    public class BarByodManager : ByodManagerBase
    {
        // Windows API constants for preventing sleep
        private const uint ES_CONTINUOUS = 0x80000000;
        /// <summary>
        /// ES_SYSTEM_REQUIRED keeps the machine from sleeping. ES_DISPLAY_REQUIRED keeps the screen
        /// on. ES_CONTINUOUS keeps these settings in force until the next call that includes
        /// ES_CONTINUOUS.
        /// </summary>
        private const uint ES_SYSTEM_REQUIRED = 0x00000001;
        private const uint ES_DISPLAY_REQUIRED = 0x00000002;

        private readonly ConfigurationService _configService;
        /// <summary>
        /// Dispose unsubscribes handlers only when this is true, because the handlers are attached
        /// only in InitializeAsync.
        /// </summary>
        private bool _isInitialized = false;

        // Cache variables for fast modal window checks
        private bool _cachedUsbIngested = false;
        /// <summary>
        /// These cached values let the modal check run synchronously from event handlers without
        /// querying ByodApi. They are written both by the startup reads and by the change events.
        /// </summary>
        private bool _cachedStreamIngested = false;
        private bool _cachedWirelessDongleIngested = false;
        private bool _cachedIsInByodMode = false;
        private bool _cachedIsAvailable = false;
        /// <summary>
        /// Until this is true, the cached values are only defaults. OnByodingChanged and the modal
        /// check then skip the prompt logic.
        /// </summary>
        private bool _cacheInitialized = false;

        // Flags to track entry/exit states
        private bool _isEnteringByodMode = false;
        /// <summary>
        /// While either flag is set, OnByodingChanged and the modal check leave windows alone. This
        /// keeps the prompt from reappearing in the middle of a transition.
        /// </summary>
        private bool _isLeavingByodMode = false;
        
        // Flag to track if user explicitly entered BYOD mode
        private bool _byodModeActive = false;

        public BarByodManager()
        {
            _configService = ConfigurationService.Instance;
        }

        /// <summary>
        /// Initializes the BYOD orchestration service
        /// </summary>
        public override async Task InitializeAsync()
        {
            try
            {
                // Repeated calls return early, so event handlers are subscribed only once and the
                // startup windows are restored only once.
                if (_isInitialized)
                {
                    return;
                }
                // Handlers are subscribed before the initial status is read. A change that fires
                // while the reads are in progress therefore still updates the cache.
                _configService.ConfigurationChanged += OnConfigurationChanged;
                ByodApi.AvailableChanged += OnAvailableChanged;
                ByodApi.ByodingChanged += OnByodingChanged;
                ByodApi.IngestChanged += OnIngestChanged;
                TeamsDetectionService.Instance.StatusChanged += OnTeamsStatusChanged;

                // Initialize BYOD status on startup
                await InitializeByodStatusAsync();

                // Initialize status cache
                await InitializeStatusCacheAsync();

                // This is set only after both initialization steps finish. If a step throws, the
                // method rethrows and a later call runs the whole sequence again.
                _isInitialized = true;
                Logger.Info("BYOD manager initialized");
            }
            catch (Exception ex)
            {
                Logger.Error($"Error during initialization: {ex.Message}");
                throw;
            }
        }

        #region ByodManagerBase Implementation

        /// <summary>
        /// Handles BYOD entry request - closes windows and enters BYOD mode atomically
        /// </summary>
        public override async Task HandleEnterByodRequestAsync()
        {
            try
            {
                Logger.Info("Processing BYOD entry request");
                
                // Check if already in BYOD mode or entering
                if (_isEnteringByodMode || _byodModeActive)
                {
                    Logger.Info($"Ignoring duplicate entry request - isEntering: {_isEnteringByodMode}, isActive: {_byodModeActive}");
                    return;
                }
                
                // Set entering flag
                _isEnteringByodMode = true;

                // STEP 1: Atomically close existing windows and enter BYOD mode
                await await System.Windows.Application.Current.Dispatcher.InvokeAsync(async () =>
                {
                    // Close all modal windows first
                    WindowService.CloseWindows<Byod.Windows.ModalWindow>();
                    
                    // Create global loading window
                    await WindowService.ShowWindowOnScreenAsync<Byod.Windows.GlobalLoadingWindow>(null);
                });

                Logger.Info("Closed existing modal windows before entering BYOD mode");

                // STEP 2: Enter BYOD mode
                await ByodApi.EnterAsync();

                var success = true;

                // The cache and the active flag are updated on the dispatcher, so the modal check,
                // which also runs there, sees a consistent state.
                await await System.Windows.Application.Current.Dispatcher.InvokeAsync(async () =>
                {
                    if (success)
                    {
                        // Update cache
                        if (!_cachedIsInByodMode)
                        {
                            _cachedIsInByodMode = true;
                        }

                        // Set BYOD active flag BEFORE creating full screen windows
                        _byodModeActive = true;
                        Logger.Info("BYOD mode activated, ModalWindow will not be shown");
                            
                        // Create full screen windows
                        await System.Windows.Application.Current.Dispatcher.InvokeAsync(() =>
                        {
                            WindowService.CreateFullScreenWindows<Byod.Windows.ByodControlWindow, Byod.Windows.ByodGuideWindow>();
                            
                            // Close loading and modal windows
                            WindowService.CloseWindows<Byod.Windows.GlobalLoadingWindow>();
                            // This second close catches any prompt that a change event opened
                            // while the mode was being entered.
                            WindowService.CloseWindows<Byod.Windows.ModalWindow>();
                        });
                            
                        Logger.Info("Successfully entered BYOD mode");
                    }
                    else
                    {
                        Logger.Error("Failed to enter BYOD mode");
                            
                        // Show error and hide loading
                        await System.Windows.Application.Current.Dispatcher.InvokeAsync(() =>
                        {
                            WindowService.CloseWindows<Byod.Windows.GlobalLoadingWindow>();
                            Byod.Windows.GlobalToastWindow.ShowToast(Cvte.Windows.Localization.Lang.Get("Lang.Messages.LoadingFailed"), 3000);
                        });
                    }
                });
            }
            catch (Exception ex)
            {
                // Show error and hide loading
                await System.Windows.Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    WindowService.CloseWindows<Byod.Windows.GlobalLoadingWindow>();
                    Byod.Windows.GlobalToastWindow.ShowToast(Cvte.Windows.Localization.Lang.Get("Lang.Messages.LoadingFailed"), 3000);
                });
                Logger.Error($"Error processing BYOD entry request: {ex.Message}");
            }
            finally
            {
                // Clear entering flag
                _isEnteringByodMode = false;
                Logger.Debug("Cleared entering BYOD mode flag");
            }
        }

        /// <summary>
        /// Handles BYOD entry - closes windows and enters BYOD mode atomically
        /// </summary>
        public override async Task HandleEnterByodAsync(Action<string> onError = null)
        {
            try
            {
                Logger.Info("Entering BYOD mode via unified entry");

                
                // Set entering flag to prevent ModalWindow from being shown
                _isEnteringByodMode = true;

                // STEP 1: Atomically close existing windows and enter BYOD mode
                WindowService.CloseWindows<Byod.Windows.ModalWindow>();
                
                // Create global loading window
                WindowService.CreateFullScreenWindows<Byod.Windows.GlobalLoadingWindow>();
                

                // Small delay for visual separation
                await Task.Delay(100);

                // STEP 2: Enter BYOD mode
                var success = await Byod.ViewModels.ByodViewModel.Instance.EnterByodAsync();

                // Close loading window
                WindowService.CloseWindows<Byod.Windows.GlobalLoadingWindow>();

                if (success)
                {
                    Logger.Info("Successfully entered BYOD mode");
                    
                    // Set BYOD active flag BEFORE creating full screen windows
                    _byodModeActive = true;
                    Logger.Info("BYOD mode activated, ModalWindow will not be shown");

                    // STEP 3: Create full screen windows directly (no 100ms delay needed)
                    WindowService.CreateFullScreenWindows<Byod.Windows.ByodControlWindow, Byod.Windows.ByodGuideWindow>();
                    
                    // STEP 4: Close regular modal windows after full screen windows are created
                    WindowService.CloseWindows<Byod.Windows.ModalWindow>();
                }
                else
                {
                    Logger.Error("Failed to enter BYOD mode");
                    // The caller's callback and the toast both get the same fixed message, on
                    // failure and on exception.
                    onError?.Invoke("Failed to enter BYOD mode");
                    Byod.Windows.GlobalToastWindow.ShowToast("Failed to enter BYOD mode", 3000);
                }
            }
            catch (Exception ex)
            {
                // STEP 6: Hide loading window using window management
                WindowService.CloseWindows<Byod.Windows.GlobalLoadingWindow>();
                Logger.Error($"Error handling enter: {ex.Message}");
                onError?.Invoke("Failed to enter BYOD mode");
                Byod.Windows.GlobalToastWindow.ShowToast("Failed to enter BYOD mode", 3000);
            }
            finally
            {
                // Clear entering flag
                _isEnteringByodMode = false;
                Logger.Debug("Cleared entering BYOD mode flag");
            }
        }

        /// <summary>
        /// Handles BYOD leave request - leaves BYOD mode
        /// </summary>
        public override async Task HandleLeaveByodRequestAsync()
        {
            try
            {
                Logger.Info("Processing BYOD leave request");
                
                // Set leaving flag
                _isLeavingByodMode = true;
                
                // Close existing modal windows
                WindowService.CloseWindows<Byod.Windows.ModalWindow>();
                
                Logger.Info("Closed existing modal windows before leaving BYOD mode");

                // Leave BYOD mode
                await ByodApi.LeaveAsync();
                var success = true;

                if (success)
                {
                    Logger.Info("Successfully left BYOD mode");
                    // Update cache
                    _cachedIsInByodMode = false;
                    
                    // Reset BYOD active flag
                    _byodModeActive = false;
                    
                    Logger.Info("BYOD mode deactivated, ModalWindow can be shown again");

                    // Close all full screen windows
                    WindowService.CloseAllFullScreenWindows();
                    Logger.Info("All full screen windows closed after leaving BYOD");
                }
                else
                {
                    Logger.Error("Failed to leave BYOD mode");
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error processing BYOD leave request: {ex.Message}");
            }
            finally
            {
                // Clear leaving flag
                _isLeavingByodMode = false;
                Logger.Debug("Cleared leaving BYOD mode flag");
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Initializes BYOD status on startup
        /// </summary>
        private async Task InitializeByodStatusAsync()
        {
            try
            {
                Logger.Info("Initializing BYOD status");

                // Check availability
                var availableResult = await ByodApi.GetAvailableAsync();
                // A missing key or a null result counts as false. Availability needs all three of
                // Audio, Video and Console to be true. For example, Audio=true, Video=true,
                // Console missing gives false.
                var audio = availableResult?["Audio"]?.GetValue<bool>() ?? false;
                var video = availableResult?["Video"]?.GetValue<bool>() ?? false;
                var console = availableResult?["Console"]?.GetValue<bool>() ?? false;
                var isAvailable = audio && video && console;

                // Check byoding status
                var isByoding = await ByodApi.IsByodingAsync();

                Logger.Info($"Initial BYOD status - Audio: {audio}, Video: {video}, Console: {console}, Overall: {isAvailable}, IsByoding: {isByoding}");

                // Check if Windows power management needs compensation
                if (isByoding)
                {
                    Logger.Info("BYOD mode detected at startup, applying power management compensation");
                    
                    // Prevent system sleep and screen off
                    var result = SetThreadExecutionState(ES_CONTINUOUS | ES_SYSTEM_REQUIRED | ES_DISPLAY_REQUIRED);

                    // SetThreadExecutionState returns the previous state, or 0 on failure. Any
                    // nonzero value means success.
                    if (result == 0) // 0 means failure
                    {
                        Logger.Error("Failed to set thread execution state to prevent sleep/screen off");
                    }
                    else
                    {
                        Logger.Info("Successfully prevented system sleep and screen off for BYOD mode");
                    }
                }

                // If both byoding and available, restore full screen windows
                if (isByoding && isAvailable)
                {
                    Logger.Info("Application restarted while in BYOD mode, restoring full screen windows");

                    // Don't show modal window
                    _byodModeActive = true;
                    Logger.Info("BYOD mode activated on startup, ModalWindow will not be shown");

                    // Restore full screen windows
                    WindowService.CreateFullScreenWindows<Byod.Windows.ByodControlWindow, Byod.Windows.ByodGuideWindow>();
                    Logger.Info("Full screen windows restored after restart");
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error during BYOD status initialization: {ex.Message}");
            }
        }

        /// <summary>
        /// Initializes status cache on startup
        /// </summary>
        private async Task InitializeStatusCacheAsync()
        {
            try
            {
                Logger.Info("Initializing status cache");

                // Cache all current status values
                _cachedUsbIngested = await ByodApi.IsIngestedAsync(UC.Model.Byod.ChannelType.UsbIn);
                _cachedStreamIngested = await ByodApi.IsIngestedAsync(UC.Model.Byod.ChannelType.Ingest);
                _cachedWirelessDongleIngested = await ByodApi.IsIngestedAsync(UC.Model.Byod.ChannelType.WirelessDongle);
                // These values are read again rather than copied from InitializeByodStatusAsync,
                // so they reflect state at this later point.
                _cachedIsInByodMode = await ByodApi.IsByodingAsync();

                var availableResult = await ByodApi.GetAvailableAsync();
                var audio = availableResult?["Audio"]?.GetValue<bool>() ?? false;
                var video = availableResult?["Video"]?.GetValue<bool>() ?? false;
                var console = availableResult?["Console"]?.GetValue<bool>() ?? false;
                _cachedIsAvailable = audio && video && console;

                _cacheInitialized = true;

                Logger.Info($"Status cache initialized - USB: {_cachedUsbIngested}, Stream: {_cachedStreamIngested}, Wireless: {_cachedWirelessDongleIngested}, InByodMode: {_cachedIsInByodMode}, IsAvailable: {_cachedIsAvailable}");

                // Check modal window after cache initialization
                CheckAndUpdateModalWindowFromCache();
            }
            catch (Exception ex)
            {
                Logger.Error($"Error initializing status cache: {ex.Message}");
            }
        }

        private void OnConfigurationChanged(object sender, ConfigurationChangedEventArgs e)
        {
            try
            {
                // Only the prompt setting triggers a check here. Other configuration changes are
                // ignored.
                if (e.PropertyName == "byodPrompt")
                {
                    Logger.Info($"ByodPrompt configuration changed to: {e.NewValue}");
                    // Check modal window when ByodPrompt setting changes. The file watcher raises
                    // this off the UI thread, and the check opens and closes windows.
                    System.Windows.Application.Current.Dispatcher.InvokeAsync(CheckAndUpdateModalWindowFromCache);
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error handling configuration change: {ex.Message}");
            }
        }

        /// <summary>
        /// async void is required by the event signature. The try/catch is necessary because an
        /// exception escaping here could not be observed by the caller.
        /// </summary>
        private async void OnAvailableChanged(object sender, UC.Byod.AvailableChangedEventArgs e)
        {
            try
            {
                Logger.Info($"BYOD availability changed - Available: {e.Available}");
                await HandleByodAvailabilityChanged(e.Available);
            }
            catch (Exception ex)
            {
                Logger.Error($"Error handling BYOD availability change: {ex.Message}");
            }
        }

        private void OnByodingChanged(object sender, UC.Byod.ByodingChangedEventArgs e)
        {
            try
            {
                Logger.Info($"BYOD mode changed - IsByoding: {e.IsByoding}");

                // Update cache
                _cachedIsInByodMode = e.IsByoding;

                // Control Windows power management for BYOD management
                if (e.IsByoding)
                {
                    // Prevent system sleep and screen off
                    var result = SetThreadExecutionState(ES_CONTINUOUS | ES_SYSTEM_REQUIRED | ES_DISPLAY_REQUIRED);

                    if (result == 0) // 0 means failure
                    {
                        Logger.Error("Failed to set thread execution state to prevent sleep/screen off");
                    }
                    else
                    {
                        Logger.Info("Successfully prevented system sleep and screen off for BYOD mode");
                    }
                }
                else
                {
                    // Reset execution state to allow normal sleep/screen off
                    var result = SetThreadExecutionState(ES_CONTINUOUS);

                    if (result == 0) // 0 means failure
                    {
                        Logger.Error("Failed to reset thread execution state");
                    }
                    else
                    {
                        Logger.Info("Successfully reset system power management behavior");
                    }
                }

                // BYOD mode ended outside this app: clear the active flag and close its windows
                if (!e.IsByoding && _byodModeActive && !_isEnteringByodMode && !_isLeavingByodMode)
                {
                    _byodModeActive = false;
                    WindowService.CloseAllFullScreenWindows();
                }

                // Only handle if not in transition state and cache is initialized
                if (!_isEnteringByodMode && !_isLeavingByodMode && _cacheInitialized)
                {
                    HandleDeviceIngestionChanged();
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error handling BYOD mode change: {ex.Message}");
            }
        }

        private void OnIngestChanged(object sender, UC.Byod.IngestChangedEventArgs e)
        {
            try
            {
                Logger.Info($"Device ingest changed - Channel: {e.ChannelType}, Ingested: {e.IsIngested}");

                // Update cache directly when event is triggered
                switch (e.ChannelType)
                {
                    case UC.Model.Byod.ChannelType.UsbIn:
                        _cachedUsbIngested = e.IsIngested;
                        break;
                    case UC.Model.Byod.ChannelType.Ingest:
                        _cachedStreamIngested = e.IsIngested;
                        break;
                    case UC.Model.Byod.ChannelType.WirelessDongle:
                        _cachedWirelessDongleIngested = e.IsIngested;
                        break;
                }

                // Check modal window conditions only when ingest status actually changes
                HandleDeviceIngestionChanged();
            }
            catch (Exception ex)
            {
                Logger.Error($"Error handling device ingest change: {ex.Message}");
            }
        }

        /// <summary>
        /// Handles BYOD availability changes
        /// </summary>
        private Task HandleByodAvailabilityChanged(JsonNode availableData)
        {
            try
            {
                // Parse availability status
                var audio = availableData?["Audio"]?.GetValue<bool>() ?? false;
                var video = availableData?["Video"]?.GetValue<bool>() ?? false;
                var console = availableData?["Console"]?.GetValue<bool>() ?? false;
                var isAvailable = audio && video && console;
                
                // Update cache
                _cachedIsAvailable = isAvailable;

                // Handle availability changes orchestration
                Logger.Info($"BYOD availability changed - Audio: {audio}, Video: {video}, Console: {console}, Overall: {isAvailable}");

                // When any of the three components becomes unavailable, the mode is treated as
                // ended. The active flag is cleared and every full-screen window closes, whatever
                // the current state.
                if (!isAvailable)
                {
                    // BYOD functionality has become unavailable, update cache
                    _cachedIsInByodMode = false;
                    _byodModeActive = false;
                    
                    // Close all full screen windows unconditionally when availability becomes false
                    WindowService.CloseAllFullScreenWindows();
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error processing BYOD availability change: {ex.Message}");
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Handles device ingestion changes for modal window display
        /// </summary>
        private void HandleDeviceIngestionChanged()
        {
            // When the prompt is disabled, ingest and mode changes leave any open windows as they
            // are.
            if (_configService.ByodPromptEnabled)
            {
                CheckAndUpdateModalWindowFromCache();
            }
            else
            {
                Logger.Debug("ByodPrompt disabled, ignoring device ingestion changes");
            }
        }

        /// <summary>
        /// Handles Teams status changes
        /// </summary>
        private void OnTeamsStatusChanged(object sender, Services.TeamsDetection.TeamsStatusChangedEventArgs e)
        {
            Logger.Info($"Teams status changed - OldStatus: {e.OldStatus}, NewStatus: {e.NewStatus}, InMeeting: {e.InMeeting}");
        }

        /// <summary>
        /// Checks and updates modal window based on cached conditions
        /// </summary>
        private async void CheckAndUpdateModalWindowFromCache()
        {
            try
            {
                // Check ByodPrompt configuration first
                if (!_configService.ByodPromptEnabled)
                {
                    Logger.Debug("ByodPrompt disabled, hiding modal window");
                    WindowService.CloseWindows<Byod.Windows.ModalWindow>();
                    return;
                }

                // A startup read that failed is retried here once InitializeAsync has finished (not
                // while the startup read is still running); a successful read runs this check again.
                if (!_cacheInitialized)
                {
                    if (_isInitialized)
                    {
                        await InitializeStatusCacheAsync();
                    }
                    return;
                }

                // If BYOD is not available, close all full screen windows first
                if (!_cachedIsAvailable)
                {
                    Logger.Debug("BYOD is not available, ignoring modal window check");
                    WindowService.CloseAllFullScreenWindows();
                    return;
                }

                // Ignore all checks while entering or leaving BYOD mode
                if (_isEnteringByodMode || _isLeavingByodMode)
                {
                    return;
                }

                // Check if BYOD mode is active - Rule 1
                if (_byodModeActive)
                {
                    Logger.Info("BYOD mode is active, not showing modal window");
                    WindowService.CloseWindows<Byod.Windows.ModalWindow>();
                    return;
                }

                // Get Teams meeting status
                var teamsService = TeamsDetectionService.Instance;
                // A connection on any one of the three channels is enough to count as a device.
                var hasDevice = _cachedUsbIngested || _cachedStreamIngested || _cachedWirelessDongleIngested;
                var isByoding = _cachedIsInByodMode;
                var inTeamsMeeting = teamsService.InMeeting;

                Logger.Info($"Modal window check (cached) - IsAvailable: {_cachedIsAvailable}, HasDevice: {hasDevice}, InByodMode: {isByoding}, InMeeting: {inTeamsMeeting}");

                // Execute business logic: !byoding && available && ingested && !inMeeting
                if (hasDevice && !inTeamsMeeting && !isByoding)
                {
                    // Add delay to ensure last operation completes and window state is stable
                    await Task.Delay(300);

                    Logger.Info("Showing modal window");
                    // First close all existing modal windows
                    WindowService.CloseWindows<Byod.Windows.ModalWindow>();

                    // Create full screen windows with special ModalWindow handling:
                    // Primary screen gets full ModalWindow, secondary screens get transparent version
                    WindowService.CreateFullScreenWindows<Byod.Windows.ModalWindow, Byod.Windows.ModalWindow>();
                }
                else
                {
                    // Close modal window since conditions are not met
                    WindowService.CloseWindows<Byod.Windows.ModalWindow>();
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error in modal window check (cached): {ex.Message}");
            }
        }

        #endregion

        /// <summary>
        /// Disposes resources
        /// </summary>
        public override void Dispose()
        {
            try
            {
                // Handlers are removed only if InitializeAsync subscribed them.
                if (_isInitialized)
                {
                    // Unregister event handlers
                    _configService.ConfigurationChanged -= OnConfigurationChanged;
                    ByodApi.AvailableChanged -= OnAvailableChanged;
                    ByodApi.ByodingChanged -= OnByodingChanged;
                    ByodApi.IngestChanged -= OnIngestChanged;
                    TeamsDetectionService.Instance.StatusChanged -= OnTeamsStatusChanged;
                }

                // Dispose configuration service
                _configService?.Dispose();
                Logger.Info("BYOD orchestration service disposed");
            }
            catch (Exception ex)
            {
                Logger.Error($"Error disposing BYOD orchestration service: {ex.Message}");
            }
        }

        /// <summary>
        /// Windows API to set thread execution state - prevent sleep and turn off display
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern uint SetThreadExecutionState(uint esFlags);
    }
}
