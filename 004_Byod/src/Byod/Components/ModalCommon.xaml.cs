/*
 * Modal content that first awaits a secondary-screen check. It then uses the result and the device
 * type to choose which of the enter button, countdown text and console hint are shown, and which
 * tip text is used. Only when no secondary screen is found does a one-second DispatcherTimer count
 * down and then close ModalWindow windows through WindowService. Closing by hand, entering or
 * unloading stops that timer first. RootGrid is sized from the host monitor's pixel size and DPI
 * on load, and again when the parent window reports a DPI change.
 */
using Windows.Win32;
using Windows.Win32.Foundation;
using Cvte.Windows.Localization;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Byod.Utils;

namespace Byod.Components;

public partial class ModalCommon : UserControl
{
    private System.Windows.Threading.DispatcherTimer? _countdownTimer;
    private int _remainingSeconds = 20;
    /// <summary>
    /// Stays false until OnLoaded's await completes, so UpdateButtonVisibility must run after it.
    /// </summary>
    private bool _hasIfpSecondaryScreen;

    public ModalCommon()
    {
        InitializeComponent();

        // 加载时异步检测，确定按钮显示再启动倒计时
        Loaded += OnLoaded;
        Unloaded += (_, _) => StopCountdown();
    }

    private async void OnLoaded(object sender, RoutedEventArgs e)
    {
        // 异步检测是否存在第二屏（IFP 有，Bar 返回 false）
        _hasIfpSecondaryScreen = await SystemHelper.HasIfPConsoleScreenAsync();

        // 根据设备类型和是否有第二屏，更新按钮显示与提示文字
        UpdateButtonVisibility();

        // With a secondary screen the modal stays open until the user acts; without one it closes
        // itself after 20 seconds.
        if (!_hasIfpSecondaryScreen)
        {
            StartCountdown(20);
        }

        var monitorInfo = new global::Windows.Win32.Graphics.Gdi.MONITORINFO();
        if (GetCurrentMonitorInfo(ref monitorInfo))
        {
            UpdateRootGridSize(monitorInfo.rcMonitor.Width, monitorInfo.rcMonitor.Height,
                VisualTreeHelper.GetDpi(this));
        }

        var window = Window.GetWindow(this);
        if (window != null)
        {
            // 绑定 DpiChanged 事件，实时同步缩放因子变化（如系统切换缩放百分比）
            window.DpiChanged += ParentWindow_DpiChanged;
        }
    }

    /// <summary>
    /// 系统 DPI 缩放因子变化事件（触发时机：系统切换缩放百分比、外接显示器切换 DPI 模式）
    /// </summary>
    private void ParentWindow_DpiChanged(object sender, DpiChangedEventArgs e)
    {
        var monitorInfo = new global::Windows.Win32.Graphics.Gdi.MONITORINFO();
        if (GetCurrentMonitorInfo(ref monitorInfo))
        {
            UpdateRootGridSize(monitorInfo.rcMonitor.Width, monitorInfo.rcMonitor.Height, e.NewDpi);
        }
    }

    /// <summary>
    /// Fills lpmi for the monitor that holds the parent window. It returns false, after logging,
    /// when there is no window, no monitor or the query fails, and callers then leave RootGrid's
    /// size unchanged. MONITOR_DEFAULTTONULL gives a null handle rather than the nearest monitor,
    /// and GetMonitorInfo needs cbSize set before the call, hence the unsafe sizeof.
    /// </summary>
    private unsafe bool GetCurrentMonitorInfo(ref global::Windows.Win32.Graphics.Gdi.MONITORINFO lpmi)
    {
        var window = Window.GetWindow(this);
        if (window == null)
        {
            return false;
        }

        var windowHelper = new WindowInteropHelper(window);
        var hMonitor =
            PInvoke.MonitorFromWindow(new HWND(windowHelper.Handle),
                global::Windows.Win32.Graphics.Gdi.MONITOR_FROM_FLAGS.MONITOR_DEFAULTTONULL);
        if (!hMonitor.IsNull)
        {
            lpmi.cbSize = (uint)sizeof(global::Windows.Win32.Graphics.Gdi.MONITORINFO);
            var bRet = PInvoke.GetMonitorInfo(hMonitor, ref lpmi);
            if (!bRet)
            {
                UC.Common.Logging.Logger.Error(
                    $"GetMonitorInfo failed. HRESULT: {Marshal.GetHRForLastWin32Error()}");
            }

            return bRet;
        }

        UC.Common.Logging.Logger.Error(
            $"MonitorFromWindow returned null HMONITOR, HRESULT: {Marshal.GetHRForLastWin32Error()}");
        return false;
    }

    /// <summary>
    /// 根据屏幕分辨率和 DPI 动态设置 RootGrid 的宽高
    /// 支持 1080p / 2K / 4K 多种分辨率，及不同系统缩放设置
    /// </summary>
    /// <param name="screenWidth">屏幕物理宽度（像素）</param>
    /// <param name="screenHeight">屏幕物理高度（像素）</param>
    private void UpdateRootGridSize(int screenWidth, int screenHeight, DpiScale dpiScale)
    {
        var adjustWidth = (double)screenWidth;
        var adjustHeight = (double)screenHeight;
        // The monitor size in device-independent units; for example, 3840x2160 at 150% scaling
        // gives 2560x1440.
        var uiWidth = screenWidth / dpiScale.DpiScaleX;
        var uiHeight = screenHeight / dpiScale.DpiScaleY;
        // This check uses raw pixels and ignores DPI, so 1920x1080 becomes 1280x720 at any
        // scaling. Otherwise the DIP height picks the branch. 2560x1440 at 125% (DIP 2048x1152) is
        // used as is. 3840x2160 at 150% (DIP 2560x1440) takes three quarters, giving 1920x1080.
        // 3840x2160 at 100% takes half, also giving 1920x1080.
        if (screenHeight == 1080)
        {
            adjustWidth /= 1.5;
            adjustHeight /= 1.5;
        }
        else if (uiHeight < 1440)
        {
            adjustWidth = uiWidth;
            adjustHeight = uiHeight;
        }
        else if (uiHeight < 2160)
        {
            adjustWidth = uiWidth / 4 * 3;
            adjustHeight = uiHeight * 3 / 4;
        }
        else
        {
            adjustWidth = uiWidth / 2;
            adjustHeight = uiHeight / 2;
        }

        RootGrid.Width = adjustWidth;
        RootGrid.Height = adjustHeight;
    }

/// <summary>
    /// 根据设备类型和是否有第二屏，更新各按钮与文字提示的可见性
    /// </summary>
    private void UpdateButtonVisibility()
    {
        // On a device that is neither IFP nor Bar, the three elements keep their XAML visibility.
        // The tip text set after this branch depends only on the detection result, not on the
        // device type.
        if (SystemHelper.IsIfpDevice)
        {
            // IFP 设备：有第二屏时显示【进入Byod】按钮；无第二屏时不显示
            EnterButton.Visibility = _hasIfpSecondaryScreen ? Visibility.Visible : Visibility.Collapsed;

            // 倒计时文字：有第二屏时不显示（按钮已处理）；无第二屏时保持现有行为
            CountdownText.Visibility = _hasIfpSecondaryScreen ? Visibility.Collapsed : Visibility.Visible;

            // Bar 控制台提示：IFP 不显示
            ConsoleHintPanel.Visibility = Visibility.Collapsed;
        }
        else if (SystemHelper.IsBarDevice)
        {
            // Bar 设备：【进入Byod】不显示
            EnterButton.Visibility = Visibility.Collapsed;
            CountdownText.Visibility = Visibility.Collapsed;
            // Bar 设备：始终显示控制台提示面板（此时固定有第二屏）
            ConsoleHintPanel.Visibility = Visibility.Visible;
        }

        // 提示文字：有第二屏使用常规文案，无第二屏使用补充文案
        TipText.Text = _hasIfpSecondaryScreen
            ? Lang.Get("Lang.ModalCommon.TipWithConsole")
            : Lang.Get("Lang.ModalCommon.TipWithoutConsole");
    }

    public LoadingOverlay LoadingOverlayComponent => LoadingOverlay;
    public Toast ToastComponent => ToastMessage;

    public void StartCountdown(int seconds = 20)
    {
        // The starting value is shown at once and the first tick comes a second later, so 20
        // counts down to 0 over 20 seconds. A value of 0 or less closes on the first tick.
        _remainingSeconds = seconds;
        UpdateCloseText();

        _countdownTimer = new System.Windows.Threading.DispatcherTimer
        {
            Interval = TimeSpan.FromSeconds(1)
        };
        _countdownTimer.Tick += CountdownTimer_Tick;
        _countdownTimer.Start();
    }

    public void StopCountdown()
    {
        // This is a no-op when no timer exists. Unhooking Tick and dropping the reference lets a
        // later StartCountdown create a fresh timer.
        if (_countdownTimer != null)
        {
            _countdownTimer.Stop();
            _countdownTimer.Tick -= CountdownTimer_Tick;
            _countdownTimer = null;
        }
    }

    private void CountdownTimer_Tick(object? sender, EventArgs e)
    {
        _remainingSeconds--;
        UpdateCloseText();

        if (_remainingSeconds <= 0)
        {
            StopCountdown();
            Services.WindowService.CloseWindows<Windows.ModalWindow>();
        }
    }

    private void UpdateCloseText()
    {

        CountdownText.Text = string.Format(Lang.Get("Lang.ModalCommon.Countdown"), _remainingSeconds);

    }

    private void CloseButton_Click(object sender, RoutedEventArgs e)
    {
        StopCountdown();
        Services.WindowService.CloseWindows<Windows.ModalWindow>();
    }

    private async void EnterButton_Click(object sender, RoutedEventArgs e)
    {
        // Stopping first keeps the countdown from closing the modal while the enter flow is
        // awaited. Messages the flow reports are shown in this control's toast.
        StopCountdown();

        // 使用统一的进入Byod处理逻辑，传入Toast回调用于显示提示
        await Services.ByodManagerBase.Instance.HandleEnterByodAsync(msg =>
        {
            ToastMessage.ShowToast(msg, 3000);
        });
    }



    private void CountdownText_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // Clicking the countdown text closes the modal at once, like the close button. The click
        // is marked handled so the press goes no further.
        StopCountdown();

        Services.WindowService.CloseWindows<Windows.ModalWindow>();

        e.Handled = true;
    }



    private void ContentBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        e.Handled = true;
    }
}
