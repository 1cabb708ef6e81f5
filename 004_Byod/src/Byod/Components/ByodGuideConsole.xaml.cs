/*
 * Mirrors the sibling guide control: it drives the ShareGuideTip warning from the
 * ByodGuideViewModel singleton's three tip flags. The handler is subscribed on Loaded and
 * unsubscribed on Unloaded, so the singleton stops calling this control once it leaves the tree.
 * An initial UpdateTip on Loaded syncs the tip with the current state. Later flag changes are
 * marshalled to the UI thread before the tip is rebuilt.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Byod;
using UC.Common.Logging;
using Cvte.Windows.Localization;
using Byod.ViewModels;
namespace Byod.Components
{
    /// <summary>
    /// 投屏窗口部分模块通用样式。
    /// </summary>
    public partial class ByodGuideConsole : UserControl
    {
        /// <summary>
        /// 初始化<see cref="ByodGuideConsole"/>类的新实例。
        /// </summary>
        public ByodGuideConsole()
        {
            InitializeComponent();
            Loaded += ByodGuideConsole_Loaded;
            Unloaded += ByodGuideConsole_Unloaded;
        }

        /// <summary>
        /// 组件加载事件处理。
        /// </summary>
        /// <param name="sender">事件发送者。</param>
        /// <param name="e">事件参数。</param>
        private void ByodGuideConsole_Loaded(object sender, RoutedEventArgs e)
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
        private void ByodGuideConsole_Unloaded(object sender, RoutedEventArgs e)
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
            // Any other property name is ignored, because only these three flags affect the tip.
            if (e.PropertyName == nameof(ByodGuideViewModel.ShowTip) ||
                e.PropertyName == nameof(ByodGuideViewModel.ShowHotspotUnavailableTip) ||
                e.PropertyName == nameof(ByodGuideViewModel.ShowSharingUnavailableTip))
            {
                // The event may come from a non-UI thread. Invoke blocks that thread until
                // UpdateTip has run on the dispatcher.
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
                // This returns quietly when the named element has not been created.
                if (this.ShareGuideTip == null)
                    return;
                var vm = ByodGuideViewModel.Instance;
                if (vm.ShowTip)
                {
                    // Order matters: if both reasons are true, the sharing message wins over the
                    // hotspot message.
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
                        // With no reason flag set, the empty text makes the assignment below hide
                        // the tip even though ShowTip is true.
                        this.ShareGuideTip.TipText = string.Empty;
                    }
                    this.ShareGuideTip.TipIcon = "/Assets/Images/ic_warning.png";
                    // The tip is shown only when non-empty text was chosen above.
                    this.ShareGuideTip.IsVisible = !string.IsNullOrEmpty(this.ShareGuideTip.TipText);
                }
                else
                {
                    // When ShowTip is false, the tip is hidden regardless of the reason flags.
                    this.ShareGuideTip.IsVisible = false;
                    this.ShareGuideTip.TipText = string.Empty;
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed after logging its message, so the tip may stay partly
                // updated.
                Logger.Error($"Error updating tip: {ex.Message}");
            }
        }
    }
}
