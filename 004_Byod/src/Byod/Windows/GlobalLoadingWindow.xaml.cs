using System;
using System.Windows;
using UC.Common.Logging;

namespace Byod.Windows
{
    /// <summary>
    /// GlobalLoadingWindow.xaml
    /// </summary>
    public partial class GlobalLoadingWindow : Window, Byod.Utils.IScreenAwareWindow
    {
        /// <summary>
        /// Singleton instance of GlobalLoadingWindow
        /// </summary>
        private static GlobalLoadingWindow? _instance = null;
        /// <summary>
        /// Serialises every access to _instance, whether from Dispose, the visibility query or
        /// OnClosed.
        /// </summary>
        private static readonly object _lock = new object();

        /// <summary>
        /// Constructor
        /// </summary>
        public GlobalLoadingWindow()
        {
            InitializeComponent();

            // Subscribe to window events
            Loaded += GlobalLoadingWindow_Loaded;
        }

        /// <summary>
        /// Global method for any window to dispose the global loading window
        /// </summary>
        public static void DisposeGlobalLoading()
        {
            // Runs synchronously on the UI thread; calling it when no instance exists does
            // nothing.
            try
            {
                // Ensure UI operations run on the UI thread
                Application.Current.Dispatcher.Invoke(() =>
                {
                    lock (_lock)
                    {
                        if (_instance != null)
                        {
                            _instance.LoadingOverlay.Dispose();
                            // Close triggers OnClosed, which disposes the overlay again and
                            // re-enters the lock. This works because lock is reentrant on the same
                            // thread, and _instance still matches at that point.
                            _instance.Close();
                            _instance = null;
                            Logger.Info("Disposed global loading window");
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.Error("Error disposing global loading: " + ex.Message);
            }
        }

        /// <summary>
        /// Check if global loading is visible and loading
        /// </summary>
        /// <returns>True if global loading is visible and loading, false otherwise</returns>
        public static bool IsGlobalLoadingVisible()
        {
            lock (_lock)
            {
                // All three conditions must hold; a window that exists but is hidden, or whose
                // overlay has stopped, counts as not loading.
                return _instance != null && _instance.IsVisible && _instance.LoadingOverlay.IsLoading;
            }
        }

        #region Window Event Handlers

        private void GlobalLoadingWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Logger.Info("GlobalLoadingWindow loaded");

            // Show loading overlay if it was pre-activated
            if (!LoadingOverlay.IsLoading)
            {
                // Shows the overlay when the window loads unless it is already loading, so the
                // window never shows an empty overlay.
                LoadingOverlay.ShowLoading("");
            }
        }

        #endregion

        public void SetScreenInfo(Byod.Utils.ExtendedScreenInfo screenInfo)
        {
            Logger.Info($"GlobalLoadingWindow screen info set - Screen: {screenInfo.ScreenNumber}");
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            // The overlay may already have been disposed in DisposeGlobalLoading, so Dispose can
            // run twice here.
            LoadingOverlay?.Dispose();

            // Clear singleton reference when closed
            lock (_lock)
            {
                // Only clears the reference if it points to this window, so a newer instance is
                // never cleared by an older one closing.
                if (_instance == this)
                {
                    _instance = null;
                }
            }
        }
    }
}
