/*
 * A window that shows either a guide card panel over a background image or a fullscreen camera
 * feed, depending on device type, which screen it is on and the state of the shared ByodViewModel
 * singleton. Each relevant change on that view model leads to UpdateComponentsVisibility, which
 * computes three flags and passes them to UpdateCamera, then shows either the camera or the guide
 * panel. SetScreenInfo supplies the screen data that both decisions depend on. Loading starts
 * status queries and, on IFP devices, pin code polling and UDI monitoring. Closing reverses those
 * steps and stops the camera.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using Byod.Components;
using Byod.Services;
using Byod.ViewModels;
using Byod.Utils;
using Cvte.Windows.Localization;
using UC.Common.Logging;
using UC.Common;
using System.Windows.Forms;
using Win.Communication;
using System.Linq;
using Byod.Services.Share;

namespace Byod.Windows
{
    /// <summary>
    /// ByodGuideWindow.xaml
    /// </summary>
    public partial class ByodGuideWindow : Window, IScreenAwareWindow
    {
        /// <summary>
        /// Null until SetScreenInfo runs, and then `_screenInfo?.ScreenNumber == 1` is false, so
        /// the camera is never shown.
        /// </summary>
        private ExtendedScreenInfo? _screenInfo;
        private ByodViewModel _byodViewModel;
        /// <summary>
        /// Chooses between ByodGuideConsole and ByodGuideCommon in UpdateByodGuideCardList; it
        /// stays false, the common layout, until SetScreenInfo sets it.
        /// </summary>
        private bool _useConsoleLayout = false;
        /// <summary>
        /// Guards _cameraStarting so that two overlapping UpdateCamera calls cannot both begin a
        /// camera start; the flag is cleared in a finally block whether the start succeeds or
        /// throws.
        /// </summary>
        private readonly object _cameraLock = new object();
        private bool _cameraStarting = false;

        // Add dependency property for console screen
        public static readonly DependencyProperty IsConsoleScreenProperty =
            DependencyProperty.Register("IsConsoleScreen", typeof(bool), typeof(ByodGuideWindow),
                new PropertyMetadata(false));

        /// <summary>
        /// Registered as a dependency property so XAML can bind to it; SetScreenInfo is the only
        /// place in this class that sets it.
        /// </summary>
        public bool IsConsoleScreen
        {
            get => (bool)GetValue(IsConsoleScreenProperty);
            set => SetValue(IsConsoleScreenProperty, value);
        }

        public ByodGuideWindow()
        {
            InitializeComponent();

            // Subscribe to window events
            Closed += ByodGuideWindow_Closed;
            Loaded += ByodGuideWindow_Loaded;

            // Subscribe to ByodViewModel changes
            _byodViewModel = ByodViewModel.Instance;
            // The view model is a long-lived singleton. The handler is removed in
            // ByodGuideWindow_Closed so the singleton stops holding a reference to a closed
            // window.
            _byodViewModel.PropertyChanged += OnByodViewModelPropertyChanged;
        }

        public void SetScreenInfo(ExtendedScreenInfo screenInfo)
        {
            _screenInfo = screenInfo;
            // This does not call UpdateComponentsVisibility. If it runs after the window has
            // loaded, the panel switch waits for the next relevant view model property change.
            _useConsoleLayout = SystemHelper.IsConsoleLayoutScreen(screenInfo.HardwareId, screenInfo.IsPrimary);

            // Update IsConsoleScreen property dynamically
            IsConsoleScreen = _useConsoleLayout;

            Logger.Info($"ByodGuideWindow set -  Primary: {screenInfo.IsPrimary}, " +
                       $"HardwareId: {screenInfo.HardwareId}, " +
                       $"UseConsoleLayout: {_useConsoleLayout}, " +
                       $"ScreenNumber: {screenInfo.ScreenNumber}");
        }

        /// <summary>
        /// The handler is async void and awaits nothing. Each discarded task only surfaces
        /// exceptions thrown before its first await into this try block; later failures are not
        /// caught here.
        /// </summary>
        private async void ByodGuideWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Initialize components visibility based on current state
                UpdateComponentsVisibility();

                // Initialize ByodGuideViewModel when window loads
                _ = ByodGuideViewModel.Instance.InitAsync();

                // Check and set IsByoding state for existing BYOD connections
                _ = ByodViewModel.Instance.GetUsbIngestedAsync();
                // These queries return nothing to this method. Their results are expected to
                // arrive as PropertyChanged notifications, which then drive
                // UpdateComponentsVisibility.
                _ = ByodViewModel.Instance.GetStreamIngestedAsync();
                _ = ByodViewModel.Instance.GetWirelessDongleIngestedAsync();

                // Start pin code polling and enable UDI monitoring for IFP devices
                if (SystemHelper.IsIfpDevice)
                {
                    // Only IFP devices start polling and monitoring, and ByodGuideWindow_Closed
                    // stops both under the same condition, so each start has a matching stop.
                    ByodGuideViewModel.Instance.StartPinCodePolling();
                    ShareService.Instance.EnableUdiMonitoring();
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error initializing ByodGuideViewModel on window loaded: " + ex.Message);
            }
        }

        /// <summary>
        /// Teardown mirrors the constructor and the Loaded handler: unsubscribe, stop IFP polling
        /// and monitoring, then stop the camera.
        /// </summary>
        private void ByodGuideWindow_Closed(object sender, EventArgs e)
        {
            // Unsubscribe from events
            if (_byodViewModel != null)
            {
                _byodViewModel.PropertyChanged -= OnByodViewModelPropertyChanged;
            }

            // Stop pin code polling and disable UDI monitoring for IFP devices
            if (SystemHelper.IsIfpDevice)
            {
                ByodGuideViewModel.Instance.StopPinCodePolling();
                ShareService.Instance.DisableUdiMonitoring();
            }

            // Dispose camera
            CameraComponent.StopCamera();
        }

        #region User Input Events
        /// <summary>
        /// When ByodManagerBase.Instance is null the click does nothing. A failure in the leave
        /// request is logged and shown as a 3000 ms toast rather than escaping the async void
        /// handler.
        /// </summary>
        private async void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Check if ByodManager instance exists
                if (ByodManagerBase.Instance != null)
                {
                    // Use unified exit BYOD handling logic
                    await ByodManagerBase.Instance.HandleLeaveByodRequestAsync();
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Exit button handling failed: " + ex.Message);
                // Show error message to user
                ToastMessage.ShowToast(Lang.Get("Lang.Messages.FailedToLeaveByod"), 3000);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Exposes the named XAML element so other code can reach the guide card list.
        /// </summary>
        public ByodGuideCommon GetByodGuideCardList()
        {
            return ByodGuideCommon;
        }

        public Camera GetCameraComponent()
        {
            return CameraComponent;
        }
        #endregion

        #region Private Methods
        private void OnByodViewModelPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Only these five property names trigger a refresh; every other notification is
            // ignored. The names are string literals, so a renamed view model property would no
            // longer match.
            bool isByoStateToggling = e.PropertyName == "StreamIngested" || e.PropertyName == "UsbIngested" || e.PropertyName == "WirelessDongleIngested";
            bool isByoStateChanged = e.PropertyName == "IsAvailable" || e.PropertyName == "IsByoding";

            if (isByoStateToggling || isByoStateChanged )
            {
                Logger.Info($"ByodViewModel property changed: {e.PropertyName}");

                // Ensure UI updates happen on the correct dispatcher
                if (Dispatcher.CheckAccess())
                {
                    UpdateComponentsVisibility();
                }
                else
                {
                    // BeginInvoke queues the update and returns at once, so a change raised off
                    // the UI thread is applied later on the window's dispatcher.
                    Dispatcher.BeginInvoke(new Action(() => UpdateComponentsVisibility()));
                }
            }
        }

        private void UpdateComponentsVisibility()
        {
            try
            {
                // if is bar, and main screen, show camera. Otherwise, hide camera
                var isCameraVisible = SystemHelper.IsBarDevice && _screenInfo?.ScreenNumber == 1;

                // if StreamIngested is true and IsAvailable is true, show camera. Otherwise, hide camera
                // IsAvailable is necessary to avoid showing up camera in the background
                var isHdmiIngested = _byodViewModel.StreamIngested && _byodViewModel.IsAvailable && isCameraVisible;

                // Example: on a bar device, screen 1, with StreamIngested and IsAvailable true,
                // the flags are show=true, start=true, stop=false, and the camera starts. If
                // IsAvailable and IsByoding then both become false, stop=true and the camera is
                // stopped and hidden. With IsAvailable false and IsByoding true, nothing stops,
                // but start is false, so the camera is hidden.
                var isCameraStop = !_byodViewModel.IsByoding && !_byodViewModel.IsAvailable;

                Logger.Info($"Component visibility logic - Screen: {_screenInfo?.ScreenNumber}, " +
                           $"StreamIngested: {_byodViewModel.StreamIngested}, UsbIngested: {_byodViewModel.UsbIngested}, WirelessDongleIngested: {_byodViewModel.WirelessDongleIngested}, " +
                           $"IsAvailable: {_byodViewModel.IsAvailable}, IsByoding: {_byodViewModel.IsByoding}");

                UpdateCamera(isCameraVisible, isHdmiIngested, isCameraStop);

                // Camera visibility is read after UpdateCamera has run. If the start threw, the
                // camera was hidden, so the guide panel and background are shown instead.
                if (isCameraVisible && isHdmiIngested && CameraComponent.Visibility == Visibility.Visible)
                {
                    ByodGuideCommon.Visibility = Visibility.Hidden;
                    ByodGuideConsole.Visibility = Visibility.Hidden;
                    BackgroundImage.Visibility = Visibility.Hidden;
                }
                else
                {
                    UpdateByodGuideCardList();
                    BackgroundImage.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error updating components visibility: " + ex.Message);
            }
        }

        /// <summary>
        /// The precedence is fixed: stop wins and returns early, then a show-and-start request, and
        /// otherwise the camera is hidden.
        /// </summary>
        private void UpdateCamera(bool shouldShow, bool shouldStart, bool shouldStop)
        {
            try
            {
                Logger.Info($"UpdateCamera - Show: {shouldShow}, Start: {shouldStart}, Stop: {shouldStop}, Current Visibility: {CameraComponent.Visibility}");

                if (shouldStop)
                {
                    Logger.Info("Stopping camera due to conditions not met");
                    CameraComponent.StopCamera();
                    CameraComponent.Visibility = Visibility.Hidden;
                    return;
                }

                // The three early returns skip a start that is already running or already done.
                // The lock is released before the slow UI work, so the flag, not the lock, keeps a
                // second caller out.
                if (shouldShow && shouldStart)
                {
                    // Thread-safe camera start with concurrent call prevention
                    lock (_cameraLock)
                    {
                        // Check if camera is already starting to prevent concurrent calls
                        if (_cameraStarting)
                        {
                            Logger.Info("Camera is already starting, skipping duplicate start request");
                            return;
                        }

                        // Check if camera is already starting or capturing (internal state)
                        if (CameraComponent.IsStartingOrCapturing)
                        {
                            Logger.Info("Camera is already starting or capturing (internal state), skipping restart");
                            return;
                        }

                        // Check if camera is already visible and should be running
                        if (CameraComponent.Visibility == Visibility.Visible)
                        {
                            Logger.Info("Camera component already visible and presumably running, skipping restart");
                            return;
                        }

                        _cameraStarting = true;
                    }

                    try
                    {
                        // First hide ByodGuideCommon and ByodGuideConsole, then show camera
                        ByodGuideCommon.Visibility = Visibility.Hidden;
                        ByodGuideConsole.Visibility = Visibility.Hidden;
                        CameraComponent.Visibility = Visibility.Visible;
                        Logger.Info("Camera visibility set to Visible");

                        // Force UI update to ensure visibility is applied before starting camera
                        CameraComponent.InvalidateVisual();
                        // Layout is applied, and the following Render-priority Dispatcher.Invoke
                        // with an empty delegate lets pending dispatcher work run, so the
                        // component is laid out and visible before StartCameraFullscreen is
                        // called.
                        CameraComponent.UpdateLayout();

                        // Wait for UI thread to process visibility change and layout
                        Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, () => { });

                        // Verify visibility state before starting camera
                        Logger.Info($"After visibility setting - Camera Visibility: {CameraComponent.Visibility}, IsVisible: {CameraComponent.IsVisible}");

                        // Now start camera in fullscreen mode
                        CameraComponent.StartCameraFullscreen();
                    }
                    catch
                    {
                        // The camera is hidden and stopped before the rethrow, so a failed start
                        // leaves no visible, half-started camera. The outer catch logs the error.
                        CameraComponent.Visibility = Visibility.Hidden;
                        CameraComponent.StopCamera();
                        throw;
                    }
                    finally
                    {
                        // Reset the flag regardless of success/failure
                        lock (_cameraLock)
                        {
                            // The flag is reset under the same lock that set it, so the next
                            // UpdateCamera call sees a consistent value.
                            _cameraStarting = false;
                        }
                    }
                }
                else
                {
                    // Ensure camera is completely stopped and hidden when conditions are not met
                    Logger.Info($"Hiding camera component - ShouldShow: {shouldShow}, ShouldStart: {shouldStart}");
                    // Hiding only happens when the camera is not already hidden, so repeated
                    // refreshes with the same flags do not call StopCamera again.
                    if (CameraComponent.Visibility != Visibility.Hidden)
                    {
                        CameraComponent.StopCamera();
                        CameraComponent.Visibility = Visibility.Hidden;
                        Logger.Info("Camera component stopped and hidden");
                    }
                    else
                    {
                        Logger.Info("Camera component already hidden");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error updating camera component: " + ex.Message);
            }
        }

        /// <summary>
        /// Exactly one guide panel is made visible, chosen by _useConsoleLayout, and the other is
        /// hidden.
        /// </summary>
        private void UpdateByodGuideCardList()
        {
            try
            {
                Logger.Info($"Showing BYOD guide card list (UseConsoleLayout: {_useConsoleLayout})");

                if (_useConsoleLayout)
                {
                    ByodGuideConsole.Visibility = Visibility.Visible;
                    ByodGuideCommon.Visibility = Visibility.Hidden;
                }
                else
                {
                    ByodGuideCommon.Visibility = Visibility.Visible;
                    ByodGuideConsole.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error updating BYOD guide card list: " + ex.Message);
            }
        }

        #endregion
    }
}
