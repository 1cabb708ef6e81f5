/*
 * Keeps one lazily created, topmost, maximized window on the primary screen that hosts the
 * ToastMessage control, so any code can show a toast through static calls. ShowToast, HideToast
 * and DisposeGlobalToast each run their work on the application dispatcher and take a shared lock
 * before touching the static instance. ShowToast creates the window on demand and shows it before
 * passing the message on. Hiding keeps the window for reuse, while any close clears the instance
 * so the next ShowToast builds a fresh one. While the window is open it listens for display
 * setting changes and repositions itself after a short delay.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.Linq;
using UC.Common.Logging;
using Microsoft.Win32;
using System.Threading.Tasks;

namespace Byod.Windows
{
    /// <summary>
    /// Global toast window that displays toast messages in the center of the screen
    /// This window is independent and displays across all windows
    /// </summary>
    public partial class GlobalToastWindow : Window
    {
        /// <summary>
        /// Shared singleton that is null until the first ShowToast and null again after the window
        /// closes; every read and write in this class happens under _lock.
        /// </summary>
        private static GlobalToastWindow _instance;
        private static readonly object _lock = new object();
        /// <summary>
        /// Guards against adding or removing the handler twice on the static SystemEvents event,
        /// which keeps a reference to this window for as long as the handler is attached.
        /// </summary>
        private bool _isDisplaySettingsSubscribed = false;
        /// <summary>
        /// Set by the Closed handler so that delayed repositioning callbacks arriving after the
        /// close do nothing.
        /// </summary>
        private bool _isClosed = false;

        /// <summary>
        /// Show toast message at global level
        /// </summary>
        /// <param name="message">Toast message content</param>
        /// <param name="duration">Display duration in milliseconds, default 3000ms</param>
        public static void ShowToast(string message, int duration = 3000)
        {
            try
            {
                // Invoke blocks the caller until the work has run on the UI thread, where windows
                // must be created and shown; if Application.Current is null, the resulting
                // exception is caught below and only logged.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    lock (_lock)
                    {
                        EnsureInstance();
                        if (_instance != null)
                        {
                            // Show is called only when the window is hidden, so repeated toasts
                            // reuse the window that is already on screen.
                            if (!_instance.IsVisible)
                            {
                                _instance.Show();
                            }
                            
                            _instance.ShowToastInternal(message, duration);
                            Logger.Info($"Showing global toast: {message}");
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.Error($"Error showing toast: {ex.Message}");
            }
        }

        /// <summary>
        /// Hide current toast message
        /// </summary>
        public static void HideToast()
        {
            try
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    lock (_lock)
                    {
                        if (_instance != null)
                        {
                            // The toast control is cleared before the window is hidden, and the
                            // instance is kept so the next ShowToast only has to show it again.
                            _instance.HideToastInternal();
                            
                            if (_instance.IsVisible)
                            {
                                _instance.Hide();
                            }
                        }
                        Logger.Info("Hidden global toast");
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.Error($"Error hiding toast: {ex.Message}");
            }
        }

        /// <summary>
        /// Clean up singleton instance and resources
        /// </summary>
        public static void DisposeGlobalToast()
        {
            try
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    lock (_lock)
                    {
                        if (_instance != null)
                        {
                            // Properly close and clean up the instance
                            _instance.Close();
                            // Close also raises the Closed handler added in EnsureInstance, which
                            // takes _lock again on the same thread; Monitor locks are re-entrant,
                            // so this does not block.
                            _instance = null;
                        }
                        Logger.Info("Disposed global toast resources");
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.Error($"Error disposing global toast: {ex.Message}");
            }
        }

        /// <summary>
        /// Ensure singleton instance exists
        /// </summary>
        private static void EnsureInstance()
        {
            if (_instance == null)
            {
                _instance = new GlobalToastWindow();
                // A closed WPF window cannot be shown again, so dropping the reference on any
                // close, however it happens, makes the next EnsureInstance build a new window.
                _instance.Closed += (sender, e) => { 
                    lock (_lock)
                    {
                        _instance = null; 
                    }
                };
                Logger.Info("Created global toast window instance");
            }
        }

        /// <summary>
        /// The display-settings listener is attached here, so it is active from creation, before
        /// the window is first shown, and is removed only when the window closes.
        /// </summary>
        public GlobalToastWindow()
        {
            InitializeComponent();
            Loaded += GlobalToastWindow_Loaded;
            Closed += GlobalToastWindow_Closed;
            
            // Subscribe to display settings changes to handle resolution changes
            SubscribeToDisplaySettingsChanged();
            
            Logger.Debug("GlobalToastWindow initialized with display settings monitoring");
        }

        /// <summary>
        /// Handle window loaded event
        /// </summary>
        private void GlobalToastWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Positioning waits for Loaded so the window state applies to a window that already
            // has a handle on screen.
            EnsureWindowPosition();
            
            this.Topmost = true;
            
            Logger.Debug("GlobalToastWindow loaded and positioned");
        }

        /// <summary>
        /// Ensure window is properly positioned on primary screen and maximized
        /// </summary>
        private void EnsureWindowPosition()
        {
            try
            {
                // Get primary screen bounds
                var primaryScreen = System.Windows.Forms.Screen.PrimaryScreen;
                if (primaryScreen != null)
                {
                    var primaryBounds = primaryScreen.Bounds;
                    
                    // Position window on primary screen
                    this.Left = primaryBounds.Left;
                    this.Top = primaryBounds.Top;
                    // Left and Top are set first so the window sits on the primary screen, and
                    // maximizing then fills that screen rather than whichever monitor the window
                    // was on.
                    this.WindowState = WindowState.Maximized;
                    
                    Logger.Debug($"Positioned window on primary screen at ({primaryBounds.Left}, {primaryBounds.Top}) and maximized");
                    Logger.Debug($"Primary screen bounds: {primaryBounds.Width}x{primaryBounds.Height}");
                }
                else
                {
                    // Fall back to the origin and let maximizing pick the screen
                    this.Left = 0;
                    this.Top = 0;
                    this.WindowState = WindowState.Maximized;
                    Logger.Warn("Primary screen not found, using maximized state on default screen");
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error setting window position: {ex.Message}");
                // Even if positioning fails, ensure window is maximized
                this.WindowState = WindowState.Maximized;
                Logger.Info("Using maximized window state as fallback");
            }
        }

        /// <summary>
        /// 订阅显示设置变化事件
        /// </summary>
        private void SubscribeToDisplaySettingsChanged()
        {
            if (!_isDisplaySettingsSubscribed)
            {
                try
                {
                    // Because SystemEvents is static, this subscription holds the window alive
                    // until UnsubscribeFromDisplaySettingsChanged runs on close.
                    SystemEvents.DisplaySettingsChanged += OnDisplaySettingsChanged;
                    _isDisplaySettingsSubscribed = true;
                    Logger.Debug("GlobalToastWindow subscribed to display settings changes");
                }
                catch (Exception ex)
                {
                    Logger.Error($"Error subscribing to display settings changes: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// 取消订阅显示设置变化事件
        /// </summary>
        private void UnsubscribeFromDisplaySettingsChanged()
        {
            if (_isDisplaySettingsSubscribed)
            {
                try
                {
                    SystemEvents.DisplaySettingsChanged -= OnDisplaySettingsChanged;
                    // The flag is cleared only after a successful removal, so a failed attempt can
                    // be retried on a later call.
                    _isDisplaySettingsSubscribed = false;
                    Logger.Debug("GlobalToastWindow unsubscribed from display settings changes");
                }
                catch (Exception ex)
                {
                    Logger.Error($"Error unsubscribing from display settings changes: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// 处理显示设置变化
        /// </summary>
        private void OnDisplaySettingsChanged(object sender, EventArgs e)
        {
            try
            {
                Logger.Info("GlobalToastWindow detected display settings change, adjusting window size");
                
                // 延迟执行以确保屏幕设置已稳定
                Task.Delay(300).ContinueWith(_ =>
                {
                    try
                    {
                        // The continuation runs on a thread pool thread, so window properties are
                        // changed through this window's dispatcher, and its errors are caught and
                        // logged here because nothing awaits the task.
                        Dispatcher.Invoke(() =>
                        {
                            // The flag is checked on the dispatcher after the 300 ms wait, so a
                            // window closed during the delay is left untouched.
                            if (!_isClosed)
                            {
                                // 重新调整窗口位置和大小
                                EnsureWindowPosition();
                                
                                Logger.Debug("GlobalToastWindow size adjusted after display settings change");
                            }
                        });
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Error adjusting GlobalToastWindow after display change: {ex.Message}");
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.Error($"Error handling display settings change in GlobalToastWindow: {ex.Message}");
            }
        }

        /// <summary>
        /// Internal method to show toast
        /// </summary>
        public void ShowToastInternal(string message, int duration = 3000)
        {
            try
            {
                // The message and the duration in milliseconds go to the hosted ToastMessage
                // control, and any exception it throws is logged rather than passed back to the
                // static caller.
                ToastMessage.ShowToast(message, duration);
                Logger.Info($"Showing toast: {message}");
            }
            catch (Exception ex)
            {
                Logger.Error($"Error showing toast: {ex.Message}");
            }
        }

        /// <summary>
        /// Internal method to hide toast
        /// </summary>
        public void HideToastInternal()
        {
            try
            {
                // Only the toast control is hidden here; hiding the window itself is left to the
                // static HideToast.
                ToastMessage.HideToast();
                Logger.Info("Toast hidden");
            }
            catch (Exception ex)
            {
                Logger.Error($"Error hiding toast: {ex.Message}");
            }
        }

        /// <summary>
        /// Check if currently displaying toast
        /// </summary>
        public bool IsToastVisible => ToastMessage.IsVisible;

        /// <summary>
        /// Handle window closed event for cleanup
        /// </summary>
        private void GlobalToastWindow_Closed(object sender, EventArgs e)
        {
            try
            {
                // The flag is set before unsubscribing, so pending display-change callbacks treat
                // the window as closed even if removing the handler throws.
                _isClosed = true;
                
                // 取消显示设置变化订阅
                UnsubscribeFromDisplaySettingsChanged();
                
                Logger.Debug("GlobalToastWindow closed and cleaned up");
            }
            catch (Exception ex)
            {
                Logger.Error($"Error during GlobalToastWindow cleanup: {ex.Message}");
            }
        }

        /// <summary>
        /// Handle window closed event for cleanup
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            // base.OnClosed raises the Closed event, so the handlers that clear the singleton and
            // unsubscribe run before the toast control is disposed below.
            base.OnClosed(e);
            
            // Dispose of the Toast component
            ToastMessage?.Dispose();
            
            Logger.Info("GlobalToastWindow closed and resources cleaned");
        }
    }
}
