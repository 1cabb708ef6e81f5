/*
 * Console variant of the modal. Its countdown starts unconditionally on Loaded and shows the
 * remaining seconds on the close button itself. When the count reaches zero, or the close button
 * is pressed, the timer stops and ModalWindow windows are closed through WindowService. Unloading
 * stops the timer so it does not tick after the control leaves the tree.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Byod.Components;

public partial class ModalConsole : UserControl
{
    private System.Windows.Threading.DispatcherTimer? _countdownTimer;
    private int _remainingSeconds = 20;

    public ModalConsole()
    {
        InitializeComponent();

        Loaded += (_, _) => StartCountdown();
        Unloaded += (_, _) => StopCountdown();
    }

    public LoadingOverlay LoadingOverlayComponent => LoadingOverlay;
    public Toast ToastComponent => ToastMessage;

    public void StartCountdown(int seconds = 20)
    {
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
        // The label is a fixed English string, such as Close (20s), not a Lang lookup.
        CloseButton.Content = $"Close ({_remainingSeconds}s)";
    }

    private void CloseButton_Click(object sender, RoutedEventArgs e)
    {
        StopCountdown();
        Services.WindowService.CloseWindows<Windows.ModalWindow>();
    }

    private async void EnterButton_Click(object sender, RoutedEventArgs e)
    {
        // The timer is stopped before awaiting so it cannot close the modal mid-flow. No message
        // callback is passed, unlike ModalCommon.
        StopCountdown();

        // 使用统一的进入Byod处理逻辑
        await Services.ByodManagerBase.Instance.HandleEnterByodAsync(null);
    }

    private void ContentBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // 阻止点击内容区域关闭
        e.Handled = true;
    }
}
