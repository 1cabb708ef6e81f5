/*
 * Keeps the ShareGuideTip warning in line with the shared ByodGuideViewModel singleton. The
 * handler is subscribed on Loaded and removed on Unloaded, so the singleton only calls this
 * control while it is in the visual tree. Loaded also runs UpdateTip once, so the tip matches the
 * current flags before any change arrives. Later changes to any of the three tip flags are sent to
 * the UI thread and re-run UpdateTip, which picks the text and visibility.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Byod;
using Byod.ViewModels;
using Cvte.Windows.Localization;
using UC.Common.Logging;

namespace Byod.Components
{
    /// <summary>
    /// 投屏窗口部分模块通用样式。
    /// </summary>
    public partial class ByodGuideCommon : UserControl
    {
        /// <summary>
        /// 初始化<see cref="ByodGuideCommon"/>类的新实例。
        /// </summary>
        public ByodGuideCommon()
        {
            InitializeComponent();
            Loaded += ByodGuideCommon_Loaded;
            Unloaded += ByodGuideCommon_Unloaded;
        }

        /// <summary>
        /// 组件加载事件处理。
        /// </summary>
        /// <param name="sender">事件发送者。</param>
        /// <param name="e">事件参数。</param>
        private void ByodGuideCommon_Loaded(object sender, RoutedEventArgs e)
        {
            // 监听ViewModel的属性变化
            ByodGuideViewModel.Instance.PropertyChanged += ByodGuideViewModel_PropertyChanged;
            
            // 初始化Tip状态
            UpdateTip();
        }

        /// <summary>
        /// 组件卸载事件处理。
        /// </summary>
        /// <param name="sender">事件发送者。</param>
        /// <param name="e">事件参数。</param>
        private void ByodGuideCommon_Unloaded(object sender, RoutedEventArgs e)
        {
            // 取消监听ViewModel的属性变化
            ByodGuideViewModel.Instance.PropertyChanged -= ByodGuideViewModel_PropertyChanged;
        }

        /// <summary>
        /// ViewModel属性变化事件处理。
        /// </summary>
        /// <param name="sender">事件发送者。</param>
        /// <param name="e">事件参数。</param>
        private void ByodGuideViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ByodGuideViewModel.ShowTip) ||
                e.PropertyName == nameof(ByodGuideViewModel.ShowHotspotUnavailableTip) ||
                e.PropertyName == nameof(ByodGuideViewModel.ShowSharingUnavailableTip))
            {
                // Invoke runs UpdateTip synchronously on this control's dispatcher, so a change
                // raised on a worker thread still touches the element safely. The raising thread
                // waits until the update ends.
                Dispatcher.Invoke(() => {
                    UpdateTip();
                });
            }
        }

        /// <summary>
        /// 更新Tip显示状态。
        /// </summary>
        private void UpdateTip()
        {
            try
            {
                // If the named element is not yet available, the update is skipped. The next flag
                // change or Loaded tries again.
                if (this.ShareGuideTip == null)
                    return;
                var vm = ByodGuideViewModel.Instance;
                if (vm.ShowTip)
                {
                    // Sharing-unavailable takes precedence. For example, with ShowTip,
                    // ShowSharingUnavailableTip and ShowHotspotUnavailableTip all true, only the
                    // sharing text is shown.
                    if (vm.ShowSharingUnavailableTip)
                    {
                        this.ShareGuideTip.TipText = Lang.Get("Lang.Tip.SharingUnavailable");
                    }
                    else if (vm.ShowHotspotUnavailableTip)
                    {
                        this.ShareGuideTip.TipText = Lang.Get("Lang.Tip.HotspotUnavailable");
                    }
                    else
                    {
                        // ShowTip alone with neither reason set leaves the text empty, so the next
                        // lines hide the tip.
                        this.ShareGuideTip.TipText = string.Empty;
                    }
                    this.ShareGuideTip.TipIcon = "/Assets/Images/ic_warning.png";
                    // Visibility follows the text, so an empty localized string also keeps the tip
                    // hidden.
                    this.ShareGuideTip.IsVisible = !string.IsNullOrEmpty(this.ShareGuideTip.TipText);
                }
                else
                {
                    // Clearing the text as well means stale wording is never shown when the tip
                    // reappears.
                    this.ShareGuideTip.IsVisible = false;
                    this.ShareGuideTip.TipText = string.Empty;
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged. Properties already assigned before the failure keep
                // their new values.
                Logger.Error($"Error updating tip: {ex.Message}");
            }
        }
    }
}
