/*
 * Code-behind for the BYOD control window, which binds to the ByodViewModel singleton and offers
 * the exit action. On load it starts the guide initialisation and three ingest queries without
 * awaiting them. Once its native handle exists, it marks itself non-activating so taps on it don't
 * take focus from other windows. Exit goes through a confirmation dialog on Bar devices and
 * straight to ExecuteExitAsync elsewhere. That method shows a loading overlay while the shared
 * ByodManagerBase instance handles the leave request.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.WindowsAndMessaging;
using UC.Common.Logging;
using UC.Common;
using Byod.Components;
using Byod.Services;
using Byod.Utils;
using System.Windows.Controls;
using Cvte.Windows.Localization;

namespace Byod.Windows
{
    /// <summary>
    /// ByodControlWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ByodControlWindow : Window, IScreenAwareWindow
    {
        private ExtendedScreenInfo _screenInfo;
        private ViewModels.ByodViewModel _byodViewModel;

        public ByodControlWindow()
        {
            InitializeComponent();

            // 初始化ByodViewModel实例
            _byodViewModel = ViewModels.ByodViewModel.Instance;
            // Bindings here share state with every other user of ByodViewModel.Instance.
            DataContext = _byodViewModel;

            // 订阅窗口事件
            SourceInitialized += ByodControlWindow_SourceInitialized;
            Closed += ByodControlWindow_Closed;
            Loaded += ByodControlWindow_Loaded;

            // 订阅退出对话框事件
            ExitConfirmDialog.Confirmed += ExitConfirmDialog_Confirmed;
        }

        /// <summary>
        /// 实现IScreenAwareWindow接口的方法
        /// </summary>
        public void SetScreenInfo(ExtendedScreenInfo screenInfo)
        {
            // screenInfo must not be null, because the log line reads its properties.
            _screenInfo = screenInfo;
            Logger.Info($"ByodControlWindow set - Primary: {screenInfo.IsPrimary}, HardwareId: {screenInfo.HardwareId}, ScreenNumber: {screenInfo.ScreenNumber}");
        }
        private async void ByodControlWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // 异步初始化ByodGuideViewModel
                ViewModels.ByodGuideViewModel.Instance.InitAsync().NoWarning();
                // The four tasks start together and run concurrently, and the handler returns at
                // once. The catch can only see exceptions raised while starting them, not later
                // failures inside the tasks.
                ViewModels.ByodViewModel.Instance.GetUsbIngestedAsync().NoWarning();
                ViewModels.ByodViewModel.Instance.GetStreamIngestedAsync().NoWarning();
                ViewModels.ByodViewModel.Instance.GetWirelessDongleIngestedAsync().NoWarning();

            }
            catch (Exception ex)
            {
                Logger.Error($"Error initializing ByodGuideViewModel on window loaded: {ex.Message}");
            }
        }

        private void ByodControlWindow_SourceInitialized(object sender, EventArgs e)
        {
            // SourceInitialized is the first point at which the native handle exists, and it comes
            // before the window is shown, so the style is in place from the first display.
            HWND hWnd = new(new WindowInteropHelper(this).Handle);

            // 设置窗口样式，使其不参与按键焦点
            var exStyle = (WINDOW_EX_STYLE)PInvoke.GetWindowLong(hWnd, WINDOW_LONG_PTR_INDEX.GWL_EXSTYLE);
            // The flag is ORed into the current extended style so other flags are kept. Clicking
            // the window then neither activates it nor moves keyboard focus to it.
            PInvoke.SetWindowLong(hWnd, WINDOW_LONG_PTR_INDEX.GWL_EXSTYLE, (int)exStyle | (int)WINDOW_EX_STYLE.WS_EX_NOACTIVATE);
        }

        private void ByodControlWindow_Closed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This button skips the confirmation dialog on every device type.
        /// </summary>
        private void ExitButton_Info_Click(object sender, RoutedEventArgs e)
        {
            ExecuteExitAsync().NoWarning();
        }

        /// <summary>
        /// When the dialog is confirmed, its Confirmed event calls ExecuteExitAsync.
        /// </summary>
        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            // 检查是否为Bar设备，如果是则显示退出确认对话框
            if (SystemHelper.IsBarDevice)
            {
                ExitConfirmDialog.Show();
            }
            else
            {
                ExecuteExitAsync().NoWarning();
            }
        }

        private async void ExitConfirmDialog_Confirmed(object sender, EventArgs e)
        {
            // Errors from the leave request are caught inside ExecuteExitAsync.
            await ExecuteExitAsync();
        }

        private async System.Threading.Tasks.Task ExecuteExitAsync()
        {
            // The overlay is shown with empty text before the try, so it covers the whole leave
            // request.
            LoadingOverlay.ShowLoading("");

            try
            {
                // With no manager instance, a failure toast is shown (with 3000 as its second
                // argument), and finally still hides the overlay.
                if (ByodManagerBase.Instance != null)
                {
                    await ByodManagerBase.Instance.HandleLeaveByodRequestAsync();
                }
                else
                {
                    ToastMessage.ShowToast(
                        Lang.Get("Lang.Messages.FailedToLeaveByod"), 3000);
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; no toast is shown for a thrown leave request.
                Logger.Error($"Error leaving byod: {ex.Message}");
            }
            finally
            {
                // The overlay is hidden even when the leave request throws.
                LoadingOverlay.HideLoading();
            }
        }
    }
}
