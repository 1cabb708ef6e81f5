using System;
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using UC.Common.Logging;

namespace Byod.Windows
{
    /// <summary>
    /// TipsWindow — displays tips/warnings and ensures it opens on the primary display
    /// </summary>
    public partial class TipsWindow : Window
    {
        /// <summary>
        /// Win32 calls are used so placement works in the physical pixels that Screen.Bounds
        /// reports, not in WPF's DPI-scaled units.
        /// </summary>
        [DllImport("user32.dll")] private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);
        [DllImport("user32.dll")] private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        [DllImport("user32.dll")] private static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        private static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        private const uint SWP_NOMOVE = 0x0002;
        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_SHOWWINDOW = 0x0040;
        private const int SW_MAXIMIZE = 3;
        private const int SW_RESTORE = 9;

        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        private bool _isDisplaySettingsSubscribed;
        private bool _isClosed;
        private DispatcherTimer _positionCheckTimer;
        private int _positionCheckCount;

        public TipsWindow()
        {
            InitializeComponent();

            // Listen to SourceInitialized to position window before it is shown
            SourceInitialized += TipsWindow_SourceInitialized;
            Loaded += TipsWindow_Loaded;
            Closed += TipsWindow_Closed;

            // Log DPI changes together with the current primary display bounds
            DpiChanged += (s, e) =>
            {
                try
                {
                    Logger.Info($"DPI Changed - OldDpi: {e.OldDpi.DpiScaleX:F2}x{e.OldDpi.DpiScaleY:F2}, NewDpi: {e.NewDpi.DpiScaleX:F2}x{e.NewDpi.DpiScaleY:F2}");
                    var primary = System.Windows.Forms.Screen.PrimaryScreen;
                    if (primary != null)
                    {
                        var bounds = primary.Bounds;
                        Logger.Info($"Primary screen bounds: {bounds.Width}x{bounds.Height} at ({bounds.Left}, {bounds.Top})");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error($"Error handling DPI change: {ex.Message}");
                }
            };

            // This subscribes in the constructor, so a window that is created but never shown
            // stays subscribed until Closed is raised.
            SubscribeToDisplaySettingsChanged();
        }

        /// <summary>
        /// Position window during SourceInitialized so no visible jump occurs when the window is shown.
        /// </summary>
        private void TipsWindow_SourceInitialized(object sender, EventArgs e)
        {
            try
            {
                EnsureWindowPosition();
            }
            catch (Exception ex)
            {
                Logger.Error($"Error in SourceInitialized: {ex.Message}");
            }
        }

        /// <summary>
        /// After Loaded, bring the window to the top and start watching its position.
        /// </summary>
        private void TipsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Ensure window top-most and focused
            Topmost = true;
            // Topmost is set here and again on every timer tick, because other topmost windows can
            // cover this one later.
            Focus();

            // Start polling to guarantee window stays on primary screen for 10 minutes
            StartPositionPolling();
        }

        /// <summary>
        /// Ensure the window is on the primary screen and maximized to cover the full display bounds.
        /// This method prefers Win32 positioning with the primary screen bounds.
        /// </summary>
        private void EnsureWindowPosition()
        {
            try
            {
                // Use Screen to directly get primary screen bounds, don't rely on DPI-dependent APIs
                System.Windows.Forms.Screen[] allScreens = System.Windows.Forms.Screen.AllScreens;
                System.Windows.Forms.Screen primaryScreen = null;

                // Find the primary screen
                foreach (System.Windows.Forms.Screen screen in allScreens)
                {
                    if (screen.Primary)
                    {
                        primaryScreen = screen;
                        break;
                    }
                }

                if (primaryScreen == null)
                {
                    Logger.Warn("Primary screen not found");
                    return;
                }

                // Get primary screen bounds in physical pixels (Screen.Bounds is already in device pixels)
                Rectangle screenBounds = primaryScreen.Bounds;

                // Try to get current window position (prefer Win32 rect if available so it's in the same coordinate system)
                var hwnd = new WindowInteropHelper(this).Handle;
                int windowCenterX;
                int windowCenterY;

                // GetWindowRect gives physical pixels, the same coordinate system as
                // Screen.FromPoint, so the center test matches the screen bounds even when DPI
                // scaling is not 100%.
                if (hwnd != IntPtr.Zero && GetWindowRect(hwnd, out var rect))
                {
                    // The center is used rather than the top-left corner so a window that spans
                    // two displays counts as being on the one that holds most of it.
                    windowCenterX = (rect.Left + rect.Right) / 2;
                    windowCenterY = (rect.Top + rect.Bottom) / 2;
                    Logger.Debug($"Win32 window rect: ({rect.Left}, {rect.Top}) - ({rect.Right}, {rect.Bottom})");
                }
                else
                {
                    // When there is no handle yet, WPF Left/Top/ActualWidth are in
                    // device-independent units, so at 150% scaling a window centered at physical
                    // x=2880 reports about 1920 here and may be matched to the wrong screen.
                    windowCenterX = (int)(Left + ActualWidth / 2);
                    windowCenterY = (int)(Top + ActualHeight / 2);
                    Logger.Debug($"WPF window position: ({Left:F0}, {Top:F0}), Size: {ActualWidth:F0}x{ActualHeight:F0}");
                }

                // Get the screen containing window center
                System.Windows.Forms.Screen windowScreen = System.Windows.Forms.Screen.FromPoint(
                    new System.Drawing.Point(windowCenterX, windowCenterY));

                // Screens are compared by DeviceName because FromPoint returns a new Screen
                // object, not the same instance as the one found in AllScreens.
                bool isOnPrimaryScreen = windowScreen.DeviceName == primaryScreen.DeviceName;
                bool isMaximized = WindowState == WindowState.Maximized;

                Logger.Debug($"Window center: ({windowCenterX}, {windowCenterY})");
                Logger.Debug($"Current screen: {windowScreen.DeviceName}");
                Logger.Debug($"Primary screen: {primaryScreen.DeviceName}");
                Logger.Debug($"IsOnPrimaryScreen: {isOnPrimaryScreen}, IsMaximized: {isMaximized}");

                // If already on primary screen and maximized, no need to reposition
                if (isOnPrimaryScreen && isMaximized)
                {
                    Logger.Debug("Window already on primary screen and maximized");
                    return;
                }

                Logger.Info("Repositioning window to primary screen");

                // Use Win32 API to force window to primary screen
                if (hwnd == IntPtr.Zero)
                {
                    Logger.Warn("Window handle is null, using fallback method");
                    FallbackToWpfMethod(screenBounds);
                    return;
                }

                // Restore from maximized state first (if needed)
                if (isMaximized)
                {
                    ShowWindow(hwnd, SW_RESTORE);
                }

                // Use SetWindowPos to directly set window to primary screen bounds
                bool success = SetWindowPos(
                    hwnd,
                    HWND_TOPMOST,
                    screenBounds.Left,
                    screenBounds.Top,
                    screenBounds.Width,
                    screenBounds.Height,
                    SWP_SHOWWINDOW);

                if (!success)
                {
                    Logger.Warn("SetWindowPos failed, using fallback method");
                    FallbackToWpfMethod(screenBounds);
                    return;
                }

                // Show window in maximized state
                ShowWindow(hwnd, SW_MAXIMIZE);

                // Ensure window stays topmost
                SetWindowPos(hwnd, HWND_TOPMOST, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_SHOWWINDOW);
            }
            catch (Exception ex)
            {
                // If any Win32 step throws, the primary screen is looked up again because the
                // first lookup's variables are scoped to the try block.
                Logger.Error($"Error setting window position: {ex.Message}");

                // Win32 method failed, use WPF method
                try
                {
                    System.Windows.Forms.Screen[] allScreens = System.Windows.Forms.Screen.AllScreens;
                    System.Windows.Forms.Screen primaryScreen = null;

                    foreach (System.Windows.Forms.Screen screen in allScreens)
                    {
                        if (screen.Primary)
                        {
                            primaryScreen = screen;
                            break;
                        }
                    }

                    if (primaryScreen != null)
                    {
                        FallbackToWpfMethod(primaryScreen.Bounds);
                    }
                }
                catch (Exception fallbackEx)
                {
                    Logger.Error($"Fallback method failed: {fallbackEx.Message}");
                }
            }
        }

        /// <summary>
        /// Use WPF properties to move the window to the given rect (in device pixels) and maximize it.
        /// Used as a fallback when Win32 methods fail.
        /// </summary>
        private void FallbackToWpfMethod(Rectangle bounds)
        {
            try
            {
                // Restore from maximized state first
                if (WindowState == WindowState.Maximized)
                {
                    // WPF ignores Left/Top changes for a maximized window, so it is set to Normal
                    // first.
                    WindowState = WindowState.Normal;
                }

                // Set WPF position to primary screen bounds, then maximize
                Left = bounds.Left;
                Top = bounds.Top;
                WindowState = WindowState.Maximized;
            }
            catch (Exception ex)
            {
                Logger.Error($"WPF fallback error: {ex.Message}");
            }
        }

        /// <summary>
        /// Close button event handler
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.Info("Close button clicked, closing window");
                Close();
            }
            catch (Exception ex)
            {
                Logger.Error($"Error handling Close button click: {ex.Message}");
            }
        }

        /// <summary>
        /// OK button event handler
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.Info("OK button clicked, closing window");
                Close();
            }
            catch (Exception ex)
            {
                Logger.Error($"Error handling OK button click: {ex.Message}");
            }
        }

        /// <summary>
        /// Set the content of the window
        /// </summary>
        /// <param name="content">Content</param>
        public void SetContent(string content)
        {
            // ContentText is null only if InitializeComponent has not run; in that case the text
            // is dropped without error.
            if (ContentText != null)
            {
                ContentText.Text = content;
            }
        }

        /// <summary>
        /// Show the window (static method)
        /// </summary>
        /// <param name="content">Content</param>
        /// <param name="owner">Owner window</param>
        public static void Show(string content, Window owner = null)
        {
            try
            {
                var window = new TipsWindow();
                window.SetContent(content);

                if (owner != null)
                {
                    window.Owner = owner;
                }

                Logger.Info($"Showing tips window with content: {content}");
                window.Show();
            }
            catch (Exception ex)
            {
                Logger.Error($"Error showing tips window: {ex.Message}");
            }
        }

        /// <summary>
        /// Show the window as modal dialog (static method)
        /// </summary>
        /// <param name="content">Content</param>
        /// <param name="owner">Owner window</param>
        public static void ShowDialog(string content, Window owner = null)
        {
            try
            {
                var window = new TipsWindow();
                window.SetContent(content);

                if (owner != null)
                {
                    window.Owner = owner;
                }

                Logger.Info($"Showing modal tips window with content: {content}");
                // ShowDialog blocks until the window closes, while Show returns at once; both
                // swallow and log construction or show errors, so the caller gets no exception
                // either way.
                window.ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.Error($"Error showing modal tips window: {ex.Message}");
            }
        }

        /// <summary>
        /// Subscribe to display settings changed events so the window can adjust its position when display settings change.
        /// </summary>
        private void SubscribeToDisplaySettingsChanged()
        {
            // The flag prevents a double subscription, since a second += would make each display
            // change run twice.
            if (!_isDisplaySettingsSubscribed)
            {
                try
                {
                    // SystemEvents is static and keeps a reference to this handler, which keeps
                    // the window alive until it unsubscribes in Closed.
                    Microsoft.Win32.SystemEvents.DisplaySettingsChanged += OnDisplaySettingsChanged;
                    _isDisplaySettingsSubscribed = true;
                }
                catch (Exception ex)
                {
                    Logger.Error($"Error subscribing to display settings: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Unsubscribe from display settings changed events (cleanup).
        /// </summary>
        private void UnsubscribeFromDisplaySettingsChanged()
        {
            if (_isDisplaySettingsSubscribed)
            {
                try
                {
                    Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= OnDisplaySettingsChanged;
                    _isDisplaySettingsSubscribed = false;
                }
                catch (Exception ex)
                {
                    Logger.Error($"Error unsubscribing from display settings: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Handle display settings changed; attempt to reposition to primary screen.
        /// </summary>
        private void OnDisplaySettingsChanged(object sender, EventArgs e)
        {
            try
            {
                Logger.Info("Display settings changed, adjusting window position");

                // Delay repositioning slightly to allow Win32 API and WPF APIs to settle after display change
                System.Threading.Tasks.Task.Delay(500)
                    .ContinueWith(_ =>
                    {
                        try
                        {
                            Dispatcher.Invoke(() =>
                            {
                                // The window can close during the delay, so _isClosed is checked
                                // on the UI thread before the window is touched.
                                if (!_isClosed)
                                {
                                    EnsureWindowPosition();
                                }
                            });
                        }
                        catch (Exception ex)
                        {
                            Logger.Error($"Error adjusting window: {ex.Message}");
                        }
                    });
            }
            catch (Exception ex)
            {
                Logger.Error($"Error handling display settings change: {ex.Message}");
            }
        }

        /// <summary>
        /// Start a periodic check (every 1 second) to ensure the window is always on the primary screen for 10 minutes.
        /// </summary>
        private void StartPositionPolling()
        {
            try
            {
                // Loaded can fire more than once, for example after re-parenting, so an existing
                // timer is kept rather than a second one being started.
                if (_positionCheckTimer != null)
                {
                    return;
                }

                _positionCheckTimer = new DispatcherTimer();
                _positionCheckTimer.Interval = TimeSpan.FromMilliseconds(1000);
                _positionCheckTimer.Tick += OnPositionCheckTimer;
                _positionCheckTimer.Start();
                // The counter is reset only when a new timer is created, so the 600-tick limit
                // counts from the first start.
                _positionCheckCount = 0;
            }
            catch (Exception ex)
            {
                Logger.Error($"Error starting position polling: {ex.Message}");
            }
        }

        /// <summary>
        /// Stop the periodic position check timer and cleanup.
        /// </summary>
        private void StopPositionPolling()
        {
            try
            {
                if (_positionCheckTimer != null)
                {
                    _positionCheckTimer.Stop();
                    // The Tick handler is detached so the dispatcher does not keep a reference to
                    // this window after polling ends.
                    _positionCheckTimer.Tick -= OnPositionCheckTimer;
                    _positionCheckTimer = null;
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error stopping position polling: {ex.Message}");
            }
        }

        /// <summary>
        /// Timer tick handler: ensure window is positioned on primary screen and bring it forward.
        /// Stops after 10 minutes.
        /// </summary>
        private void OnPositionCheckTimer(object sender, EventArgs e)
        {
            try
            {
                // A tick that is already queued can still run after Closed, so it stops the timer
                // instead of touching a closed window.
                if (_isClosed)
                {
                    StopPositionPolling();
                    return;
                }

                _positionCheckCount++;

                // Check and adjust position
                EnsureWindowPosition();

                // Bring window to front
                Topmost = true;

                // Stop after 10 minutes (600 checks at 1 second intervals)
                if (_positionCheckCount >= 600)
                {
                    StopPositionPolling();
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error in position check timer: {ex.Message}");
            }
        }

        /// <summary>
        /// Window closed handler: stop polling and unsubscribe.
        /// </summary>
        private void TipsWindow_Closed(object sender, EventArgs e)
        {
            try
            {
                // This flag is set first so that delayed display-change callbacks and pending
                // timer ticks see the window as closed.
                _isClosed = true;
                StopPositionPolling();
                UnsubscribeFromDisplaySettingsChanged();
            }
            catch (Exception ex)
            {
                Logger.Error($"Error during cleanup: {ex.Message}");
            }
        }
    }
}
