/*
 * Code-behind for a window that shows one of two modal layouts depending on which screen it is
 * placed on. Callers pass screen details through SetScreenInfo, which stores them and asks
 * SystemHelper whether that screen uses the console layout, then shows ConsoleModal or CommonModal
 * to match.
 */
using System.Windows;
using UC.Common.Logging;
using Byod.Utils;

namespace Byod.Windows
{
    /// <summary>
    /// ModalWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ModalWindow : System.Windows.Window, IScreenAwareWindow
    {
        private ExtendedScreenInfo _screenInfo;

        public ModalWindow()
        {
            InitializeComponent();
            // Binding the window to itself lets bindings in the XAML resolve against this window's
            // own properties.
            this.DataContext = this;
        }

        /// <summary>
        /// 设置屏幕信息
        /// </summary>
        public void SetScreenInfo(ExtendedScreenInfo screenInfo)
        {
            _screenInfo = screenInfo;
            // screenInfo must not be null, because it is dereferenced here before anything else
            // uses it.
            Logger.Info($"ModalWindow screen info set - Primary: {screenInfo.IsPrimary}, HardwareId: {screenInfo.HardwareId}");
            
            // 根据配置更新模态窗口内容可见性
            UpdateModalVisibility(screenInfo.HardwareId, screenInfo.IsPrimary);
        }

        /// <summary>
        /// 根据配置更新模态窗口可见性
        /// </summary>
        private void UpdateModalVisibility(string hardwareId, bool isPrimary)
        {
            Logger.Info($"UpdateModalVisibility - HardwareId: {hardwareId}, IsPrimary: {isPrimary}");
            
            bool shouldShowConsole = SystemHelper.IsConsoleLayoutScreen(hardwareId, isPrimary);
            
            // Exactly one of the two panels is visible at a time: for example, a true result makes
            // ConsoleModal Visible and CommonModal Collapsed, and Collapsed also frees the hidden
            // panel's layout space.
            CommonModal.Visibility = shouldShowConsole ? Visibility.Collapsed : Visibility.Visible;
            ConsoleModal.Visibility = shouldShowConsole ? Visibility.Visible : Visibility.Collapsed;
            
            Logger.Info($"Modal visibility updated - ShowConsole: {shouldShowConsole}, HardwareId: {hardwareId}, IsPrimary: {isPrimary}");
        }
    }
}
