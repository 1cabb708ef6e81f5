/*
 * Holds the state a BYOD guide screen binds to: hotspot availability and enablement, the pairing
 * PIN, USB-C-only mode, and which warning tips to show. InitAsync fills the shared instance by
 * querying HotSpotService and ShareService, then derives the tip flags in UpdateTipState. The same
 * derivation runs again when a polled PIN changes and, on IFP devices, when a hotspot status event
 * arrives. A background PIN polling loop is controlled through one CancellationTokenSource field,
 * and Dispose only stops that loop.
 */
using Byod.Models;
using Byod.Services;
using Byod.Services.Share;
using Byod.Utils;
using System;
using System.Threading.Tasks;
using UC.Common.Logging;
using UC.Core.Sytazo;
using UC.Model.Hotspot;

namespace Byod.ViewModels
{
    /// <summary>
    /// Byod引导时的视图模型,处理引导状态和UI
    /// </summary>
    public class ByodGuideViewModel : ViewModelBase
    {
        /// <summary>
        /// The constructor is private, so every caller shares this one instance and the
        /// constructor's event subscription happens once, when the type is first initialized.
        /// </summary>
        public static readonly ByodGuideViewModel Instance = new ByodGuideViewModel();
        private string m_pinCode;
        private bool m_isOnlyUSBCMode;
        /// <summary>
        /// Null whenever no polling loop is running; StartPinCodePolling replaces it, and
        /// StopPinCodePolling cancels, disposes and clears it.
        /// </summary>
        private System.Threading.CancellationTokenSource m_pinCodePollingCts;
        /// <summary>
        /// Guard flag for InitAsync with no locking, so it only turns away a call that arrives
        /// while an earlier one is still awaiting.
        /// </summary>
        private bool m_updating;
        private bool m_showTip;
        private bool m_isHotspotUnavailable;
        private bool m_isPinCodeEmpty;
        private bool m_showHotspotUnavailableTip;
        private bool m_showSharingUnavailableTip;
        private bool m_isHotspotAvailable;
        private bool m_isHotspotEnable;

        /// <summary>
        /// Both default to true, so bindings show dongle and SollevoShare as supported until
        /// InitAsync has run.
        /// </summary>
        private bool m_supportDongle = true;
        private bool m_supportSollevoShare = true;

        private ByodGuideViewModel()
        {
            Logger.Info("ByodGuideViewModel instance created");
            // subscribe to UDI events only on IFP devices
            if (Utils.SystemHelper.IsIfpDevice)
            {
                // The handler attached here is not removed anywhere in this class, including in
                // Dispose.
                SubscribeToUdiEvents();
            }
        }

        /// <summary>
        /// 用于连接的PIN码
        /// </summary>
        public string PinCode
        {
            get => m_pinCode;
            set => this.SetProperty(ref m_pinCode, value);
        }

        /// <summary>
        /// 是否支持 Dongle
        /// </summary>
        public bool SupportDongle
        {
            get => m_supportDongle;
            set => this.SetProperty(ref m_supportDongle, value);
        }

        /// <summary>
        /// 是否支持 SollevoShare
        /// </summary>
        public bool SupportSollevoShare
        {
            get => m_supportSollevoShare;
            set => this.SetProperty(ref m_supportSollevoShare, value);
        }

        /// <summary>
        /// 设备是否支持仅USB-C投屏模式
        /// </summary>
        public bool IsOnlyUSBCMode
        {
            get => m_isOnlyUSBCMode;
            private set => this.SetProperty(ref m_isOnlyUSBCMode, value);
        }

        /// <summary>
        /// 是否显示提示
        /// </summary>
        public bool ShowTip
        {
            get => m_showTip;
            private set => this.SetProperty(ref m_showTip, value);
        }

        /// <summary>
        /// 隐藏提示
        /// </summary>
        public void HideTip()
        {
            // Only the overall flag is cleared; the two specific tip flags keep their values until
            // the next UpdateTipState recomputes everything.
            ShowTip = false;
        }

        /// <summary>
        /// 热点是否不可用 or 未开启
        /// </summary>
        public bool IsHotspotUnavailable
        {
            get => m_isHotspotUnavailable;
            private set => this.SetProperty(ref m_isHotspotUnavailable, value);
        }

        /// <summary>
        /// PinCode 是否为空
        /// </summary>
        public bool IsPinCodeEmpty
        {
            get => m_isPinCodeEmpty;
            private set => this.SetProperty(ref m_isPinCodeEmpty, value);
        }

        /// <summary>
        /// 是否显示热点不可用提示
        /// </summary>
        public bool ShowHotspotUnavailableTip
        {
            get => m_showHotspotUnavailableTip;
            private set => this.SetProperty(ref m_showHotspotUnavailableTip, value);
        }

        /// <summary>
        /// 是否显示投屏不可用提示
        /// </summary>
        public bool ShowSharingUnavailableTip
        {
            get => m_showSharingUnavailableTip;
            private set => this.SetProperty(ref m_showSharingUnavailableTip, value);
        }

        /// <summary>
        /// 便携式热点是否可用
        /// </summary>
        public bool IsHotspotAvailable
        {
            get => m_isHotspotAvailable;
            private set => this.SetProperty(ref m_isHotspotAvailable, value);
        }

        /// <summary>
        /// 便携式热点是否启用
        /// </summary>
        public bool IsHotspotEnable
        {
            get => m_isHotspotEnable;
            private set => this.SetProperty(ref m_isHotspotEnable, value);
        }

        /// <summary>
        /// 初始化视图模型
        /// </summary>
        public async Task InitAsync()
        {
            // 防止重复执行
            if (m_updating)
            {
                Logger.Info("InitAsync is already running, skipping duplicate call");
                return;
            }
            // Set before the first await so that an overlapping call sees it and returns.
            m_updating = true;

            try
            {
                // 获取热点状态
                IsHotspotAvailable = await HotSpotService.Instance.IsHotspotAvailableAsync();

                // If the config comes back null, IsHotspotEnable keeps its previous value, which
                // is false before any successful read.
                var hotspotInfo = await HotSpotService.Instance.GetHotspotConfigAsync();
                if (hotspotInfo != null)
                {
                    // A null IsEnabled becomes false, which later makes IsHotspotUnavailable true.
                    IsHotspotEnable = hotspotInfo.IsEnabled.GetValueOrDefault();
                }

                // 获取配对码
                PinCode = await ShareService.Instance.GetPinCodeAsync();

                // 获取功能状态
                var functionStates = await ShareService.Instance.GetFunctionStatesAsync();
                // Either result may be null; the branch below falls back to IsOnlyUSBCMode = false
                // in that case.
                var supportFunctions = await ShareService.Instance.GetSupportFunctionsAsync();

                // 设置是否支持 dongle
                SupportDongle = IsDongleSupported();

                // 设置是否支持 sollevo share
                SupportSollevoShare = true;

                // 判断是否为仅 USB-C 模式
                if (functionStates != null && supportFunctions != null)
                {
                    // The mode needs the feature to be both supported and currently switched on,
                    // e.g. supported true with state false gives false.
                    IsOnlyUSBCMode = supportFunctions.HideUdisk && functionStates.HideUdisk;
                    Logger.Info($"IsOnlyUSBCMode: {IsOnlyUSBCMode} (SupportFunctions.HideUdisk: {supportFunctions.HideUdisk}, FunctionStates.HideUdisk: {functionStates.HideUdisk})");
                }
                else
                {
                    IsOnlyUSBCMode = false;
                    Logger.Warn("Failed to get function states or support functions, IsOnlyUSBCMode set to false");
                }

                // 更新提示状态
                UpdateTipState();
            }
            catch (Exception ex)
            {
                Logger.Error($"Error initializing ByodGuideViewModel: {ex.Message}");
            }

            // Reached after the catch too, so a failed run still clears the guard and a later call
            // can retry. Properties set before an exception keep their new values, but
            // UpdateTipState is skipped.
            m_updating = false;
        }

        private bool IsDongleSupported()
        {
            return Utils.SystemHelper.IsDongleSupported();
        }

        /// <summary>
        /// 开始获取PinCode的轮询
        /// </summary>
        public void StartPinCodePolling()
        {
            // Stopping first keeps at most one loop alive, so a second Start cancels the earlier
            // loop instead of adding another.
            StopPinCodePolling();

            m_pinCodePollingCts = new System.Threading.CancellationTokenSource();
            // Fire-and-forget: the loop catches its own exceptions, so nothing awaits or observes
            // this task.
            _ = PinCodePollingLoopAsync(m_pinCodePollingCts.Token);
            Logger.Info("PinCode polling started");
        }

        /// <summary>
        /// 停止获取PinCode的轮询
        /// </summary>
        public void StopPinCodePolling()
        {
            if (m_pinCodePollingCts != null)
            {
                // Cancelling makes the loop's pending Task.Delay throw TaskCanceledException,
                // which ends the loop at its catch.
                m_pinCodePollingCts.Cancel();
                m_pinCodePollingCts.Dispose();
                m_pinCodePollingCts = null;
                Logger.Info("PinCode polling stopped");
            }
        }

        private async Task PinCodePollingLoopAsync(System.Threading.CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    // The first fetch comes only after 10 seconds, so the PIN read in InitAsync is
                    // what the screen shows until then.
                    await Task.Delay(TimeSpan.FromSeconds(10), cancellationToken);

                    // Catches a cancellation that lands after the delay has already completed.
                    if (cancellationToken.IsCancellationRequested)
                        break;

                    var newPinCode = await ShareService.Instance.GetPinCodeAsync();
                    // A null result keeps the last code, so a failed fetch never blanks the
                    // display; the tip flags are recomputed whenever a new code arrives.
                    if (newPinCode != null && newPinCode != PinCode)
                    {
                        PinCode = newPinCode;
                        Logger.Info("PinCode updated: " + PinCode);
                        UpdateTipState();
                    }
                }
                catch (TaskCanceledException)
                {
                    break;
                }
                catch (Exception ex)
                {
                    // Any other failure is only logged, and the loop tries again after the next
                    // 10-second delay.
                    Logger.Error("Error polling PinCode: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// 订阅UDI事件
        /// </summary>
        public void SubscribeToUdiEvents()
        {
            // Each call attaches another handler, so calling this more than once makes every
            // status change run OnHotspotStatusChanged once per call. The async lambda is not
            // awaited by the event raiser, so the handler's exceptions are handled inside
            // OnHotspotStatusChanged.
            try
            {
                // 订阅热点状态变化事件
                ShareService.Instance.HotspotStatusChanged += async (sender, e) => await OnHotspotStatusChanged(sender, e);
                Logger.Info("ByodGuideViewModel subscribed to UDI events");
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to subscribe to UDI events: {ex.Message}");
            }
        }

        /// <summary>
        /// 更新提示状态
        /// </summary>
        private void UpdateTipState()
        {
            // 检查热点状态
            IsHotspotUnavailable = !IsHotspotAvailable || !IsHotspotEnable;
            // An empty string counts the same as null here.
            IsPinCodeEmpty = string.IsNullOrEmpty(PinCode);

            // 更新总提示可见性
            if (SystemHelper.IsBarDevice)
            {
                // On bar devices ShowTip is forced false, which also forces both specific tip
                // flags below to false.
                ShowTip = false;
            }
            else
            {
                // Example: available true, enabled false, PIN "1234" gives IsHotspotUnavailable
                // true and IsPinCodeEmpty false, so ShowTip is true, ShowHotspotUnavailableTip
                // true and ShowSharingUnavailableTip false.
                ShowTip = IsHotspotUnavailable || IsPinCodeEmpty;
            }

            // 更新是否可以单独显示热点不可用提示
            ShowHotspotUnavailableTip = ShowTip && IsHotspotUnavailable && !IsPinCodeEmpty;

            // 更新是否可以单独显示投屏不可用提示
            ShowSharingUnavailableTip = ShowTip && IsPinCodeEmpty;

            Logger.Info($"UpdateTipState: ShowTip={ShowTip}, IsHotspotUnavailable={IsHotspotUnavailable}, IsPinCodeEmpty={IsPinCodeEmpty}, ShowHotspotUnavailableTip={ShowHotspotUnavailableTip}, ShowSharingUnavailableTip={ShowSharingUnavailableTip}");
        }

        /// <summary>
        /// This can run at the same time as the polling loop or InitAsync, and no lock orders their
        /// property writes.
        /// </summary>
        private async Task OnHotspotStatusChanged(object sender, HotspotStatusChangedEventArgs e)
        {
            try
            {
                Logger.Info($"Hotspot status changed: IsAvailable = {e.IsAvailable}");
                // Only availability comes from the event; IsHotspotEnable keeps whatever InitAsync
                // last read.
                IsHotspotAvailable = e.IsAvailable;
                Logger.Info($"Updated IsHotspotAvailable to {e.IsAvailable}");

                // 更新配对码
                PinCode = await ShareService.Instance.GetPinCodeAsync();
                // Unlike the polling loop, this step accepts a null PIN, so an empty fetch here
                // clears PinCode and UpdateTipState then raises the sharing tip.
                Logger.Info("PinCode updated: " + PinCode);

                // 更新提示状态
                UpdateTipState();
            }
            catch (Exception ex)
            {
                Logger.Error($"Error handling hotspot status change: {ex.Message}");
            }
        }

        /// <summary>
        /// Only polling is stopped; the static instance stays usable, and StartPinCodePolling can
        /// start a new loop afterwards.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // 停止PIN码轮询
                StopPinCodePolling();

                Logger.Info("ByodGuideViewModel disposed");
            }
            catch (Exception ex)
            {
                Logger.Error($"Error disposing ByodGuideViewModel: {ex.Message}");
            }
        }
    }
}
