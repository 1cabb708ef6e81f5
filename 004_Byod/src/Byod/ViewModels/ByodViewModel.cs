/*
 * Singleton view model for BYOD availability, byoding state and per-channel ingest flags. The
 * constructor captures the current dispatcher, creates the camera commands, and subscribes to the
 * static ByodApi events. On IFP devices it also subscribes to the ByodService device events.
 * Backend events are queued onto that dispatcher, while the async query methods poll ByodApi and
 * set the same properties directly, so both paths feed the same state. Control and query methods
 * turn exceptions into false, null or IngestType.None instead of throwing. Release detaches the
 * ByodApi handlers.
 */
using System.Diagnostics;
using System.Windows.Threading;
using Byod.Services;
using Byod.Utils;
using UC.Byod;
using UC.Common.Logging;
using System.Text.Json.Nodes;
using System.Text.Json;
using UC.Model.Ingest;
using UC.Common.Ingest;
using UC.Model.Byod;
using System.Linq;

namespace Byod.ViewModels;

/// <summary>
/// BYOD (Bring Your Own Device) ViewModel providing BYOD input source management and control functions
/// </summary>
internal partial class ByodViewModel : ViewModelBase
{
    #region Status Properties

    /// <summary>
    /// Captured once in the constructor; every event handler in all partial files queues its work
    /// here. Dispatcher.CurrentDispatcher belongs to whichever thread first touches Instance, so
    /// that thread must run a dispatcher loop or the queued work never runs.
    /// </summary>
    private readonly Dispatcher m_dispatcher;
    private bool m_isByoding;
    private JsonNode? m_availableStatus;
    /// <summary>
    /// Starts true, so the view treats BYOD as available until the first status arrives.
    /// </summary>
    private bool m_isAvailable = true;
    private bool m_consoleAvailable;
    private bool m_streamIngested;
    private bool m_usbIngested;
    private bool m_wirelessDongleIngested;

    /// <summary>
    /// Whether BYOD is currently active
    /// </summary>
    public bool IsByoding
    {
        get => m_isByoding;
        private set
        {
            // Notifies and logs only on a real change, so repeated events with the same value are
            // silent.
            if (m_isByoding != value)
            {
                m_isByoding = value;
                OnPropertyChanged(nameof(IsByoding));
                Logger.Info($"BYOD status changed - IsByoding: {value}");
            }
        }
    }

    /// <summary>
    /// Raw availability status
    /// </summary>
    public JsonNode? AvailableStatus
    {
        get => m_availableStatus;
        private set
        {
            // Compared by reference; each new node from the backend counts as a change.
            if (m_availableStatus != value)
            {
                m_availableStatus = value;
                OnPropertyChanged(nameof(AvailableStatus));
                Logger.Debug($"Available status changed - Status: {value}");
            }
        }
    }

    /// <summary>
    /// Overall availability - true only when audio, video and console are available
    /// </summary>
    public bool IsAvailable
    {
        get => m_isAvailable;
        private set
        {
            if (m_isAvailable != value)
            {
                // Derived rather than reported directly: set to Audio && Video && Console by the
                // two status parsers below.
                m_isAvailable = value;
                OnPropertyChanged(nameof(IsAvailable));
                Logger.Info($"BYOD available status changed - IsAvailable: {value}");
            }
        }
    }

    /// <summary>
    /// Console available status
    /// </summary>
    public bool ConsoleAvailable
    {
        get => m_consoleAvailable;
        private set
        {
            if (m_consoleAvailable != value)
            {
                m_consoleAvailable = value;
                OnPropertyChanged(nameof(ConsoleAvailable));
                Logger.Info($"Console available status changed - ConsoleAvailable: {value}");
            }
        }
    }

    /// <summary>
    /// Stream ingested status
    /// </summary>
    public bool StreamIngested
    {
        get => m_streamIngested;
        private set
        {
            if (m_streamIngested != value)
            {
                // Each Should* getter in the Window partial reads StreamIngested, so each one is
                // notified here.
                m_streamIngested = value;
                OnPropertyChanged(nameof(StreamIngested));
                OnPropertyChanged(nameof(ShouldShowByodControl));
                OnPropertyChanged(nameof(ShouldShowByodGuideContent));
                OnPropertyChanged(nameof(ShouldShowByodPcCard));
                OnPropertyChanged(nameof(ShouldShowIfpGuideCards));
                OnPropertyChanged(nameof(ShouldShowBarGuideCards));
                Logger.Debug($"Stream ingested status changed - StreamIngested: {value}");
            }
        }
    }

    /// <summary>
    /// USB ingested status
    /// </summary>
    public bool UsbIngested
    {
        get => m_usbIngested;
        private set
        {
            if (m_usbIngested != value)
            {
                m_usbIngested = value;
                // ShouldShowByodPcCard is not raised here because it reads only the wireless
                // dongle and stream flags.
                OnPropertyChanged(nameof(UsbIngested));
                OnPropertyChanged(nameof(ShouldShowByodControl));
                OnPropertyChanged(nameof(ShouldShowByodGuideContent));
                OnPropertyChanged(nameof(ShouldShowIfpGuideCards));
                OnPropertyChanged(nameof(ShouldShowBarGuideCards));
                Logger.Debug($"USB ingested status changed - UsbIngested: {value}");
            }
        }
    }

    /// <summary>
    /// Wireless dongle ingested status
    /// </summary>
    public bool WirelessDongleIngested
    {
        get => m_wirelessDongleIngested;
        private set
        {
            if (m_wirelessDongleIngested != value)
            {
                // All five Should* getters read this flag, so all of them are notified.
                m_wirelessDongleIngested = value;
                OnPropertyChanged(nameof(WirelessDongleIngested));
                OnPropertyChanged(nameof(ShouldShowByodControl));
                OnPropertyChanged(nameof(ShouldShowByodGuideContent));
                OnPropertyChanged(nameof(ShouldShowByodPcCard));
                OnPropertyChanged(nameof(ShouldShowIfpGuideCards));
                OnPropertyChanged(nameof(ShouldShowBarGuideCards));
                Logger.Debug($"Wireless dongle ingested status changed - WirelessDongleIngested: {value}");
            }
        }
    }

    #endregion

    #region Singleton

    /// <summary>
    /// ByodViewModel singleton instance
    /// </summary>
    public static readonly ByodViewModel Instance = new();

    /// <summary>
    /// Prevent creating multiple instances
    /// </summary>
    private ByodViewModel()
    {
        // Runs on the thread that first accesses Instance, which decides which dispatcher the
        // handlers use.
        m_dispatcher = Dispatcher.CurrentDispatcher;
        Logger.Info("ByodViewModel instance created");

        // Initialize camera commands
        InitializeCameraCommands();

        // Subscribe to events from UC.Byod.ByodApi
        ByodApi.AvailableChanged += OnAvailableChanged;
        // ByodApi events are static, so these subscriptions last until Release removes them.
        ByodApi.ByodingChanged += OnByodingChanged;
        ByodApi.IngestChanged += OnIngestChanged;
        ByodApi.MicrophoneVolumeChanged += OnMicrophoneVolumeChanged;
        ByodApi.SpeakerVolumeChanged += OnSpeakerVolumeChanged;

        // Device-change subscriptions exist only on IFP devices; on other devices the camera and
        // audio device lists never refresh from events.
        if (SystemHelper.IsIfpDevice)
        {
            // Subscribe to camera device events
            SubscribeCameraDeviceEvents();

            // Subscribe to audio device events
            SubscribeAudioDeviceEvents();

            Logger.Info("Subscribed to camera and audio device change events for IFP device");
        }

        Logger.Info("Event subscriptions established");
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Event handler for BYOD available status changed
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event arguments</param>
    private void OnAvailableChanged(object? sender, AvailableChangedEventArgs e)
    {
        m_dispatcher.BeginInvoke(new Action(() =>
        {
            try
            {
                // Update AvailableStatus to raw JSON
                AvailableStatus = e.Available;
                
                // Parse e.Available JSON and update properties directly
                if (e.Available != null)
                {
                    // A missing key counts as unavailable, and IsAvailable needs all three. For
                    // example {Audio:true, Video:true} gives Console false and IsAvailable false.
                    // A null status clears AvailableStatus but leaves the four flags at their
                    // previous values.
                    bool audio = e.Available["Audio"]?.GetValue<bool>() ?? false;
                    bool video = e.Available["Video"]?.GetValue<bool>() ?? false;
                    bool console = e.Available["Console"]?.GetValue<bool>() ?? false;
                    
                    AudioAvailable = audio;
                    CameraAvailable = video;
                    ConsoleAvailable = console;
                    IsAvailable = audio && video && console;
                    Logger.Debug($"Available status parsed - Audio: {audio}, Video: {video}, Console: {console}, Overall: {IsAvailable}");
                }
                
                Logger.Debug($"Available status event received - Status: {e.Available?.ToString()}");
            }
            catch (Exception ex)
            {
                Logger.Error($"Error handling available changed event - Error: {ex.Message}");
            }
        }
        ), null!);
    }

    /// <summary>
    /// Event handler for BYOD byoding status changed
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event arguments</param>
    private void OnByodingChanged(object? sender, ByodingChangedEventArgs e)
    {
        m_dispatcher.BeginInvoke(new Action(() =>
        {
            try
            {
                // Errors are logged and swallowed, so one bad event does not stop later ones.
                IsByoding = e.IsByoding;

                Logger.Info($"Byoding status event received - IsByoding: {e.IsByoding}");
            }
            catch (Exception ex)
            {
                Logger.Error($"Error handling byoding changed event - Error: {ex.Message}");
            }
        }
        ), null!);
    }

    /// <summary>
    /// Event handler for BYOD ingest changed
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event arguments</param>
    private void OnIngestChanged(object? sender, IngestChangedEventArgs e)
    {
        m_dispatcher.BeginInvoke(new Action(() =>
        {
            // Channel types other than Ingest, UsbIn and WirelessDongle are logged but change no
            // state.
            try
            {
                // Update ingest status based on channel type
                if (e.ChannelType == ChannelType.Ingest)
                {
                    StreamIngested = e.IsIngested;
                }
                else if (e.ChannelType == ChannelType.UsbIn)
                {
                    UsbIngested = e.IsIngested;
                }
                else if (e.ChannelType == ChannelType.WirelessDongle)
                {
                    WirelessDongleIngested = e.IsIngested;
                }
                
                Logger.Info($"Ingest status event received - ChannelType: {e.ChannelType}, IsIngested: {e.IsIngested}");
            }
            catch (Exception ex)
            {
                Logger.Error($"Error handling ingest changed event - Error: {ex.Message}");
            }
        }
        ), null!);
    }

    #endregion



    #region BYOD Control Methods

    /// <summary>
    /// Enter BYOD mode
    /// </summary>
    /// <returns>Success or failure</returns>
    public async Task<bool> EnterByodAsync()
    {
        Logger.Info($"Entering BYOD mode");
        
        // On any failure LeaveByodAsync runs to undo a partial entry. The result is false whether
        // or not the leave succeeded.
        try
        {
            // Enter BYOD mode
            await ByodApi.EnterAsync();
            
            Logger.Info($"Successfully entered BYOD mode");
            return true;
        }
        catch (Exception ex)
        {
            Logger.Error($"Unexpected error entering BYOD mode - Error: {ex.Message}");
            await HandleEnterByodException();
            return false;
        }
    }

    /// <summary>
    /// Handle exception when entering BYOD mode
    /// </summary>
    private async Task HandleEnterByodException()
    {
        try
        {
            Logger.Info($"Attempting to leave BYOD mode due to enter exception");
            // LeaveByodAsync catches its own errors, so this outer catch only sees failures from
            // the logging around it.
            var leaveSuccess = await this.LeaveByodAsync();
            if (leaveSuccess)
            {
                Logger.Info($"Successfully left BYOD mode after enter exception");
            }
            else
            {
                Logger.Warn($"Failed to leave BYOD mode after enter exception");
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"Error during cleanup after enter BYOD exception - Error: {ex.Message}");
        }
    }

    /// <summary>
    /// Leave BYOD mode
    /// </summary>
    /// <returns>Success or failure</returns>
    public async Task<bool> LeaveByodAsync()
    {
        Logger.Info("Leaving BYOD mode");
        
        // All three catch blocks return false; they differ only in the log text.
        try
        {
            // Leave BYOD mode
            await ByodApi.LeaveAsync();
            
            Logger.Info($"Successfully left BYOD mode");
            return true;
        }
        catch (TimeoutException ex)
        {
            Logger.Error($"Timeout leaving BYOD mode - Error: {ex.Message}");
            return false;
        }
        catch (InvalidOperationException ex)
        {
            Logger.Error($"Invalid operation leaving BYOD mode - Error: {ex.Message}");
            return false;
        }
        catch (Exception ex)
        {
            Logger.Error($"Unexpected error leaving BYOD mode - Error: {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// Check if BYOD ingest is available
    /// </summary>
    /// <returns>True if BYOD is available for ingest, false otherwise</returns>
    public async Task<bool?> IsIngestedAsync(ChannelType channelType)
    {
        Logger.Debug($"Checking ingest status - ChannelType: {channelType}");

        // Unlike the Get*IngestedAsync methods, this updates no property and returns null on
        // error, so callers can tell an error apart from "not ingested".
        try
        {
            var isIngested = await ByodApi.IsIngestedAsync(channelType);
            Logger.Debug($"Ingest status checked - ChannelType: {channelType}, IsIngested: {isIngested}");
            return isIngested;
        }
        catch (InvalidOperationException ex)
        {
            Logger.Error($"Invalid operation checking ingest status - ChannelType: {channelType}, Error: {ex.Message}");
            return null;
        }
        catch (Exception ex)
        {
            Logger.Error($"Unexpected error checking ingest status - ChannelType: {channelType}, Error: {ex.Message}");
            return null;
        }
    }

    /// <summary>
    /// Get current ingest status and update StreamIngested property
    /// </summary>
    /// <returns>True if stream ingested, false otherwise</returns>
    public async Task<bool> GetStreamIngestedAsync()
    {
        Logger.Debug("Getting stream ingested status");

        try
        {
            // This sets the property on the thread the continuation runs on, not through the
            // dispatcher. On error the property keeps its old value but the method returns false.
            var isIngested = await ByodApi.IsIngestedAsync(ChannelType.Ingest);
            Logger.Info($"Stream ingested status checked - IsIngested: {isIngested}");
            
            // Update StreamIngested property
            StreamIngested = isIngested;
            return isIngested;
        }
        catch (Exception ex)
        {
            Logger.Error($"Error getting stream ingested status - Error: {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// Get current ingest status and update UsbIngested property
    /// </summary>
    /// <returns>True if usb ingested, false otherwise</returns>
    public async Task<bool> GetUsbIngestedAsync()
    {
        Logger.Debug("Getting USB ingested status");

        try
        {
            // The same pattern as the stream check, for the UsbIn channel.
            var isIngested = await ByodApi.IsIngestedAsync(ChannelType.UsbIn);
            Logger.Info($"USB ingested status checked - IsIngested: {isIngested}");
            
            // Update UsbIngested property
            UsbIngested = isIngested;
            return isIngested;
        }
        catch (Exception ex)
        {
            Logger.Error($"Error getting USB ingested status - Error: {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// Get current ingest status and update WirelessDongleIngested property
    /// </summary>
    /// <returns>True if wireless dongle ingested, false otherwise</returns>
    public async Task<bool> GetWirelessDongleIngestedAsync()
    {
        Logger.Debug("Getting wireless dongle ingested status");

        try
        {
            // The same pattern as the stream check, for the WirelessDongle channel.
            var isIngested = await ByodApi.IsIngestedAsync(ChannelType.WirelessDongle);
            Logger.Info($"Wireless dongle ingested status checked - IsIngested: {isIngested}");
            
            // Update WirelessDongleIngested property
            WirelessDongleIngested = isIngested;
            return isIngested;
        }
        catch (Exception ex)
        {
            Logger.Error($"Error getting wireless dongle ingested status - Error: {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// Check if BYOD is currently active (byoding)
    /// </summary>
    /// <returns>True if BYOD is currently active, false otherwise</returns>
    public async Task<bool> IsByodingAsync()
    {
        Logger.Debug("Checking BYOD status");

        try
        {
            // Errors return false without changing IsByoding, so the result and the property can
            // disagree after a failure.
            var isByoding = await ByodApi.IsByodingAsync();
            
            // Update IsByoding property
            IsByoding = isByoding;

            Logger.Debug($"BYOD status checked - IsByoding: {isByoding}");
            return isByoding;
        }
        catch (InvalidOperationException ex)
        {
            Logger.Error($"Invalid operation checking BYOD status - Error: {ex.Message}");
            return false;
        }
        catch (Exception ex)
        {
            Logger.Error($"Unexpected error checking BYOD status - Error: {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// Get current available status
    /// </summary>
    /// <returns>Status JSON if available, null if device not available or error occurred</returns>
    public async Task<JsonNode?> GetAvailableAsync()
    {
        Logger.Debug("Getting BYOD availability status");

        try
        {
            // This parses the status the same way OnAvailableChanged does, but runs on the
            // caller's thread rather than the dispatcher.
            var status = await ByodApi.GetAvailableAsync();
            
            // Update AvailableStatus property
            AvailableStatus = status;
            
            // Parse status JSON and update properties directly
            if (status != null)
            {
                bool audio = status["Audio"]?.GetValue<bool>() ?? false;
                bool video = status["Video"]?.GetValue<bool>() ?? false;
                bool console = status["Console"]?.GetValue<bool>() ?? false;
                
                AudioAvailable = audio;
                CameraAvailable = video;
                ConsoleAvailable = console;
                IsAvailable = audio && video && console;
                Logger.Info($"BYOD availability retrieved - Audio: {audio}, Video: {video}, Console: {console}, Overall: {IsAvailable}");
            }
            Logger.Debug($"BYOD availability status retrieved - Status: {status?.ToString()}");
            return status;
        }
        catch (InvalidOperationException ex)
        {
            Logger.Error($"Invalid operation getting BYOD availability - Error: {ex.Message}");
            return null;
        }
        catch (Exception ex)
        {
            Logger.Error($"Unexpected error getting BYOD availability - Error: {ex.Message}");
            return null;
        }
    }

    /// <summary>
    /// Get current ingest type
    /// </summary>
    /// <returns>Current ingest type</returns>
    public async Task<IngestType> GetCurrentIngestTypeAsync()
    {
        Logger.Debug("Getting current ingest type");

        try
        {
            // Get current ingest status
            var ingestStatus = await IngestHelper.GetIngestStatusAsync();
            
            Logger.Info($"Current ingest type retrieved: {ingestStatus.CurrentType}");
            return ingestStatus.CurrentType;
        }
        catch (InvalidOperationException ex)
        {
            Logger.Error($"Invalid operation getting current ingest type - Error: {ex.Message}");
            return IngestType.None;
        }
        catch (Exception ex)
        {
            Logger.Error($"Unexpected error getting current ingest type - Error: {ex.Message}");
            return IngestType.None;
        }
    }

    #endregion

    #region Resource Management

    /// <summary>
    /// Release ViewModel resources
    /// </summary>
    public void Release()
    {
        Logger.Info("Releasing resources");

        // Only the five ByodApi handlers are removed; the ByodService device handlers stay
        // attached. Instance is static readonly and the constructor runs once, so nothing
        // subscribes again after Release.
        try
        {
            // Unsubscribe from events
            ByodApi.AvailableChanged -= OnAvailableChanged;
            ByodApi.ByodingChanged -= OnByodingChanged;
            ByodApi.IngestChanged -= OnIngestChanged;
            ByodApi.MicrophoneVolumeChanged -= OnMicrophoneVolumeChanged;
            ByodApi.SpeakerVolumeChanged -= OnSpeakerVolumeChanged;

            Logger.Info("Event subscriptions released");
        }
        catch (Exception ex)
        {
            Logger.Error($"Error releasing resources - Error: {ex.Message}");
        }
    }

    #endregion
}
