/*
 * Keeps one WPF window per monitor for registered window types and keeps those windows in step as
 * displays are added or removed. The public static methods route to a single instance. That
 * instance refreshes a cached list of extended screen info, creates windows by reflection, records
 * each one in a window-to-mapping dictionary before showing it, and pins it to its screen's bounds
 * once its handle exists. When display settings change, the work is posted to the dispatcher:
 * windows on vanished screens are closed, surviving auto-managed windows are fitted to the screen
 * they now sit on, and uncovered screens get new windows. The create, close and screen-change
 * paths all read and rewrite the same shared state: the mapping dictionary, the set of
 * auto-managed types and the primary/secondary type pair.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using UC.Common.Logging;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.WindowsAndMessaging;
using Microsoft.Win32;
using Byod.Utils;
using System.Windows.Forms;

namespace Byod.Services;

/// <summary>
/// Window management service
/// </summary>
class WindowService
{
    /// <summary>
    /// Built during type initialization. Its constructor reads App.Current, so the application
    /// object must exist before any static member is used.
    /// </summary>
    private static readonly WindowService Instance = new WindowService();

    /// <summary>
    /// Set together by CreateFullScreenWindowsAsync and cleared together by CloseAllManagedWindows.
    /// GetWindowTypeForScreen and IsScreenCoveredByPairedType switch to primary/secondary behaviour
    /// only when both are non-null.
    /// </summary>
    private Type? m_primaryWindowType;
    private Type? m_secondaryWindowType;
    /// <summary>
    /// Keyed by window instance. An entry is added before Show so SourceInitialized can find it,
    /// and it is removed by Window_Closed or SafeCloseWindow. Loops run over ToList copies because
    /// closing a window removes its entry mid-loop.
    /// </summary>
    private Dictionary<Window, WindowMapping> m_windowMappings = new();
    /// <summary>
    /// Types whose windows are re-fitted and recreated on display changes. The show-on-all-screens
    /// and full-screen paths add to it; CloseWindows removes one type and CloseAllManagedWindows
    /// empties it.
    /// </summary>
    private HashSet<Type> m_newWindowTypes = new();
    /// <summary>
    /// Replaced wholesale on each refresh and never edited in place, so lookups reflect the last
    /// refresh only.
    /// </summary>
    private List<ExtendedScreenInfo> m_cachedScreenInfos = new();

    /// <summary>
    /// Window mapping record to manage window-screen relationships
    /// </summary>
    private record WindowMapping(Window Window, Screen Screen, Type Type, ExtendedScreenInfo? ScreenInfo, bool IsAutoManaged);

    private WindowService()
    {

        // DisplaySettingsChanged is static and keeps this instance referenced. Both App.Exit and
        // dispatcher shutdown detach the handler; removing an already-removed handler does
        // nothing.
        SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;
        App.Current.Exit += App_Exit;
        App.Current.Dispatcher.ShutdownStarted += Dispatcher_ShutdownStarted;

    }

    private void Dispatcher_ShutdownStarted(object? sender, EventArgs e)
    {
        SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
    }

    private void App_Exit(object sender, ExitEventArgs e)
    {
        SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
    }



    #region Event Handlers
    /// <summary>
    /// The event may arrive off the UI thread, so the work is posted to the WPF dispatcher, where
    /// windows can be touched. Shutdown is checked before posting and again inside the callback,
    /// because shutdown can begin while the item waits in the queue.
    /// </summary>
    private void SystemEvents_DisplaySettingsChanged(object? sender, EventArgs e)
    {
        if (App.Current.Dispatcher.HasShutdownStarted || App.Current.Dispatcher.HasShutdownFinished)
            return;

        // The posted item finishes at the first await. HandleScreenChangedAsync catches its own
        // exceptions, so nothing escapes to the dispatcher.
        App.Current.Dispatcher.BeginInvoke(async () =>
        {
            if (App.Current.Dispatcher.HasShutdownStarted || App.Current.Dispatcher.HasShutdownFinished)
                return;

            await HandleScreenChangedAsync();
        }, Array.Empty<object>());
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Every create path awaits this first, so that GetExtendedScreenInfo matches a Screen's
    /// DeviceName against current data.
    /// </summary>
    private async Task RefreshScreenInfoCacheAsync()
    {
        try
        {
            m_cachedScreenInfos = await ScreenHelper.GetAllExtendedScreenInfoAsync();
            Logger.Info($"Refreshed screen info cache, count: {m_cachedScreenInfos.Count}");
        }
        catch (Exception ex)
        {
            Logger.Error($"Failed to refresh screen info cache: {ex.Message}");
            // On failure the cache is reset to empty rather than kept stale.
            // HandleScreenChangedAsync then stops at the empty cache, so it closes and creates
            // nothing.
            m_cachedScreenInfos = new List<ExtendedScreenInfo>();
        }
    }

    /// <summary>
    /// Matches on GDI device name ignoring case and returns the first hit. It returns null when the
    /// cache has no entry, for example after a failed refresh.
    /// </summary>
    private ExtendedScreenInfo? GetExtendedScreenInfo(string gdiDeviceName)
    {
        return m_cachedScreenInfos.FirstOrDefault(s => s.GdiDeviceName.Equals(gdiDeviceName, StringComparison.OrdinalIgnoreCase));
    }

    private ExtendedScreenInfo? GetExtendedScreenInfo(Screen screen)
    {
        return GetExtendedScreenInfo(screen.DeviceName);
    }

    /// <summary>
    /// The key used to compare screens across refreshes: HardwareId when present, otherwise
    /// GdiDeviceName, and empty for null info. A window whose mapping yields an empty key is never
    /// closed by the vanished-screen check.
    /// </summary>
    private static string GetScreenIdentifier(ExtendedScreenInfo? screenInfo)
    {
        if (screenInfo == null)
            return string.Empty;
        if (string.IsNullOrEmpty(screenInfo.HardwareId))
            return screenInfo.GdiDeviceName;
        return screenInfo.HardwareId;
    }

    /// <summary>
    /// Runs on the dispatcher in three steps: refresh the cache, close windows on screens that are
    /// gone, then re-fit and fill in each auto-managed type.
    /// </summary>
    private async Task HandleScreenChangedAsync()
    {
        try
        {
            // Refresh screen info cache
            await RefreshScreenInfoCacheAsync();
            // An empty cache means either no screens or a failed refresh. Returning here keeps
            // existing windows instead of closing every one as vanished.
            if (m_cachedScreenInfos.Count == 0)
                return;
            // Empty identifiers are dropped, so a screen without any id never counts as present.
            var currentScreenIds = m_cachedScreenInfos.Select(s => GetScreenIdentifier(s)).Where(id => !string.IsNullOrEmpty(id)).ToHashSet(StringComparer.OrdinalIgnoreCase);

            // Every mapped window is checked, auto-managed or not. The list is copied first
            // because SafeCloseWindow removes entries from the dictionary.
            foreach (var window in m_windowMappings.Where(kvp => !string.IsNullOrEmpty(GetScreenIdentifier(kvp.Value.ScreenInfo)) && !currentScreenIds.Contains(GetScreenIdentifier(kvp.Value.ScreenInfo))).Select(kvp => kvp.Key).ToList())
            {
                var mapping = m_windowMappings[window];
                var screenId = GetScreenIdentifier(mapping.ScreenInfo);
                // Only feeds the log line; the window is closed either way.
                var isAutoManaged = m_newWindowTypes.Contains(mapping.Type);
                Logger.Info($"Closing window because screen no longer exists: {screenId}, AutoManaged={isAutoManaged}");
                SafeCloseWindow(window);
            }

            foreach (var type in m_newWindowTypes.ToList())
            {
                // Only auto-managed windows of this type are moved. Windows placed by
                // ShowWindowOnScreenAsync or CreateWindowOnScreen stay where they are. When a type
                // has none, continue also skips creating new windows for it.
                var windowsToUpdate = m_windowMappings.Where(kvp => kvp.Value.Type == type && kvp.Value.IsAutoManaged).ToList();
                if (windowsToUpdate.Count == 0)
                    continue;

                var processedScreenIds = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

                foreach (var kvp in windowsToUpdate)
                {
                    try
                    {
                        var window = kvp.Key;
                        var hwnd = new WindowInteropHelper(window).Handle;
                        // A window without a handle yet is skipped, so it neither moves nor marks
                        // its screen as covered.
                        if (hwnd == IntPtr.Zero)
                            continue;

                        // Takes the monitor the window is on now rather than its recorded one, so
                        // a window that Windows moved when its monitor changed is re-assigned to
                        // that monitor.
                        var currentScreen = Screen.FromHandle(hwnd);
                        var screenInfo = GetExtendedScreenInfo(currentScreen);
                        // The record is immutable, so the entry is replaced with the new screen
                        // and freshly looked-up info.
                        m_windowMappings[window] = new WindowMapping(window, currentScreen, type, screenInfo, true);

                        var screenId = GetScreenIdentifier(screenInfo);
                        if (!string.IsNullOrEmpty(screenId))
                        {
                            // If two windows of this type now share a screen, both are kept and
                            // stretched over it. The set only stops another window being created
                            // there.
                            processedScreenIds.Add(screenId);
                        }

                        // Sizes the window to the screen bounds plus one pixel of width, the same
                        // as Window_SourceInitialized. NOACTIVATE and NOZORDER leave focus and
                        // stacking order alone.
                        PInvoke.SetWindowPos(
                            new HWND(hwnd),
                            HWND.Null,
                            currentScreen.Bounds.Left, currentScreen.Bounds.Top,
                            currentScreen.Bounds.Width + 1, currentScreen.Bounds.Height,
                            SET_WINDOW_POS_FLAGS.SWP_NOACTIVATE | SET_WINDOW_POS_FLAGS.SWP_NOZORDER);

                        // When the screen is missing from the cache, the window keeps its previous
                        // screen info.
                        if (screenInfo != null && window is IScreenAwareWindow screenAwareWindow)
                        {
                            screenAwareWindow.SetScreenInfo(screenInfo);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Update window failed: {ex.Message}");
                    }
                }

                // With two window types tracked, this runs once per type. Each pass builds its own
                // processedScreenIds, and a screen already holding a window of the paired type is
                // skipped. GetWindowTypeForScreen then picks the type by primary or secondary role.
                foreach (var screenInfo in m_cachedScreenInfos)
                {
                    var screenId = GetScreenIdentifier(screenInfo);
                    // A screen with no Screen object is skipped, because there is nothing to place
                    // a window on.
                    if (screenInfo.Screen != null &&
                        !string.IsNullOrEmpty(screenId) &&
                        !processedScreenIds.Contains(screenId) &&
                        !IsScreenCoveredByPairedType(type, screenId))
                    {
                        // With pair (A, B), a new secondary screen found during A's pass gets a B
                        // window. In B's later pass that window has a handle, so it is re-fitted
                        // and marks the screen covered, and no duplicate is made.
                        var screenType = GetWindowTypeForScreen(type, screenInfo.Screen.Primary);
                        Logger.Info($"Creating auto-managed window on new screen: {screenId}, Type={screenType.Name}, Primary={screenInfo.Screen.Primary}");
                        ShowNewWindowOnScreen(screenType, screenInfo.Screen, isAutoManaged: true);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Errors are logged and swallowed; nothing awaits this call.
            Logger.Error($"HandleScreenChangedAsync failed: {ex.Message}");
        }
    }

    /// <summary>
    /// Returns true only in primary/secondary mode, when an auto-managed window of the other paired
    /// type already sits on the screen. In single-type mode both stored types are equal, so no
    /// mapping differs in type and the result is false.
    /// </summary>
    private bool IsScreenCoveredByPairedType(Type type, string screenId)
    {
        if (m_primaryWindowType == null || m_secondaryWindowType == null ||
            (type != m_primaryWindowType && type != m_secondaryWindowType))
            return false;
        return m_windowMappings.Values.Any(m => m.IsAutoManaged && m.Type != type &&
            (m.Type == m_primaryWindowType || m.Type == m_secondaryWindowType) &&
            GetScreenIdentifier(m.ScreenInfo).Equals(screenId, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// The mapping and all three handlers are removed first, so Window_Closing and Window_Closed do
    /// not run for this close. The window hides at once, and Close is queued at Background
    /// priority, so it runs only after the current dispatcher work.
    /// </summary>
    private void SafeCloseWindow(Window window)
    {
        try
        {
            m_windowMappings.Remove(window);
            window.SourceInitialized -= Window_SourceInitialized;
            window.Closing -= Window_Closing;
            window.Closed -= Window_Closed;
            window.Hide();
            App.Current.Dispatcher.BeginInvoke(() =>
            {
                try
                {
                    window.Close();
                }
                catch (Exception ex)
                {
                    Logger.Error($"Delayed close window failed: {ex.Message}");
                }
            }, DispatcherPriority.Background, Array.Empty<object>());
        }
        catch (Exception ex)
        {
            Logger.Error($"SafeCloseWindow failed: {ex.Message}");
        }
    }

    /// <summary>
    /// Order matters. The startup location is set to Manual and the mapping stored before Show,
    /// because Show creates the handle and raises SourceInitialized, whose handler looks up the
    /// mapping to place the window. Nothing is recorded if creation fails.
    /// </summary>
    private void ShowNewWindowOnScreen(Type type, Screen screen, bool isAutoManaged = true)
    {
        if (TryCreateWindow(type, out Window? window) && window != null)
        {
            window.WindowStartupLocation = WindowStartupLocation.Manual;
            window.SourceInitialized += Window_SourceInitialized;
            window.Closing += Window_Closing;
            window.Closed += Window_Closed;

            var screenInfo = GetExtendedScreenInfo(screen);
            m_windowMappings[window] = new WindowMapping(window, screen, type, screenInfo, isAutoManaged);

            if (screenInfo != null && window is IScreenAwareWindow screenAwareWindow)
            {
                screenAwareWindow.SetScreenInfo(screenInfo);
                Logger.Info($"Set screen info for window: HardwareId={screenInfo.HardwareId}, GdiDeviceName={screenInfo.GdiDeviceName}");
            }

            window.Show();
        }
    }

    private bool TryCreateWindow(Type type, out Window? window)
    {
        // Needs a public parameterless constructor, which the new() constraints on the creating
        // entry points require.
        window = Activator.CreateInstance(type) as Window;
        return window != null;
    }

    /// <summary>
    /// Every screen, primary first, gets a window of one type. The primary/secondary pair is left
    /// unchanged, so later display changes use this same type on new screens unless it belongs to a
    /// stored pair.
    /// </summary>
    private async Task ShowWindowsOnAllScreensAsync(Type type)
    {
        await RefreshScreenInfoCacheAsync();

        // Show one window per screen
        foreach (var screen in Screen.AllScreens.OrderByDescending(a => a.Primary))
        {
            ShowNewWindowOnScreen(type, screen, isAutoManaged: true);
        }

        if (!m_newWindowTypes.Contains(type))
        {
            m_newWindowTypes.Add(type);
        }
    }
    /// <summary>
    /// When the recorded screen is gone from Screen.AllScreens, Cancel is forced to false,
    /// overriding a cancel set by a handler that ran earlier. Otherwise Cancel is left as it is.
    /// </summary>
    private void Window_Closing(object? sender, CancelEventArgs e)
    {
        if (sender is Window window && m_windowMappings.TryGetValue(window, out var mapping))
        {
            if (Screen.AllScreens.All(a => !a.DeviceName.Equals(mapping.Screen.DeviceName, StringComparison.OrdinalIgnoreCase)))
            {
                e.Cancel = false;
            }
        }
    }
    /// <summary>
    /// Unregisters the type first so display changes stop recreating it. It then closes every
    /// mapped window of the type, manual ones included, through the normal Close path, where
    /// Window_Closed removes each entry. The stored pair is not touched.
    /// </summary>
    private void CloseWindows(Type type)
    {
        m_newWindowTypes.Remove(type);

        foreach (var mapping in m_windowMappings.Values.Where(a => a.Type == type).ToList())
        {
            mapping.Window.Close();
        }
    }

    /// <summary>
    /// Removes the entry for any close except SafeCloseWindow, which has already removed it and
    /// detached this handler.
    /// </summary>
    private void Window_Closed(object? sender, EventArgs e)
    {
        if (sender is Window window)
        {
            m_windowMappings.Remove(window);
        }
    }

    private void Window_SourceInitialized(object? sender, EventArgs e)
    {
        // Raised while Show creates the handle. It moves the window to the recorded screen's
        // bounds, with one extra pixel of width. Without a mapping the window keeps its default
        // placement.
        if (sender is Window window && m_windowMappings.TryGetValue(window, out var mapping))
        {
            var interop = new WindowInteropHelper(window);
            PInvoke.SetWindowPos(
                new HWND(interop.Handle),
                HWND.Null,
                mapping.Screen.Bounds.Left, mapping.Screen.Bounds.Top,
                mapping.Screen.Bounds.Width + 1, mapping.Screen.Bounds.Height,
                SET_WINDOW_POS_FLAGS.SWP_NOACTIVATE | SET_WINDOW_POS_FLAGS.SWP_NOZORDER);
        }
    }
    #endregion

    #region Public Methods

    public static void ShowFullscreenOnAllScreens<T>() where T : Window, new()
    {
        // The task is discarded, so this returns before the cache refresh ends, and the windows
        // appear only after it.
        _ = Instance.ShowWindowsOnAllScreensAsync(typeof(T));
    }

    public static void CloseAllWindows<T>() where T : Window, new()
    {
        // Same as CloseWindows<T>. Manually placed windows of T are closed too.
        Instance.CloseWindows(typeof(T));
    }

    /// <summary>
    /// The window is recorded as not auto-managed: it is closed if its screen disappears but is
    /// never moved or recreated. Without a target it falls back to the primary screen, then to the
    /// first screen, and throws when there is none.
    /// </summary>
    public static async Task ShowWindowOnScreenAsync<T>(Screen? targetScreen = null) where T : Window, new()
    {
        await Instance.RefreshScreenInfoCacheAsync();

        var screen = targetScreen ?? Screen.PrimaryScreen ?? Screen.AllScreens.FirstOrDefault() ?? throw new InvalidOperationException("No screen available");
        Logger.Info($"Showing window on specific screen (not auto-managed): Type={typeof(T).Name}, Screen={screen.DeviceName}, Primary={screen.Primary}");
        Instance.ShowNewWindowOnScreen(typeof(T), screen, isAutoManaged: false);
    }
    /// <summary>
    /// Returns null before Show has created a handle and on any error. Otherwise it returns the
    /// monitor that Screen.FromHandle picks.
    /// </summary>
    public static Screen? GetScreenFromWindow(Window window)
    {
        try
        {
            var interop = new WindowInteropHelper(window);
            var handle = interop.Handle;
            if (handle == IntPtr.Zero)
            {
                Logger.Warn("Window handle is zero, cannot determine screen");
                return null;
            }

            var screen = Screen.FromHandle(handle);
            Logger.Info($"Window is on screen: {screen.DeviceName} (Primary: {screen.Primary})");
            return screen;
        }
        catch (Exception ex)
        {
            Logger.Error($"Failed to get screen from window: {ex.Message}");
            return null;
        }
    }

    /// <summary>
    /// Scans every open window in the application, not only those this service created.
    /// </summary>
    public static bool HasWindow<T>() where T : Window
    {
        try
        {
            foreach (Window window in System.Windows.Application.Current.Windows)
            {
                if (window is T)
                {
                    Logger.Info($"Found {typeof(T).Name} window");
                    return true;
                }
            }
            return false;
        }
        catch (Exception ex)
        {
            Logger.Error($"Error checking window: {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// Device names are compared with case-sensitive ordinal equality here, while the screen cache
    /// matches them ignoring case.
    /// </summary>
    public static bool HasWindowOnPrimaryScreen<T>() where T : Window
    {
        try
        {
            var primaryScreen = Screen.PrimaryScreen;
            if (primaryScreen == null)
            {
                Logger.Warn("Primary screen not found");
                return false;
            }

            foreach (Window window in System.Windows.Application.Current.Windows)
            {
                if (window is T)
                {
                    var windowScreen = GetScreenFromWindow(window);
                    if (windowScreen != null && windowScreen.DeviceName == primaryScreen.DeviceName)
                    {
                        Logger.Info($"Found {typeof(T).Name} on primary screen: {windowScreen.DeviceName}");
                        return true;
                    }
                }
            }
            return false;
        }
        catch (Exception ex)
        {
            Logger.Error($"Error checking window on primary screen: {ex.Message}");
            return false;
        }
    }

    public static void CloseWindows<T>() where T : Window
    {
        Instance.CloseWindows(typeof(T));
    }

    public static void CreateFullScreenWindows<T>() where T : Window, IScreenAwareWindow, new()
    {
        // Single window type mode: use the same type for primary and secondary
        _ = Instance.CreateFullScreenWindowsAsync(typeof(T), typeof(T));
    }

    public static void CreateFullScreenWindows<T1, T2>()
        where T1 : Window, IScreenAwareWindow, new()
        where T2 : Window, IScreenAwareWindow, new()
    {
        // Dual window type mode: use different types for primary and secondary
        _ = Instance.CreateFullScreenWindowsAsync(typeof(T1), typeof(T2));
    }

    /// <summary>
    /// Does not refresh the cache, so the window's screen info comes from the last refresh and may
    /// be null.
    /// </summary>
    public static void CreateWindowOnScreen<T>(ExtendedScreenInfo screenInfo) where T : Window, IScreenAwareWindow, new()
    {
        Instance.CreateWindowOnScreenInternal(typeof(T), screenInfo);
    }

    public static void CloseAllFullScreenWindows()
    {
        Instance.CloseAllManagedWindows();
    }

    /// <summary>
    /// Each call creates a fresh window on every screen, whatever is already mapped. The pair is
    /// stored only after creation.
    /// </summary>
    private async Task CreateFullScreenWindowsAsync(Type primaryType, Type secondaryType)
    {
        await RefreshScreenInfoCacheAsync();

        // Sort screens so primary screen comes first
        var sortedScreens = Screen.AllScreens.OrderByDescending(a => a.Primary).ToList();

        for (int i = 0; i < sortedScreens.Count; i++)
        {
            var screen = sortedScreens[i];
            // Primary screen uses primaryType, other screens use secondaryType
            var windowType = screen.Primary ? primaryType : secondaryType;
            ShowNewWindowOnScreen(windowType, screen, isAutoManaged: true);
        }

        // Track both window types as auto-managed
        if (!m_newWindowTypes.Contains(primaryType))
        {
            m_newWindowTypes.Add(primaryType);
        }
        if (!m_newWindowTypes.Contains(secondaryType))
        {
            m_newWindowTypes.Add(secondaryType);
        }

        // Store the window types for dual-screen mode
        m_primaryWindowType = primaryType;
        m_secondaryWindowType = secondaryType;
    }

    private void CreateWindowOnScreenInternal(Type type, ExtendedScreenInfo screenInfo)
    {
        if (screenInfo.Screen == null)
        {
            Logger.Error($"CreateWindowOnScreen failed: Screen is null for {screenInfo.GdiDeviceName}");
            return;
        }

        Logger.Info($"Creating window on specific screen (not auto-managed): Type={type.Name}, Screen={screenInfo.GdiDeviceName}");
        ShowNewWindowOnScreen(type, screenInfo.Screen, isAutoManaged: false);
    }

    /// <summary>
    /// Types and the pair are cleared before closing, so a display change handled afterwards
    /// recreates nothing. Every mapped window is closed, manual ones included, each in its own try
    /// so one failure does not stop the rest.
    /// </summary>
    private void CloseAllManagedWindows()
    {
        // Clear auto-managed window types
        m_newWindowTypes.Clear();
        m_primaryWindowType = null;
        m_secondaryWindowType = null;

        // Close all windows
        foreach (var mapping in m_windowMappings.Values.ToList())
        {
            try
            {
                mapping.Window.Close();
            }
            catch (Exception ex)
            {
                Logger.Error($"CloseAllManagedWindows failed for window: {ex.Message}");
            }
        }
    }

    /// <summary>
    /// Get the appropriate window type for the target screen
    /// </summary>
    /// <param name="currentType">Current window type being processed</param>
    /// <param name="isPrimary">Whether the target screen is primary</param>
    /// <returns>The appropriate window type for the target screen</returns>
    private Type GetWindowTypeForScreen(Type currentType, bool isPrimary)
    {
        // If we have both primary and secondary window types stored,
        // use primary type for primary screen and secondary type for other screens
        if (m_primaryWindowType != null && m_secondaryWindowType != null)
        {
            // Check if current type is one of our managed types
            if (currentType == m_primaryWindowType || currentType == m_secondaryWindowType)
            {
                // With pair (A, B), currentType B on a primary screen returns A.
                return isPrimary ? m_primaryWindowType : m_secondaryWindowType;
            }
        }

        // Otherwise, use the current type for all screens (single window type mode)
        return currentType;
    }

    #endregion
}
