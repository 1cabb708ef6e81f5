/*
 * Watches for two USB device models, finds the HID interface that carries pairing codes, and turns
 * the codes it reports into popups shown through the UDI notice service. When the device watcher
 * reports a device, both of its HID interfaces are looked up by their shared container id. Their
 * paths and the open stream are stored under one lock that the background listen loop, the add and
 * remove handlers and StopAsync all share. Each shown popup gets a fresh msgId; a result
 * notification carrying that id starts a 60-second auto-close timer, and any close clears the id
 * and the last shown code. UDI requests enable, disable or query the feature through the second
 * interface, and a separate thread rebroadcasts changes under a fixed registry key.
 */
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using System.Threading;
using Align.Tools.Core;
using Align.Tools.Interfase;
using Microsoft.Win32;
using UC.Common;
using UC.Common.Sytazo;
using Vanara.PInvoke;
using Win.Communication.UDI;
using Windows.Devices.Enumeration;
using static Vanara.PInvoke.Gdi32;
using static Vanara.PInvoke.User32;

namespace Align.Tools.Services;

using Logger = Align.Tools.Logger.Logger;

/// <summary>
///     Airplay配对码服务 - 基于HID设备监听
/// </summary>
public class AirplayVerifyCodeService : IService, IUdiServerInterface
{
    #region HID设备常量

    /// <summary>
    /// Product IDs matched against the start of the device instance id in the watcher's AQS, each
    /// combined with the shared vendor id constant.
    /// </summary>
    private const ushort Dt12paProductId = 0x0F75; // 3957
    private const ushort Dt12pdProductId = 0x0F84; // 3972
    /// <summary>
    /// Usage page and usage id pair that identifies the control interface; the enable, disable,
    /// status and code requests go to the path found with it.
    /// </summary>
    private const ushort Rv1126UsagePage = 0xFF75; // 65397
    private const ushort Rv1126UsageId = 0x0001; // 1
    /// <summary>
    /// Usage pair that identifies the interface the listen loop reads pairing-code reports from.
    /// </summary>
    private const ushort AirplayUsagePage = 0xFF5A; // 65370
    private const ushort AirplayUsageId = 0x00A5; // 165
    /// <summary>
    /// Size of one report read and of the stream's buffer.
    /// </summary>
    private const int HidCtrlBufferSize = 64;
    /// <summary>
    /// With data starting at index 7 and at most 56 data bytes, the last byte read is index 62,
    /// which stays inside the 64-byte buffer.
    /// </summary>
    private const int HidCtrlDataMaxSize = 56;
    private const int HidCtrlDataIndex = 7;

    #endregion

    #region 私有字段

    /// <summary>
    /// Guards m_currentStream, both interface paths and m_deviceAvailable whenever they are
    /// replaced or cleared; the listen loop and the UDI handlers read the flag and paths outside
    /// it.
    /// </summary>
    private readonly object m_streamLock = new();
    /// <summary>
    /// Set by StartDeviceMonitorAsync and released and nulled by StopDeviceMonitor.
    /// </summary>
    private DeviceWatcher? m_deviceWatcher;
    private string? m_currentAirplayHidPath;
    private string? m_currentRv1126HidPath;
    /// <summary>
    /// Opened lazily by the listen loop and disposed by device add, device removal, read errors and
    /// StopAsync; null means the loop opens it again on its next pass.
    /// </summary>
    private FileStream? m_currentStream;
    /// <summary>
    /// Becomes true only after an add has found both interfaces, and false again on removal or
    /// stop.
    /// </summary>
    private bool m_deviceAvailable;
    /// <summary>
    /// Guards m_autoCloseCts so that starting and cancelling the timer never interleave.
    /// </summary>
    private readonly object m_autoCloseLock = new();
    /// <summary>
    /// At most one timer source at a time; it is replaced on each start and disposed on cancel.
    /// </summary>
    private CancellationTokenSource? m_autoCloseCts;
    private const int AutoCloseDelayMs = 60 * 1000; // 60秒
    /// <summary>
    /// Created in StartAsync and cancelled and disposed in StopAsync; its token ends the listen
    /// loop.
    /// </summary>
    private CancellationTokenSource? m_cancellationTokenSource;
    private Task? m_listenTask;
    /// <summary>
    /// Id of the popup shown last; notice results and clicks are matched against it, and the close
    /// request reuses it. It is null after any close.
    /// </summary>
    private string? m_currentMsgId;
    /// <summary>
    /// Last code shown successfully; an identical code from the device is skipped until a close
    /// clears this.
    /// </summary>
    private string? m_lastVerifyCode;
    /// <summary>
    /// Writable handle to the watched key, closed by StopRegistryWatch.
    /// </summary>
    private RegistryKey? m_registryKey;
    private readonly object m_registryLock = new();
    /// <summary>
    /// Signalled by the OS on a registry change, and also set by StopRegistryWatch to wake the
    /// waiting thread.
    /// </summary>
    private ManualResetEvent? m_registryEvent;
    private Thread? m_registryWatchThread;
    /// <summary>
    /// The watch thread's loop condition; it is changed only under m_registryLock.
    /// </summary>
    private bool m_isRegistryWatching;

    #endregion

    /// <summary>
    /// Prefix of every log line this service writes.
    /// </summary>
    public string Name => nameof(AirplayVerifyCodeService);

    #region IService 实现

    /// <summary>
    /// Starts the device watcher, then the listen loop, then the registry watch on a fixed
    /// current-user key. Exceptions are only logged, so a failure partway through leaves the parts
    /// started earlier running.
    /// </summary>
    public async Task StartAsync()
    {
        try
        {
            // A fresh source on each start; StopAsync disposes it and sets it to null.
            m_cancellationTokenSource = new CancellationTokenSource();

            // 启动设备监听
            await StartDeviceMonitorAsync();

            // 启动配对码监听任务
            StartListenAirplayConnectionVerificationCode(m_cancellationTokenSource.Token);

            // 启动注册表监听
            StartRegistryWatch("HKEY_CURRENT_USER\\Software\\Sollevo\\NoticeService");
        }
        catch (Exception ex)
        {
            Logger.Error($"[{Name}] Start service failed: {ex.Message}");
        }
    }

    /// <summary>
    /// The listen loop is cancelled and awaited first, so it has ended before the stream and paths
    /// are cleared and the popup is closed.
    /// </summary>
    public async Task StopAsync()
    {
        try
        {
            // 取消监听任务
            m_cancellationTokenSource?.Cancel();

            // Null if StartAsync never ran or failed before the loop was started.
            if (m_listenTask != null)
            {
                try
                {
                    // A cancelled loop rethrows OperationCanceledException, and the catch below
                    // treats that as the normal way out.
                    await m_listenTask;
                    Logger.Info($"[{Name}] Listening task stopped");
                }
                catch (OperationCanceledException)
                {
                    Logger.Info($"[{Name}] Listening task cancelled");
                }
                catch (Exception ex)
                {
                    Logger.Error($"[{Name}] Error waiting for listening task: {ex.Message}");
                }
            }

            // 停止设备监听
            StopDeviceMonitor();
            Logger.Info($"[{Name}] Device monitor stopped");

            // 停止注册表监听
            StopRegistryWatch();

            // 取消自动关闭定时器
            CancelAutoCloseTimer();

            // 关闭配对码弹窗
            await ShowAirplayConnectionVerificationCodeAsync(false);
            Logger.Info($"[{Name}] Closed verification code popup due to service stop");

            // 关闭HID流
            lock (m_streamLock)
            {
                if (m_currentStream != null)
                {
                    try
                    {
                        m_currentStream.Dispose();
                        Logger.Info($"[{Name}] HID stream closed");
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"[{Name}] Close HID stream failed: {ex.Message}");
                    }
                    finally
                    {
                        m_currentStream = null;
                    }
                }

                // Clearing the paths and the flag together makes the UDI handlers answer "Device
                // not available" until a new device is added.
                m_currentRv1126HidPath = null;
                m_currentAirplayHidPath = null;
                m_deviceAvailable = false;
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"[{Name}] Stop service failed: {ex.Message}");
        }
        finally
        {
            // Runs even when teardown threw, so a later StartAsync always begins with a new
            // source.
            m_cancellationTokenSource?.Dispose();
            m_cancellationTokenSource = null;
            m_listenTask = null;
        }
    }

    #endregion

    #region IUdiServerInterface

    /// <summary>
    /// Handlers are attached to the shared UDI singleton and StopUdiCommunication detaches the same
    /// delegates; each extra call here adds another subscription.
    /// </summary>
    public void StartUdiCommunication()
    {
        UdiCommunication.GetInstance().RequestReceived += UdiCommunication_RequestReceived;
        UdiCommunication.GetInstance().NotifyReceived += UdiCommunication_NotifyReceived;
    }

    public void StopUdiCommunication()
    {
        UdiCommunication.GetInstance().RequestReceived -= UdiCommunication_RequestReceived;
        UdiCommunication.GetInstance().NotifyReceived -= UdiCommunication_NotifyReceived;
    }

    /// <summary>
    /// Declares the four request and response topics routed in UdiCommunication_RequestReceived,
    /// plus the subscription topic that OnRegistryChanged broadcasts on; every entry carries
    /// permission 7.
    /// </summary>
    public List<RegisterApiInfo> GetRegisterApis()
    {
        return new List<RegisterApiInfo>
        {
            new()
            {
                Topic = "/v1/aligntools/airplay/verify/code/enable",
                TopicType = RegisterTopicType.Req,
                Permission = 7
            }, //AIRPLAY二维码功能启用
            new()
            {
                Topic = "/v1/aligntools/airplay/verify/code/disable",
                TopicType = RegisterTopicType.Req,
                Permission = 7
            }, //AIRPLAY二维码功能停用
            new()
            {
                Topic = "/v1/aligntools/airplay/verify/code/get",
                TopicType = RegisterTopicType.Res,
                Permission = 7
            }, //AIRPLAY二维码功能获取配对码
            new()
            {
                Topic = "/v1/aligntools/airplay/verify/code/status",
                TopicType = RegisterTopicType.Res,
                Permission = 7
            }, //AIRPLAY二维码功能获取状态
            new()
            {
                Topic =
                    "/v1/container/submsg/registry/onRegistryValueChanged/WyJIS0VZX0NVUlJFTlRfVVNFUlxcU09GVFdBUkVcXE1heGh1YlxcTm90aWNlU2VydmljZSIsdHJ1ZV0_",
                TopicType = RegisterTopicType.SubMsg,
                Permission = 7
            } // 注册表值变化订阅
        };
    }

    /// <summary>
    /// Notification topics whose events reach UdiCommunication_NotifyReceived: the notice service's
    /// start result and its click action.
    /// </summary>
    public List<string> GetMonitorApis()
    {
        return new List<string> { "/v1/iris/notice/start/service/result", "/v1/iris/notice/action/click" };
    }

    #endregion

    #region 设备检测

    /// <summary>
    /// Builds an AQS filter for enabled HID interfaces whose device instance id begins, through the
    /// ~&lt; operator, with the vendor id followed by either product id. Each result also asks for
    /// the container id, instance id and HID vendor and product ids.
    /// </summary>
    private async Task StartDeviceMonitorAsync()
    {
        try
        {
            //Added回调会阻止线程，所以需要异步执行
            await Task.Yield();

            var aqs =
                $"{Constants.System.Devices.InterfaceEnabled}:={Constants.System.Devices.BoolTrueValue} " +
                $"AND {Constants.System.Devices.InterfaceClassGuid}:=\"{DeviceGuids.GUID_DEVINTERFACE_HID:B}\" " +
                $"AND ({Constants.System.Devices.DeviceInstanceId}:~<\"HID\\VID_{SytazoAligntoolsDevice.VendorId:X4}&PID_{Dt12paProductId:X4}\" " +
                $"OR {Constants.System.Devices.DeviceInstanceId}:~<\"HID\\VID_{SytazoAligntoolsDevice.VendorId:X4}&PID_{Dt12pdProductId:X4}\" " +
                ")";
            Logger.Info($"[{Name}] Device AQS: {aqs}");

            // Added fires once for each matching interface present during the first enumeration,
            // and again for each one that arrives later.
            m_deviceWatcher = DeviceInformation.CreateWatcher(
                aqs,
                new[]
                {
                    Constants.System.Devices.ContainerId,
                    Constants.System.Devices.DeviceInstanceId,
                    "System.DeviceInterface.Hid.VendorId",
                    "System.DeviceInterface.Hid.ProductId"
                },
                DeviceInformationKind.DeviceInterface);

            m_deviceWatcher.Added += DeviceWatcher_Added;
            m_deviceWatcher.Removed += DeviceWatcher_Removed;
            m_deviceWatcher.Updated += DeviceWatcher_Updated;
            m_deviceWatcher.EnumerationCompleted += DeviceWatcher_EnumerationCompleted;

            // Events can arrive on watcher threads as soon as Start returns.
            m_deviceWatcher.Start();
            Logger.Info($"[{Name}] Device monitor started");
        }
        catch (Exception ex)
        {
            Logger.Error($"[{Name}] Start device monitor failed: {ex.Message}");
        }
    }

    /// <summary>
    /// Detaches all four handlers, then calls Stop only while the watcher is started or has
    /// finished enumerating. A null watcher returns at once.
    /// </summary>
    private void StopDeviceMonitor()
    {
        Logger.Info($"[{Name}] Stop device monitor, status: {m_deviceWatcher?.Status}");
        if (m_deviceWatcher == null)
        {
            return;
        }

        try
        {
            m_deviceWatcher.Added -= DeviceWatcher_Added;
            m_deviceWatcher.Removed -= DeviceWatcher_Removed;
            m_deviceWatcher.Updated -= DeviceWatcher_Updated;
            m_deviceWatcher.EnumerationCompleted -= DeviceWatcher_EnumerationCompleted;

            if (m_deviceWatcher.Status == DeviceWatcherStatus.Started ||
                m_deviceWatcher.Status == DeviceWatcherStatus.EnumerationCompleted)
            {
                m_deviceWatcher.Stop();
            }

            m_deviceWatcher = null;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{Name}] Stop device monitor failed: {ex.Message}");
        }
    }

    /// <summary>
    /// A missing container id becomes an empty string, which HandleDeviceAddedAsync rejects; vendor
    /// and product ids default to 0 and are only logged. The work runs on the thread pool, so this
    /// callback returns at once.
    /// </summary>
    private void DeviceWatcher_Added(DeviceWatcher sender, DeviceInformation args)
    {
        var containerId = (args.Properties[Constants.System.Devices.ContainerId] as Guid?)?.ToString("B") ?? "";
        var vendorId = (ushort)(args.Properties["System.DeviceInterface.Hid.VendorId"] ?? (ushort)0);
        var productId = (ushort)(args.Properties["System.DeviceInterface.Hid.ProductId"] ?? (ushort)0);

        Logger.Info($"[{Name}] Device added: {args.Name}({args.Id}), vid: 0x{vendorId:X4}, pid: 0x{productId:X4}, container: {containerId}");

        _ = Task.Run(async () => await HandleDeviceAddedAsync(containerId));
    }

    /// <summary>
    /// The removed id is only logged and is not compared with the stored paths, so removal of any
    /// matching interface clears the whole current device.
    /// </summary>
    private void DeviceWatcher_Removed(DeviceWatcher sender, DeviceInformationUpdate args)
    {
        Logger.Info($"[{Name}] Device removed: {args.Id}");

        _ = Task.Run(async () => await HandleDeviceRemovedAsync());
    }

    /// <summary>
    /// Updates and the end of enumeration are only logged and change no state.
    /// </summary>
    private void DeviceWatcher_Updated(DeviceWatcher sender, DeviceInformationUpdate args)
    {
        Logger.Info($"[{Name}] Device updated: {args.Id}");
    }

    private void DeviceWatcher_EnumerationCompleted(DeviceWatcher sender, object args)
    {
        Logger.Info($"[{Name}] Device enumeration completed");
    }

    /// <summary>
    /// Both interfaces must be found under the same container id before anything changes; if either
    /// lookup returns empty, the previous device state stays as it was. Because the watcher reports
    /// each matching interface, one plug-in can run this several times, and each run closes the
    /// stream and stores the same paths.
    /// </summary>
    private async Task HandleDeviceAddedAsync(string containerId)
    {
        try
        {
            if (string.IsNullOrEmpty(containerId))
            {
                Logger.Warn($"[{Name}] Container ID is empty, skip");
                return;
            }

            // 查找同一设备的两个HID接口
            var rv1126HidPath = await GetRv1126HidDevicePathByContainerIdAsync(containerId);
            var airplayHidPath = await GetAirplayHidDevicePathByContainerIdAsync(containerId);

            if (string.IsNullOrEmpty(rv1126HidPath))
            {
                Logger.Warn($"[{Name}] Failed to get Rv1126 HID path for container: {containerId}");
                return;
            }

            if (string.IsNullOrEmpty(airplayHidPath))
            {
                Logger.Warn($"[{Name}] Failed to get Airplay HID path for container: {containerId}");
                return;
            }

            // 更新当前设备信息
            lock (m_streamLock)
            {
                // 关闭旧流
                if (m_currentStream != null)
                {
                    try
                    {
                        m_currentStream.Dispose();
                        Logger.Info($"[{Name}] Closed old HID stream");
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"[{Name}] Close old stream failed: {ex.Message}");
                    }
                    finally
                    {
                        m_currentStream = null;
                    }
                }

                // With the old stream disposed and nulled, the listen loop opens the newly stored
                // path on its next pass.
                m_currentRv1126HidPath = rv1126HidPath;
                m_currentAirplayHidPath = airplayHidPath;
                m_deviceAvailable = true;
            }

            Logger.Info($"[{Name}] Device added, Rv1126 HID: {rv1126HidPath}, Airplay HID: {airplayHidPath}");
        }
        catch (Exception ex)
        {
            Logger.Error($"[{Name}] Handle device added failed: {ex.Message}");
        }
    }

    /// <summary>
    /// Clears the stream, paths and flag under the lock first, then closes the popup outside the
    /// lock, because that call awaits a UDI post.
    /// </summary>
    private async Task HandleDeviceRemovedAsync()
    {
        try
        {
            // 关闭HID流
            lock (m_streamLock)
            {
                if (m_currentStream != null)
                {
                    try
                    {
                        m_currentStream.Dispose();
                        Logger.Info($"[{Name}] Closed HID stream due to device removal");
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"[{Name}] Close stream failed: {ex.Message}");
                    }
                    finally
                    {
                        m_currentStream = null;
                    }
                }

                m_currentRv1126HidPath = null;
                m_currentAirplayHidPath = null;
                m_deviceAvailable = false;
            }

            // 直接关闭配对码弹窗
            await ShowAirplayConnectionVerificationCodeAsync(false);
            Logger.Info($"[{Name}] Closed verification code popup due to device removal");
        }
        catch (Exception ex)
        {
            Logger.Error($"[{Name}] Handle device removed failed: {ex.Message}");
        }
    }

    /// <summary>
    /// Finds the code interface by usage page 0xFF5A and usage 0x00A5 within the given container.
    /// Returns the first match's interface id, which the listen loop opens as a FileStream path, or
    /// an empty string when nothing matches or the query throws.
    /// </summary>
    private static async Task<string> GetAirplayHidDevicePathByContainerIdAsync(string containerId)
    {
        try
        {
            // The ushort usage values are interpolated in decimal (65370 and 165).
            var aqs = $"{Constants.System.Devices.InterfaceEnabled}:={Constants.System.Devices.BoolTrueValue} " +
                      $"AND {Constants.System.Devices.InterfaceClassGuid}:=\"{DeviceGuids.GUID_DEVINTERFACE_HID:B}\" " +
                      $"AND {Constants.System.DeviceInterface.Hid.UsagePage}:={AirplayUsagePage} " +
                      $"AND {Constants.System.DeviceInterface.Hid.UsageId}:={AirplayUsageId} " +
                      $"AND {Constants.System.Devices.ContainerId}:=\"{containerId}\"";
            Logger.Info($"[{nameof(AirplayVerifyCodeService)}] Airplay HID AQS: {aqs}");

            var devices = await DeviceInformation.FindAllAsync(aqs,
                new[] { Constants.System.DeviceInterface.Hid.UsageId, Constants.System.DeviceInterface.Hid.UsagePage },
                DeviceInformationKind.DeviceInterface);

            Logger.Info($"[{nameof(AirplayVerifyCodeService)}] Found Airplay HID device count: {devices.Count}");

            return devices.FirstOrDefault()?.Id ?? "";
        }
        catch (Exception ex)
        {
            Logger.Error($"[{nameof(AirplayVerifyCodeService)}] Get Airplay HID path error: {ex.Message}");
        }

        return string.Empty;
    }

    /// <summary>
    /// Same lookup for the control interface, with usage page 0xFF75 and usage 1; the UDI request
    /// handlers send their control requests to the returned path.
    /// </summary>
    private static async Task<string> GetRv1126HidDevicePathByContainerIdAsync(string containerId)
    {
        try
        {
            var aqs = $"{Constants.System.Devices.InterfaceEnabled}:={Constants.System.Devices.BoolTrueValue} " +
                      $"AND {Constants.System.Devices.InterfaceClassGuid}:=\"{DeviceGuids.GUID_DEVINTERFACE_HID:B}\" " +
                      $"AND {Constants.System.DeviceInterface.Hid.UsagePage}:={Rv1126UsagePage} " +
                      $"AND {Constants.System.DeviceInterface.Hid.UsageId}:={Rv1126UsageId} " +
                      $"AND {Constants.System.Devices.ContainerId}:=\"{containerId}\"";
            Logger.Info($"Rv1126 hid aqs: {aqs}");

            var devices = await DeviceInformation.FindAllAsync(aqs,
                new[] { Constants.System.DeviceInterface.Hid.UsageId, Constants.System.DeviceInterface.Hid.UsagePage },
                DeviceInformationKind.DeviceInterface);

            Logger.Info($"Rv1126 hid devices count: {devices.Count}");

            return devices.FirstOrDefault()?.Id ?? "";
        }
        catch (Exception ex)
        {
            Logger.Error($"Rv1126(`{containerId}`) get hid error: {ex}");
        }

        return string.Empty;
    }

    #endregion

    #region HID监听

    /// <summary>
    /// Stores the wrapper task so StopAsync can await it. Cancellation is rethrown so that await
    /// observes it, while any other exception that escapes the loop is logged and ends the task
    /// normally.
    /// </summary>
    private void StartListenAirplayConnectionVerificationCode(CancellationToken cancellationToken)
    {
        m_listenTask = Task.Run(async () =>
        {
            try
            {
                await ListenAirplayConnectionVerificationCodeAsync(cancellationToken);
            }
            catch (OperationCanceledException)
            {
                Logger.Info($"[{Name}] Listening Airplay connection verification code cancelled");
                throw;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{Name}] Listening Airplay connection verification code exception: {ex.Message}");
            }
            finally
            {
                Logger.Info($"[{Name}] Listening Airplay connection verification code stopped");
            }
        });
    }

    /// <summary>
    /// Runs until the token is cancelled, handling one report per pass. It waits 5 s while no
    /// device is known, opens the code interface if no stream is open, then awaits a single 64-byte
    /// read and acts on it. Errors other than cancellation are logged and retried after 1 s, so
    /// transient failures do not end listening.
    /// </summary>
    private async Task ListenAirplayConnectionVerificationCodeAsync(CancellationToken cancellationToken)
    {
        Logger.Info($"[{Name}] Start listening Airplay connection verification code");

        while (!cancellationToken.IsCancellationRequested)
        {
            try
            {
                // 检查设备是否可用
                if (!m_deviceAvailable || string.IsNullOrEmpty(m_currentAirplayHidPath))
                {
                    Logger.Poll($"[{Name}] No Airplay device available, waiting...");
                    await Task.Delay(5000, cancellationToken);
                    continue;
                }

                // 打开设备
                bool openFailed = false;
                // The stream is created inside the lock so that a concurrent add or removal cannot
                // swap the path or dispose the stream while it is being opened.
                lock (m_streamLock)
                {
                    if (m_currentStream == null && m_currentAirplayHidPath != null)
                    {
                        try
                        {
                            // FileOptions.Asynchronous lets ReadAsync wait on the device without
                            // blocking a thread, and ReadWrite sharing leaves other handles to the
                            // same interface possible.
                            m_currentStream = new FileStream(m_currentAirplayHidPath, FileMode.Open, FileAccess.ReadWrite,
                                FileShare.ReadWrite, HidCtrlBufferSize, FileOptions.Asynchronous);
                            Logger.Info($"[{Name}] Airplay HID stream opened: {m_currentAirplayHidPath}");
                        }
                        catch (Exception ex)
                        {
                            Logger.Error($"[{Name}] Open Airplay HID stream failed: {ex.Message}");
                            m_currentStream = null;
                            openFailed = true;
                        }
                    }
                }

                // 如果打开失败，等待一段时间后继续循环
                if (openFailed)
                {
                    await Task.Delay(1_000, cancellationToken);
                    continue;
                }

                // 持续读取数据
                if (m_currentStream != null)
                {
                    // The read runs outside the lock. Bytes past bytesRead stay 0, so the header
                    // and length checks on a short report see zeros rather than stale data.
                    var buffer = new byte[HidCtrlBufferSize].AsMemory();
                    buffer.Span.Clear();
                    var bytesRead = await m_currentStream.ReadAsync(buffer, cancellationToken);

                    // A zero-byte read is skipped and the loop reads again.
                    if (bytesRead > 0)
                    {
                        Logger.Info($"[{Name}] Received HID data: {HexUtility.ToHexString(buffer.Span[..bytesRead])}");

                        // Airplay HID数据格式固定：55 BB CC 95 [command] [length] .. [data] ...
                        if (buffer.Span[0] == 0x55 && buffer.Span[1] == 0xBB && buffer.Span[2] == 0xCC &&
                            buffer.Span[3] == 0x95)
                        {
                            // Byte 4 selects the command; any command other than 0x24 or 0x25
                            // falls through the switch, having been logged only as raw data.
                            var command = buffer.Span[4];

                            switch (command)
                            {
                                // Pairing-code report: byte 5 is the code length and the ASCII
                                // code starts at byte 7. For example, a length of 6 decodes bytes
                                // 7 to 12, so 31 32 33 34 35 36 becomes "123456".
                                case 0x24:
                                {
                                    var dataLength = buffer.Span[5];
                                    // Capping the length at 56 keeps the slice within indices 7 to
                                    // 62 of the 64-byte buffer.
                                    if (dataLength > HidCtrlDataMaxSize)
                                    {
                                        Logger.Error(
                                            $"[{Name}] HID data length exceeds maximum value: {dataLength}, maximum: {HidCtrlDataMaxSize}");
                                        break;
                                    }

                                    if (dataLength > 0)
                                    {
                                        var verifyCode = Encoding.ASCII.GetString(
                                            buffer.Span.Slice(HidCtrlDataIndex, dataLength));
                                        Logger.Info($"[{Name}] Parsed verification code: {verifyCode}");

                                        //和上一次一样，跳过展示
                                        if (m_lastVerifyCode == verifyCode)
                                        {
                                            // continue here targets the outer while loop, so the
                                            // rest of this pass is skipped and the next read
                                            // starts.
                                            Logger.Info($"[{Name}] Verification code is the same as last time, skip display: {verifyCode}");
                                            continue;
                                        }

                                        //重复播放时，需要先关闭
                                        await ShowAirplayConnectionVerificationCodeAsync(false);
                                        // The close also clears m_lastVerifyCode, which is set
                                        // again only if the new show succeeds; this delay takes no
                                        // token, so cancellation waits for it.
                                        await Task.Delay(2000);

                                        // 重新打开然后展示最新的配对码
                                        if (await ShowAirplayConnectionVerificationCodeAsync(true, verifyCode))
                                        {
                                            Logger.Info($"[{Name}] Verification code displayed successfully");
                                            // Recorded only after a successful post, so a failed
                                            // show lets the same code be tried again when the
                                            // device resends it.
                                            m_lastVerifyCode = verifyCode;
                                        }
                                        else
                                        {
                                            Logger.Warn($"[{Name}] Verification code displayed failed");
                                        }
                                    }
                                    else
                                    {
                                        // A report with length 0 closes any open popup.
                                        Logger.Warn($"[{Name}] Received empty verification code data");
                                        await ShowAirplayConnectionVerificationCodeAsync(false);
                                    }

                                    break;
                                }
                                case 0x25:
                                {
                                    // Here byte 5 is a flag; any nonzero value closes the popup,
                                    // and zero leaves it as it is.
                                    var controlFlag = buffer.Span[5];
                                    Logger.Info($"[{Name}] Received 0x25 command, control flag: {controlFlag}");

                                    if (controlFlag != 0)
                                    {
                                        Logger.Info(
                                            $"[{Name}] Received 0x25 command, control flag: {controlFlag}, closing verification code popup");
                                        await ShowAirplayConnectionVerificationCodeAsync(false);
                                    }

                                    break;
                                }
                            }
                        }
                        else
                        {
                            Logger.Info($"[{Name}] Received message with invalid header, ignored");
                        }
                    }
                }
            }
            catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
            {
                // Only cancellation of this loop's own token is rethrown; an
                // OperationCanceledException from elsewhere goes to the general handler below and
                // the loop continues.
                Logger.Info($"[{Name}] Listening cancelled");
                throw;
            }
            catch (IOException ex)
            {
                // The stream is disposed and nulled so the next pass reopens whatever path is
                // stored then, or waits if a removal has cleared it.
                Logger.Error($"[{Name}] HID read error (device may be disconnected): {ex.Message}");
                lock (m_streamLock)
                {
                    if (m_currentStream != null)
                    {
                        try
                        {
                            m_currentStream.Dispose();
                        }
                        catch
                        {
                            /* ignored */
                        }

                        m_currentStream = null;
                    }
                }

                // These delays sit outside the try, so cancellation during them leaves the loop
                // directly.
                await Task.Delay(1000, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Error($"[{Name}] Listening exception: {ex.Message}");
                await Task.Delay(1000, cancellationToken);
            }
        }

        Logger.Info($"[{Name}] Listening stopped");
    }

    #endregion

    #region 配对码弹窗

    /// <summary>
    /// 弹窗上内容
    /// </summary>
    /// <param name="show"></param>
    /// <param name="verifyCode"></param>
    /// <returns></returns>
    private async Task<bool> ShowAirplayConnectionVerificationCodeAsync(bool show, string verifyCode = "")
    {
        try
        {
            // Shows the code when show is true; otherwise it asks the notice service to close the
            // popup with the current msgId and a zero-time auto-close. Both paths serialize a
            // NoticeParam, Base64 it into the title field of an outer JSON object that also names
            // the largest screen, and post that to /v1/iris/notice/start/service. The result is
            // true whenever the post completes without throwing; the response is only logged.
            NoticeParam processedParam;
            if (show)
            {
                Logger.Info($"[{Name}] Prepare to display verification code: {verifyCode}");

                // 生成新的msgId
                m_currentMsgId = Guid.NewGuid().ToString();

                // A new id for each show lets later result and click notifications be matched to
                // this popup, while older ones are ignored. autoClose stays null here, so the
                // popup closes through the 60 s timer started by the matching result, or through
                // an explicit close.
                processedParam = new NoticeParam
                {
                    msgId = m_currentMsgId,
                    contentNode = new NoticeParam.ContentNode
                    {
                        content = verifyCode
                    },
                    autoClose = null
                };
                Logger.Info($"[{Name}] Verification code popup parameter built (will auto-close after notification): {verifyCode}, msgId: {m_currentMsgId}");
            }
            else
            {
                Logger.Info($"[{Name}] Prepare to close verification code popup");

                // 关闭弹窗，使用当前msgId
                processedParam = new NoticeParam
                {
                    msgId = m_currentMsgId ?? "",
                    contentNode = new NoticeParam.ContentNode
                    {
                        content = ""
                    },
                    autoClose = new NoticeParam.AutoClose
                    {
                        actionId = "autoClose",
                        time = 0
                    }
                };
                // With no popup shown, m_currentMsgId is null and the close is still posted,
                // carrying an empty msgId.
                Logger.Info($"[{Name}] Verification code popup close parameter built (auto-close immediately)");

                // 取消自动关闭定时器
                CancelAutoCloseTimer();

                // 清除当前msgId和最后的配对码
                m_currentMsgId = null;
                // After this, any later result or click for the closed popup is ignored, and the
                // same code may be shown again.
                m_lastVerifyCode = null;
            }

            // 序列化弹窗信息
            var noticeJson = JsonSerializer.Serialize(processedParam, CommonDefine.JsonOptions);
            // The notice JSON is encoded as UTF-8 bytes and then Base64, and travels as a string
            // inside the outer JSON's title field.
            var noticeBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(noticeJson));
            Logger.Info($"[{Name}] Notice JSON: {noticeJson}");
            Logger.Info($"[{Name}] Notice Base64: {noticeBase64}");

            // 获取显示器信息
            var maxScreenInfo = GetAllScreenInfo().OrderByDescending(s => s.PhysicalSize).FirstOrDefault();
            // The active screen with the largest physical area is chosen; with no usable screen
            // the target name sent is an empty string.
            if (maxScreenInfo != null)
            {
                Logger.Info(
                    $"[{Name}] Max screen: {maxScreenInfo.GdiDeviceName}, PhysicalSize: {maxScreenInfo.PhysicalSize}mm*mm, StateFlags: {maxScreenInfo.StateFlags}");
            }

            // 包装数据：组装成外层结构
            var wrappedData = new
            {
                title = noticeBase64,
                useWillShowTop = maxScreenInfo?.GdiDeviceName ?? ""
            };
            var wrappedJson = JsonSerializer.Serialize(wrappedData, CommonDefine.JsonOptions);

            Logger.Info($"[{Name}] Wrapped JSON: {wrappedJson}");

            // 发送UDI通知
            var startServicePostResp =
                await UdiCommunication.GetInstance()
                    .PostReqeustAsync("/v1/iris/notice/start/service", wrappedJson, 30_000);
            Logger.Info(
                $"[{Name}] Udi post `/v1/iris/notice/start/service`, param: {wrappedJson}, resp: {startServicePostResp}");

            Logger.Info($"[{Name}] Verification code popup display/close notification sent");
            return true;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{Name}] Show/Close verification code popup failed: {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// Enumerates display devices with EnumDisplayDevices until it returns false. It keeps the
    /// active, non-mirroring ones whose DC reports a positive physical width and height.
    /// PhysicalSize is width times height in millimetres, for example 600 × 340 gives 204000. An
    /// exception stops enumeration and returns what was collected so far.
    /// </summary>
    private List<ScreenInfo> GetAllScreenInfo()
    {
        var screenInfos = new List<ScreenInfo>();

        try
        {
            var displayDevice = new DISPLAY_DEVICE();
            // cb must hold the structure size before EnumDisplayDevices fills the structure.
            displayDevice.cb = (uint)Marshal.SizeOf(displayDevice);

            var iDevNum = 0u;
            while (EnumDisplayDevices(null, iDevNum++, ref displayDevice, 0))
            {
                if ((displayDevice.StateFlags & DISPLAY_DEVICE_FLAGS.DISPLAY_DEVICE_ACTIVE) != 0 &&
                    (displayDevice.StateFlags & DISPLAY_DEVICE_FLAGS.DISPLAY_DEVICE_MIRRORING_DRIVER) == 0)
                {
                    // The using declaration releases the DC at the end of each iteration,
                    // including when continue skips a screen.
                    using var dc = CreateDC(displayDevice.DeviceName, null, null, IntPtr.Zero);
                    var wMm = GetDeviceCaps(dc, DeviceCap.HORZSIZE);
                    var hMm = GetDeviceCaps(dc, DeviceCap.VERTSIZE);
                    if (wMm <= 0 || hMm <= 0)
                    {
                        continue;
                    }

                    screenInfos.Add(new ScreenInfo
                    {
                        GdiDeviceName = displayDevice.DeviceName,
                        PhysicalSize = wMm * hMm,
                        StateFlags = displayDevice.StateFlags
                    });
                    // Rebuilt after each kept entry so the next call starts from a fresh structure
                    // with cb set.
                    displayDevice = new DISPLAY_DEVICE();
                    displayDevice.cb = (uint)Marshal.SizeOf(displayDevice);
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Error("Exception in GetAllScreenInfo: " + ex.Message);
        }

        return screenInfos;
    }

    #endregion

    #region 自动关闭定时器

    /// <summary>
    /// Replaces any running timer, then waits 60 s (60 * 1000 ms) on the thread pool and closes the
    /// popup if the wait was not cancelled. A new start, CancelAutoCloseTimer or any close through
    /// ShowAirplayConnectionVerificationCodeAsync(false) cancels the pending wait.
    /// </summary>
    private void StartAutoCloseTimer()
    {
        CancellationToken token;
        lock (m_autoCloseLock)
        {
            // 取消并销毁之前的定时器
            if (m_autoCloseCts != null)
            {
                try
                {
                    m_autoCloseCts.Cancel();
                    m_autoCloseCts.Dispose();
                }
                catch
                {
                    /* ignored */
                }

                m_autoCloseCts = null;
            }

            // 创建新的定时器
            m_autoCloseCts = new CancellationTokenSource();
            // The token is taken under the lock; the delay below observes it after the lock is
            // released.
            token = m_autoCloseCts.Token;
            Logger.Info($"[{Name}] Auto-close timer started, will close in {AutoCloseDelayMs}ms");
        }

        // 异步执行
        _ = Task.Run(async () =>
        {
            try
            {
                await Task.Delay(AutoCloseDelayMs, token);

                if (!token.IsCancellationRequested)
                {
                    Logger.Info($"[{Name}] Auto-close timer triggered, closing verification code popup");
                    await ShowAirplayConnectionVerificationCodeAsync(false);
                }
            }
            catch (OperationCanceledException)
            {
                Logger.Info($"[{Name}] Auto-close timer cancelled");
            }
            catch (Exception ex)
            {
                Logger.Error($"[{Name}] Auto-close timer error: {ex.Message}");
            }
        }, token);
    }

    /// <summary>
    /// With no timer running it does nothing; ShowAirplayConnectionVerificationCodeAsync(false) and
    /// StopAsync both call it.
    /// </summary>
    private void CancelAutoCloseTimer()
    {
        lock (m_autoCloseLock)
        {
            if (m_autoCloseCts != null)
            {
                try
                {
                    m_autoCloseCts.Cancel();
                    m_autoCloseCts.Dispose();
                    Logger.Info($"[{Name}] Auto-close timer cancelled");
                }
                catch (Exception ex)
                {
                    Logger.Error($"[{Name}] Cancel auto-close timer failed: {ex.Message}");
                }
                finally
                {
                    m_autoCloseCts = null;
                }
            }
        }
    }

    #endregion

    #region UDI命令处理

    /// <summary>
    /// Routes the four request topics declared in GetRegisterApis and ignores any other topic. Each
    /// handler replies through Response with 0 on success and 1 on failure.
    /// </summary>
    private void UdiCommunication_RequestReceived(object? sender, RequestInfo e)
    {
        switch (e.Request)
        {
            case "/v1/aligntools/airplay/verify/code/enable":
                HandleEnableAirplayVerifyCodeRequest(e);
                break;

            case "/v1/aligntools/airplay/verify/code/disable":
                HandleDisableAirplayVerifyCodeRequest(e);
                break;

            case "/v1/aligntools/airplay/verify/code/get":
                HandleGetAirplayVerifyCodeRequest(e);
                break;

            case "/v1/aligntools/airplay/verify/code/status":
                HandleGetAirplayVerifyCodeStatusRequest(e);
                break;
        }
    }

    /// <summary>
    /// Routes the two monitored notice topics and ignores any other event.
    /// </summary>
    private void UdiCommunication_NotifyReceived(object? sender, NotifyInfo e)
    {
        switch (e.EventName)
        {
            case "/v1/iris/notice/start/service/result":
                HandleNoticeStartServiceResultNotify(e);
                break;
            case "/v1/iris/notice/action/click":
                HandleNoticeClosedNotify(e);
                break;
        }
    }

    /// <summary>
    /// Checks the device state on the calling thread and answers at once when no control interface
    /// is known. Otherwise the HID request and its reply run on the thread pool, so this handler
    /// returns without waiting.
    /// </summary>
    private void HandleEnableAirplayVerifyCodeRequest(RequestInfo e)
    {
        try
        {
            Logger.Info($"[{Name}] Received enable Airplay verify code request");

            if (!m_deviceAvailable || string.IsNullOrEmpty(m_currentRv1126HidPath))
            {
                var errorMessage = "Device not available";
                Logger.Error($"[{Name}] {errorMessage}");

                var errorResponse = JsonSerializer.Serialize(new { Success = false, Message = errorMessage });
                UdiCommunication.GetInstance().Response(errorResponse, e, 1);
                return;
            }

            _ = Task.Run(async () =>
            {
                try
                {
                    Logger.Info($"[{Name}] Sending enable command to Rv1126 HID: {m_currentRv1126HidPath}");
                    // The command bytes go to the HID helper as given; a failure there surfaces as
                    // an exception and becomes a reply with code 1.
                    await SytazoCameraHidUtility.HidControlRequestAsync(m_currentRv1126HidPath, 0x95, 0x1E, 0x95, 0x26);
                    Logger.Info($"[{Name}] Airplay verify code enabled successfully");

                    var successResponse = JsonSerializer.Serialize(new
                        { Success = true, Message = "Airplay verify code enabled", Enabled = true }, CommonDefine.JsonOptions);
                    UdiCommunication.GetInstance().Response(successResponse, e, 0);
                }
                catch (Exception ex)
                {
                    Logger.Error($"[{Name}] Enable Airplay verify code failed: {ex.Message}");

                    var errorResponse = JsonSerializer.Serialize(new
                        { Success = false, Message = $"Failed to enable: {ex.Message}" }, CommonDefine.JsonOptions);
                    UdiCommunication.GetInstance().Response(errorResponse, e, 1);
                }
            });
        }
        catch (Exception ex)
        {
            Logger.Error($"[{Name}] Handle enable request error: {ex.Message}");

            var errorResponse = JsonSerializer.Serialize(new { Success = false, Message = ex.Message }, CommonDefine.JsonOptions);
            UdiCommunication.GetInstance().Response(errorResponse, e, 1);
        }
    }

    /// <summary>
    /// Same shape as the enable handler, with a different set of command bytes and Enabled = false
    /// in the success reply.
    /// </summary>
    private void HandleDisableAirplayVerifyCodeRequest(RequestInfo e)
    {
        try
        {
            Logger.Info($"[{Name}] Received disable Airplay verify code request");

            if (!m_deviceAvailable || string.IsNullOrEmpty(m_currentRv1126HidPath))
            {
                var errorMessage = "Device not available";
                Logger.Error($"[{Name}] {errorMessage}");

                var errorResponse = JsonSerializer.Serialize(new { Success = false, Message = errorMessage });
                UdiCommunication.GetInstance().Response(errorResponse, e, 1);
                return;
            }

            _ = Task.Run(async () =>
            {
                try
                {
                    Logger.Info($"[{Name}] Sending disable command to Rv1126 HID: {m_currentRv1126HidPath}");
                    await SytazoCameraHidUtility.HidControlRequestAsync(m_currentRv1126HidPath, 0x95, 0x1F, 0x95, 0x27);
                    Logger.Info($"[{Name}] Airplay verify code disabled successfully");

                    var successResponse = JsonSerializer.Serialize(new
                        { Success = true, Message = "Airplay verify code disabled", Enabled = false }, CommonDefine.JsonOptions);
                    UdiCommunication.GetInstance().Response(successResponse, e, 0);
                }
                catch (Exception ex)
                {
                    Logger.Error($"[{Name}] Disable Airplay verify code failed: {ex.Message}");

                    var errorResponse = JsonSerializer.Serialize(new
                        { Success = false, Message = $"Failed to disable: {ex.Message}" }, CommonDefine.JsonOptions);
                    UdiCommunication.GetInstance().Response(errorResponse, e, 1);
                }
            });
        }
        catch (Exception ex)
        {
            Logger.Error($"[{Name}] Handle disable request error: {ex.Message}");

            var errorResponse = JsonSerializer.Serialize(new { Success = false, Message = ex.Message }, CommonDefine.JsonOptions);
            UdiCommunication.GetInstance().Response(errorResponse, e, 1);
        }
    }

    /// <summary>
    /// Same shape as the enable handler, except the helper returns a value parsed from the device's
    /// reply.
    /// </summary>
    private void HandleGetAirplayVerifyCodeStatusRequest(RequestInfo e)
    {
        try
        {
            Logger.Info($"[{Name}] Received get Airplay verify code status request");

            if (!m_deviceAvailable || string.IsNullOrEmpty(m_currentRv1126HidPath))
            {
                var errorMessage = "Device not available";
                Logger.Error($"[{Name}] {errorMessage}");

                var errorResponse =
                    JsonSerializer.Serialize(new { Success = false, Message = errorMessage, Enabled = false }, CommonDefine.JsonOptions);
                UdiCommunication.GetInstance().Response(errorResponse, e, 1);
                return;
            }

            _ = Task.Run(async () =>
            {
                try
                {
                    Logger.Info(
                        $"[{Name}] Sending get verify code status command to Rv1126 HID: {m_currentRv1126HidPath}");
                    // The parser maps a first reply byte of 0 to true, reported as enabled; any
                    // other first byte reports disabled.
                    var status = await SytazoConsoleHidUtility.HidControlRequestAsync<bool>(m_currentRv1126HidPath,
                        0x95, 0x22, 0x95, 0x23, (ReadOnlyMemory<byte> data) => data.Span[0] == 0, true);
                    Logger.Info(
                        $"[{Name}] Airplay verify code status: {(status ? "enabled" : "disabled")}");

                    var successResponse = JsonSerializer.Serialize(new { Success = true, Enabled = status }, CommonDefine.JsonOptions);
                    UdiCommunication.GetInstance().Response(successResponse, e, 0);
                }
                catch (Exception ex)
                {
                    Logger.Error($"[{Name}] Get Airplay verify code status failed: {ex.Message}");

                    var errorResponse = JsonSerializer.Serialize(new
                        { Success = false, Message = $"Failed to get status: {ex.Message}", Enabled = false }, CommonDefine.JsonOptions);
                    UdiCommunication.GetInstance().Response(errorResponse, e, 1);
                }
            });
        }
        catch (Exception ex)
        {
            Logger.Error($"[{Name}] Handle get verify code status request error: {ex.Message}");

            var errorResponse =
                JsonSerializer.Serialize(new { Success = false, Message = ex.Message, Enabled = false }, CommonDefine.JsonOptions);
            UdiCommunication.GetInstance().Response(errorResponse, e, 1);
        }
    }

    /// <summary>
    /// Reads the current code from the control interface and answers with it, or with code 1 when
    /// the device is missing, the reply is empty or the request throws.
    /// </summary>
    private void HandleGetAirplayVerifyCodeRequest(RequestInfo e)
    {
        try
        {
            Logger.Info($"[{Name}] Received get Airplay verify code request");

            if (!m_deviceAvailable || string.IsNullOrEmpty(m_currentRv1126HidPath))
            {
                var errorMessage = "Device not available";
                Logger.Error($"[{Name}] {errorMessage}");

                var errorResponse =
                    JsonSerializer.Serialize(new { Success = false, Message = errorMessage, VerifyCode = "" }, CommonDefine.JsonOptions);
                UdiCommunication.GetInstance().Response(errorResponse, e, 1);
                return;
            }

            _ = Task.Run(async () =>
            {
                try
                {
                    Logger.Info($"[{Name}] Sending get verify code command to Rv1126 HID: {m_currentRv1126HidPath}");
                    // The reply is decoded as ASCII with trailing NUL bytes removed, so 31 32 33
                    // 00 00 yields "123"; an empty reply, or one of only NULs, gives an empty
                    // string that is answered as a failure.
                    var verifyCode = await SytazoCameraHidUtility.HidControlRequestAsync<string>(m_currentRv1126HidPath,
                        0x95, 0x20, 0x95, 0x21,
                        (ReadOnlyMemory<byte> data) => data.Length > 0 ? Encoding.ASCII.GetString(data.Span).TrimEnd('\0') : string.Empty);

                    if (string.IsNullOrEmpty(verifyCode))
                    {
                        Logger.Warn($"[{Name}] Failed to get Airplay verify code, received empty data");

                        var errorResponse =
                            JsonSerializer.Serialize(new
                                { Success = false, Message = "Failed to get verify code", VerifyCode = "" }, CommonDefine.JsonOptions);
                        UdiCommunication.GetInstance().Response(errorResponse, e, 1);
                        return;
                    }

                    Logger.Info($"[{Name}] Got Airplay verify code: {verifyCode}");

                    var successResponse = JsonSerializer.Serialize(new { Success = true, VerifyCode = verifyCode }, CommonDefine.JsonOptions);
                    UdiCommunication.GetInstance().Response(successResponse, e, 0);
                }
                catch (Exception ex)
                {
                    Logger.Error($"[{Name}] Get Airplay verify code failed: {ex.Message}");

                    var errorResponse = JsonSerializer.Serialize(new
                        { Success = false, Message = $"Failed to get verify code: {ex.Message}", VerifyCode = "" }, CommonDefine.JsonOptions);
                    UdiCommunication.GetInstance().Response(errorResponse, e, 1);
                }
            });
        }
        catch (Exception ex)
        {
            Logger.Error($"[{Name}] Handle get verify code request error: {ex.Message}");

            var errorResponse =
                JsonSerializer.Serialize(new { Success = false, Message = ex.Message, VerifyCode = "" }, CommonDefine.JsonOptions);
            UdiCommunication.GetInstance().Response(errorResponse, e, 1);
        }
    }

    /// <summary>
    /// The content is compared as a raw msgId string, not parsed as JSON. Only a result for the
    /// popup currently shown starts the auto-close timer, so results for closed or replaced popups
    /// are ignored.
    /// </summary>
    private void HandleNoticeStartServiceResultNotify(NotifyInfo e)
    {
        try
        {
            var msgId = e.Content;
            Logger.Info($"[{Name}] Received notice start service result notify, msgId: {msgId}");

            if (!string.IsNullOrEmpty(m_currentMsgId) && m_currentMsgId == msgId)
            {
                Logger.Info(
                    $"[{Name}] Starting auto-close timer for verification code popup, msgId: {msgId}");
                StartAutoCloseTimer();
            }
            else
            {
                Logger.Info($"[{Name}] Ignoring notice result for different msgId: {msgId}, current: {m_currentMsgId}");
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"[{Name}] Handle notice start service result notify error: {ex.Message}");
        }
    }

    /// <summary>
    /// Unlike the result notification, the click payload is JSON carrying msgId and actionId. A
    /// match clears the stored id and last code, so the same code can be displayed again.
    /// </summary>
    private void HandleNoticeClosedNotify(NotifyInfo e)
    {
        try
        {
            var noticeClosedParam = JsonSerializer.Deserialize<NoticeClosedParam>(e.Content, CommonDefine.JsonOptions);
            if (noticeClosedParam == null)
            {
                Logger.Error($"[{Name}] Invalid notice closed notify content: {e.Content}");
                return;
            }

            var msgId = noticeClosedParam.msgId;
            Logger.Info($"[{Name}] Received notice closed notify, msgId: {msgId}");

            // 只处理自己发起的通知
            if (string.IsNullOrEmpty(m_currentMsgId) || m_currentMsgId != msgId)
            {
                Logger.Info($"[{Name}] Ignoring notice closed notify for different msgId: {msgId}, current: {m_currentMsgId}");
                return;
            }

            // 清除当前msgId和最后的配对码
            m_currentMsgId = null;
            m_lastVerifyCode = null;
            Logger.Info($"[{Name}] Cleared current msgId and last verify code");
        }
        catch (Exception ex)
        {
            Logger.Error($"[{Name}] Handle notice closed notify error: {ex.Message}");
        }
    }

    #endregion

    #region  注册表监听

    /// <summary>
    /// 启动注册表监听
    /// </summary>
    /// <param name="registryPath">注册表路径，格式：HKLM\\Software\\Example\\KeyName</param>
    public void StartRegistryWatch(string registryPath)
    {
        // Parses the path into hive and subkey, opens or creates the key with write access, then
        // starts a background thread that waits for changes. A second call while already watching
        // only logs a warning.
        lock (m_registryLock)
        {
            if (m_isRegistryWatching)
            {
                Logger.Warn($"[{Name}] Registry watching is already started");
                return;
            }

            try
            {
                Logger.Info($"[{Name}] Starting registry watch for path: {registryPath}");

                // 解析注册表路径
                var pathParts = registryPath.Split(['\\'], 2);
                // The path is split at the first backslash only, so HKCU\A\B gives hive HKCU and
                // subkey A\B; a path without a backslash is rejected.
                if (pathParts.Length != 2)
                {
                    Logger.Error($"[{Name}] Invalid registry path format: {registryPath}");
                    return;
                }

                // Hive names match in either long or short form, regardless of case.
                var hive = pathParts[0].ToUpper() switch
                {
                    "HKEY_LOCAL_MACHINE" or "HKLM" => Registry.LocalMachine,
                    "HKCU" or "HKEY_CURRENT_USER" => Registry.CurrentUser,
                    "HKCR" or "HKEY_CLASSES_ROOT" => Registry.ClassesRoot,
                    "HKEY_USERS" or "HKU" => Registry.Users,
                    "HKCC" or "HKEY_CURRENT_CONFIG" => Registry.CurrentConfig,
                    _ => (RegistryKey?)null
                };

                if (hive == null)
                {
                    Logger.Error($"[{Name}] Unsupported registry hive: {pathParts[0]}");
                    return;
                }

                // Opened writable; a missing key is created level by level.
                m_registryKey = hive.OpenSubKey(pathParts[1], true);
                if (m_registryKey == null)
                {
                    Logger.Info($"[{Name}] Registry key does not exist, creating: {registryPath}");

                    try
                    {
                        m_registryKey = CreateRegistryKeyRecursively(hive, pathParts[1]);
                        if (m_registryKey == null)
                        {
                            Logger.Error($"[{Name}] Failed to create registry key: {registryPath}");
                            return;
                        }

                        Logger.Info($"[{Name}] Registry key created successfully: {registryPath}");
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"[{Name}] Failed to create registry key: {ex.Message}");
                        return;
                    }
                }
                else
                {
                    Logger.Info($"[{Name}] Registry key opened successfully: {registryPath}");
                }

                // 创建事件对象
                m_registryEvent = new ManualResetEvent(false);

                // 启动监听线程
                m_registryWatchThread = new Thread(() => RegistryWatchThreadProc(registryPath))
                {
                    IsBackground = true,
                    Name = "RegistryWatchThread"
                };
                // A background thread does not keep the process alive when the process exits.
                m_registryWatchThread.Start();

                m_isRegistryWatching = true;
                Logger.Info($"[{Name}] Registry watch started successfully for: {registryPath}");
            }
            catch (Exception ex)
            {
                Logger.Error($"[{Name}] Failed to start registry watch: {ex.Message}");
                StopRegistryWatch();
            }
        }
    }

    /// <summary>
    /// 停止注册表监听
    /// </summary>
    public void StopRegistryWatch()
    {
        // The flag is cleared before the event is set, so the woken thread neither broadcasts nor
        // loops again. The method then waits up to 5 s for the thread before closing the key and
        // disposing the event. When not watching it returns at once.
        lock (m_registryLock)
        {
            if (!m_isRegistryWatching)
            {
                return;
            }

            try
            {
                Logger.Info($"[{Name}] Stopping registry watch");
                m_isRegistryWatching = false;

                m_registryEvent?.Set(); // 通知线程退出

                m_registryWatchThread?.Join(5000); // 等待线程退出，最多5秒

                m_registryKey?.Close();
                m_registryKey = null;

                m_registryEvent?.Dispose();
                m_registryEvent = null;

                m_registryWatchThread = null;

                Logger.Info($"[{Name}] Registry watch stopped");
            }
            catch (Exception ex)
            {
                Logger.Error($"[{Name}] Error stopping registry watch: {ex.Message}");
            }
        }
    }

    /// <summary>
    /// 注册表监听线程函数
    /// </summary>
    private void RegistryWatchThreadProc(string registryPath)
    {
        // Each pass registers a one-shot asynchronous change notification on the key and its
        // subtree, filtered to value writes, that signals m_registryEvent. The thread then blocks
        // until the OS or StopRegistryWatch sets the event, and registers again on the next pass
        // because each notification fires once. The event's handle is wrapped without ownership,
        // so the wrapper does not close it.
        try
        {
            Logger.Info($"[{Name}] Registry watch thread started for: {registryPath}");

            while (m_isRegistryWatching && m_registryKey != null)
            {
                try
                {
                    // 调用 RegNotifyChangeKeyValue 监听注册表变化
                    var result = AdvApi32.RegNotifyChangeKeyValue(
                        (HKEY)m_registryKey.Handle,
                        true, // bWatchSubtree - 监听子键
                        AdvApi32.RegNotifyChangeFilter.REG_NOTIFY_CHANGE_LAST_SET,
                        m_registryEvent != null
                            ? new Kernel32.SafeEventHandle(m_registryEvent.SafeWaitHandle.DangerousGetHandle(), false)
                            : new Kernel32.SafeEventHandle(IntPtr.Zero, false),
                        true  // fAsynchronous - 异步模式
                    );

                    // A nonzero result ends the loop; StopRegistryWatch still cleans up the key
                    // and event afterwards.
                    if (result != 0)
                    {
                        Logger.Error($"[{Name}] RegNotifyChangeKeyValue failed with error: {result}");
                        break;
                    }

                    // 等待注册表变化或者退出信号
                    if (m_registryEvent?.WaitOne() == true && m_isRegistryWatching)
                    {
                        Logger.Info($"[{Name}] Registry change detected for: {registryPath}");
                        OnRegistryChanged(registryPath);
                    }

                    // 重置事件，准备下一次监听
                    m_registryEvent?.Reset();
                }
                catch (Exception ex)
                {
                    Logger.Error($"[{Name}] Error in registry watch thread: {ex.Message}");
                    // 出现异常时等待一段时间再继续
                    Thread.Sleep(1000);
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"[{Name}] Registry watch thread error: {ex.Message}");
        }
        finally
        {
            Logger.Info($"[{Name}] Registry watch thread ended for: {registryPath}");
        }
    }

    /// <summary>
    /// 递归创建注册表键
    /// </summary>
    private RegistryKey? CreateRegistryKeyRecursively(RegistryKey baseKey, string subKeyPath)
    {
        // Walks the path one segment at a time from baseKey: an existing segment is reopened
        // writable, and a missing one is created. For Software\A\B with only Software present, A
        // and B are created. An empty path returns baseKey itself, and any exception yields null.
        try
        {
            // 将路径分割成多个部分
            var pathParts = subKeyPath.Split(['\\'], StringSplitOptions.RemoveEmptyEntries);

            // 从基础键开始，逐级创建子键
            RegistryKey? currentKey = baseKey;

            foreach (var part in pathParts)
            {
                if (currentKey == null)
                {
                    Logger.Error($"[{Name}] Failed to create registry key path: {subKeyPath}");
                    return null;
                }

                // 检查子键是否已存在
                var existingKey = currentKey.OpenSubKey(part, false);
                if (existingKey != null)
                {
                    existingKey.Close();
                    // 重新以可写模式打开
                    currentKey = currentKey.OpenSubKey(part, true);
                }
                else
                {
                    // 创建新的子键
                    currentKey = currentKey.CreateSubKey(part, true);
                    Logger.Info($"[{Name}] Created registry subkey: {part}");
                }
            }

            return currentKey;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{Name}] Error creating registry key recursively: {ex.Message}");
            return null;
        }
    }

    /// <summary>
    /// 注册表变化处理函数 - 向外发布消息
    /// </summary>
    private void OnRegistryChanged(string registryPath)
    {
        // Publishes on the same subscription topic declared in GetRegisterApis, with the watched
        // path as payload; the changed value itself is not read.
        try
        {
            Logger.Info($"[{Name}] Registry change detected: {registryPath}");

            UdiCommunication.GetInstance().Broadcast(
                "/v1/container/submsg/registry/onRegistryValueChanged/WyJIS0VZX0NVUlJFTlRfVVNFUlxcU09GVFdBUkVcXE1heGh1YlxcTm90aWNlU2VydmljZSIsdHJ1ZV0_",
                registryPath);
        }
        catch (Exception ex)
        {
            Logger.Error($"[{Name}] Error handling registry change: {ex.Message}");
        }
    }

    #endregion

    #region 数据结构

    /// <summary>
    /// Display entry collected by GetAllScreenInfo; PhysicalSize is an area in square millimetres
    /// and is used only to order screens.
    /// </summary>
    private class ScreenInfo
    {
        public string GdiDeviceName { get; set; } = string.Empty;
        public int PhysicalSize { get; set; }
        public DISPLAY_DEVICE_FLAGS StateFlags { get; set; }

        public override string ToString()
        {
            return
                $"GdiDeviceName: {GdiDeviceName}, PhysicalSize: {PhysicalSize}mm*mm, StateFlags: {StateFlags}";
        }
    }

    /// <summary>
    /// 弹窗参数（统一结构，用于序列化和发送）
    /// 支持两种情况：1=显示弹窗（带content），2=关闭弹窗（content为空）
    /// </summary>
    private class NoticeParam
    {
        /// <summary>
        /// 配对关闭时，自动关闭
        /// </summary>
        public AutoClose? autoClose { get; set; }

        /// <summary>
        /// 关闭按钮
        /// </summary>
        public CloseNode closeNode { get; set; } = new();

        /// <summary>
        /// 弹窗内容
        /// </summary>
        public ContentNode contentNode { get; set; } = new();

        /// <summary>
        /// 消息ID，用于标识不同的弹窗消息
        /// </summary>
        public string msgId { get; set; } = string.Empty;

        /// <summary>
        /// 标题信息
        /// </summary>
        public Title title { get; set; } = new();

        /// <summary>
        /// Set only for close requests, with time 0; show requests leave autoClose null.
        /// </summary>
        public class AutoClose
        {
            public string actionId { get; set; } = "autoClose";
            public int time { get; set; }
        }

        public class CloseNode
        {
            public string actionId { get; set; } = "clickClose";
        }

        /// <summary>
        /// Defaults used for every shown code; only content is set for each popup.
        /// </summary>
        public class ContentNode
        {
            public string content { get; set; } = string.Empty;
            public string contentColor { get; set; } = "0XFF000000";
            public int fontSize { get; set; } = 40;
            public bool isDigital { get; set; } = true;
        }

        /// <summary>
        /// Fixed title; no code path changes these defaults.
        /// </summary>
        public class Title
        {
            public int iconType { get; set; }
            public string tip { get; set; } = "AirPlay Verification code";
        }
    }

    /// <summary>
    /// 弹窗关闭参数（关闭通知解析）
    /// </summary>
    private class NoticeClosedParam
    {
        /// <summary>
        /// Parsed from the click notification; only msgId is checked.
        /// </summary>
        public string msgId { get; set; } = string.Empty;
        public string actionId { get; set; } = string.Empty;
    }

    #endregion
}
