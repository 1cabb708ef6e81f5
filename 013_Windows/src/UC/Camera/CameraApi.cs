/*
 * Keeps a process-wide table of video capture devices and tells subscribers when cameras appear,
 * disappear or change their in-use state. The private constructor runs once, through the static
 * Instance field. It fills the table with a blocking enumeration, hooks up the in-use detector,
 * and then starts a DeviceWatcher whose Added and Removed handlers keep the table current. The
 * table is keyed by symbolic link, the interface id, but callers address cameras by device
 * instance id, so the lookup and the in-use handler translate between the two. Every public member
 * is static and reads the shared table and detector.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Windows.Devices.Enumeration;
using Windows.Win32;
using Windows.Win32.Media.DirectShow;
using Windows.Win32.System.Com;
using UC.Common;
using UC.Common.Logging;

namespace UC.Camera;

public class CameraApi
{
    /// <summary>
    /// Keyed by symbolic link. It must be declared before Instance, because static initializers run
    /// in textual order and the constructor writes into this dictionary.
    /// </summary>
    private static readonly ConcurrentDictionary<string, CameraDeviceInfo> m_cameraDevices = new();
    /// <summary>
    /// Its initializer runs the private constructor once, which fills the table and starts watching
    /// before the static members use the shared state.
    /// </summary>
    private static readonly CameraApi Instance = new();
    private static DeviceWatcher? m_watcher;
    private static CameraInUseDetector? m_inUseDetector;

    public static event EventHandler<CameraDeviceChangeEventArgs>? CameraDevicesChanged;
    public static event EventHandler<CameraInUseStatusChangedEventArgs>? InUseStatusChanged;

    private CameraApi()
    {
        // Devices are loaded synchronously first, so the table is populated before the watcher
        // starts. A failure anywhere here is only logged, which leaves the later steps undone and
        // the statics working on whatever state was reached.
        try
        {
            InitializeCameraDevices();
            InitializeInUseDetector();

            // 创建设备监视器
            m_watcher = DeviceInformation.CreateWatcher(DeviceClass.VideoCapture);

            // 订阅设备事件
            m_watcher.Added += OnDeviceAdded;
            m_watcher.Removed += OnDeviceRemoved;
            m_watcher.Updated += OnDeviceUpdated;
            m_watcher.EnumerationCompleted += OnEnumerationCompleted;

            // 启动设备监视
            m_watcher.Start();
        }
        catch (Exception ex)
        {
            Logger.Error($"CameraApi init failed: {ex}");
        }
    }

    /// <summary>
    /// 初始化摄像头使用状态检测器
    /// </summary>
    private void InitializeInUseDetector()
    {
        try
        {
            m_inUseDetector = new CameraInUseDetector();
            m_inUseDetector.InUseStatusChanged += OnInUseStatusChanged;
            Logger.Info("CameraInUseDetector initialized");
        }
        catch (Exception ex)
        {
            Logger.Error($"InitializeInUseDetector failed: {ex}");
        }
    }

    /// <summary>
    /// 处理摄像头使用状态变化事件
    /// </summary>
    private void OnInUseStatusChanged(object? sender, CameraInUseStatusChangedEventArgs e)
    {
        // 查找对应的摄像头信息
        foreach (var camera in m_cameraDevices.Values)
        {
            // The detector reports by symbolic link, matched case-insensitively, and the event is
            // re-raised with the camera's instance id, which is the id callers use. Links not in
            // the table are dropped without an event.
            if (string.Equals(camera.SymbolicLink, e.DeviceId, StringComparison.OrdinalIgnoreCase))
            {
                // 触发全局状态变化事件
                InUseStatusChanged?.Invoke(this, 
                    new CameraInUseStatusChangedEventArgs(camera.DeviceId, e.IsInUse));
                return;
            }
        }
    }

    /// <summary>
    /// Looks the camera up by its DeviceId, the id GetCameraDeviceList hands out; an unknown id
    /// throws instead of returning null.
    /// </summary>
    public static CameraDeviceInfo? GetCameraDeviceInfo(string deviceId)
    {
        // Linear scan with a case-insensitive compare. If several cameras share an id, such as the
        // empty string used when the instance id property is missing, whichever the dictionary
        // yields first is returned.
        foreach (var cameraInfo in m_cameraDevices.Values)
        {
            if (string.Equals(cameraInfo.DeviceId, deviceId, StringComparison.OrdinalIgnoreCase))
            {
                return cameraInfo;
            }
        }

        throw new KeyNotFoundException($"The device associated with `{deviceId}` does not have camera device");
    }

    public static IReadOnlyList<CameraDeviceInfo> GetCameraDeviceList()
    {
        var infos = new List<CameraDeviceInfo>();
        foreach (var cameraInfo in m_cameraDevices.Values)
        {
            // Rewrites IsInUse on the shared objects themselves, so the returned list is a new
            // snapshot holding the same instances. Without a detector, every camera reads as not
            // in use.
            cameraInfo.IsInUse = m_inUseDetector?.GetCameraInUseStatus(cameraInfo.SymbolicLink) ?? false;
            infos.Add(cameraInfo);
        }
        
        return infos;
    }

    public static void StartInUseDetection()
    {
        m_inUseDetector?.StartDetection();
    }

    public static void StopInUseDetection()
    {
        m_inUseDetector?.StopDetection();
    }

    public static bool IsInUseDetectionEnabled => m_inUseDetector?.IsDetectionEnabled ?? false;

    private void InitializeCameraDevices()
    {
        try
        {
            var devices = DeviceInformation.FindAllAsync(DeviceClass.VideoCapture).AsTask().Result;
            foreach (var device in devices)
            {
                var symbolicLink = device.Id;
                var deviceId = (string)(device.Properties["System.Devices.DeviceInstanceId"] ?? "");
                var name = device.Name;
                var cameraInfo = new CameraDeviceInfo(deviceId, symbolicLink, name, IsBuiltInCamera(deviceId), false);
                m_cameraDevices[symbolicLink] = cameraInfo;
                Logger.Info($"CameraApi found device: {symbolicLink} - {name}");
            }
            Logger.Info($"CameraApi initialized with {m_cameraDevices.Count} devices");
        }
        catch (Exception ex)
        {
            Logger.Error($"InitializeCameraDevices failed: {ex}");
        }
    }

    private void OnDeviceAdded(DeviceWatcher sender, DeviceInformation deviceInfo)
    {
        Logger.Info($"CameraApi added: {deviceInfo.Id}");
        var symbolicLink = deviceInfo.Id;
        var deviceId = (string)(deviceInfo.Properties["System.Devices.DeviceInstanceId"] ?? "");
        var name = deviceInfo.Name;
        var cameraInfo = new CameraDeviceInfo(deviceId, symbolicLink, name, IsBuiltInCamera(deviceId), false);
        
        // DeviceWatcher first reports every existing device through Added. Links already loaded by
        // InitializeCameraDevices therefore fail TryAdd and raise no event, so only new links are
        // announced.
        if (m_cameraDevices.TryAdd(symbolicLink, cameraInfo))
        {
            CameraDevicesChanged?.Invoke(this, new CameraDeviceChangeEventArgs(cameraInfo, true));
        }
    }

    private void OnDeviceRemoved(DeviceWatcher sender, DeviceInformationUpdate deviceInfoUpdate)
    {
        Logger.Info($"CameraApi removed: {deviceInfoUpdate.Id}");

        if (m_cameraDevices.TryRemove(deviceInfoUpdate.Id, out var cameraInfo))
        {
            CameraDevicesChanged?.Invoke(this, new CameraDeviceChangeEventArgs(cameraInfo, false));
        }
    }

    private void OnDeviceUpdated(DeviceWatcher sender, DeviceInformationUpdate deviceInfoUpdate)
    {
        Logger.Info($"CameraApi updated: {deviceInfoUpdate.Id}");
    }

    private void OnEnumerationCompleted(DeviceWatcher sender, object args)
    {
        Logger.Info($"CameraApi enumeration completed");
    }

    private bool IsBuiltInCamera(string deviceId)
    {
        // Returns true only when one of the two system flags below is set and the resolved VID/PID
        // equals the pair fixed for that flag. On any other system, every camera counts as not
        // built in.
        var (vid, pid) = DevUtility.ResolveVidAndPid(deviceId);
        var info = SystemInformation.Current;
        if (info.IsElnebexIfp7)
        {
            return vid == 0x1FF7 && pid == 0x052F;
        }

        if (info.IsElnebexBar75)
        {
            return vid == 0x1FF7 && pid == 0x513;
        }

        return false;
    }
}
