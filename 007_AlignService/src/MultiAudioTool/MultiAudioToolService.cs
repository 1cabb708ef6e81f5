/*
 * Keeps MultiAudioTool.exe running in the logged-in user's session while a flag in a JSON settings
 * file allows it, and kills it while the flag is off. Start reads the initial state, subscribes to
 * session and audio-device events, watches two files in one folder, and starts a loop that every
 * ten seconds, under m_lock, kills, restarts or starts the process from m_guardState and
 * m_needRestart. The event handlers and watchers do not start or kill the process themselves; they
 * change those two fields, and the loop acts on them at its next pass. A second file works as a
 * one-shot inbox: a microphone name written there is moved into the settings file and the inbox is
 * deleted, and the settings watcher then requests the restart. Stop unhooks everything, cancels
 * the loop, waits up to five seconds and kills any remaining instances.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using UC.Audio;
using UC.Common;
using UC.Common.Logging;
using ProcessTools.CSharp;

namespace Align.Service.MultiAudioTool;

/// <summary>
/// MultiAudioTool 进程守护服务
/// </summary>
public sealed class MultiAudioToolService : IAlignService
{
    /// <summary>
    /// 单例实例
    /// </summary>
    public static readonly MultiAudioToolService Instance = new();

    /// <summary>
    /// Period of the monitoring loop, so an enable, disable or restart request can wait up to ten
    /// seconds before it takes effect.
    /// </summary>
    private static readonly TimeSpan MonitorInterval = TimeSpan.FromSeconds(10);

    /// <summary>
    /// Name without the extension, as Process.GetProcessesByName expects; every process with this
    /// name counts, whichever session runs it.
    /// </summary>
    private const string ProcessName = "MultiAudioTool";
    private const string ExecutableName = "MultiAudioTool.exe";
    /// <summary>
    /// Settings file read for "headphoneCopy" and the microphone key, and rewritten by
    /// UpdateHeadphoneCopySourceMicName; its folder also holds the inbox file below.
    /// </summary>
    private const string ConfigFilePath = @"C:\ProgramData\SOLLEVO\ELNEBEX\db.json";
    /// <summary>
    /// Inbox file holding a bare microphone name as plain text rather than JSON; it is deleted once
    /// its name has been copied into the settings file.
    /// </summary>
    private const string MultiAudioToolConfigFilePath = @"C:\ProgramData\SOLLEVO\ELNEBEX\multiaudioconfig.json";

    // headPhone 功能开关状态
    private enum GuardState { Disabled, Enabled }

    // 监控控制
    private CancellationTokenSource? m_cancellationTokenSource;
    /// <summary>
    /// Background loop; StartMonitoringIfNeeded creates a new one only when this is null or already
    /// completed.
    /// </summary>
    private Task? m_monitoringTask;
    private FileSystemWatcher? m_fileWatcher;
    private FileSystemWatcher? m_multiaudioConfigWatcher;
    private string? m_processPath;
    /// <summary>
    /// User of the last handled session change, compared ignoring case so only a real user switch
    /// requests a restart.
    /// </summary>
    private string? m_lastUserName;
    /// <summary>
    /// Guards m_guardState, m_needRestart and the last-seen names, and is held for a whole
    /// kill/start pass so a handler cannot change them halfway through one.
    /// </summary>
    private readonly object m_lock = new object();
    /// <summary>
    /// Start overwrites this from the settings file, and Stop sets Disabled so any last loop pass
    /// kills rather than starts.
    /// </summary>
    private GuardState m_guardState = GuardState.Enabled;
    /// <summary>
    /// Set by the session, device and settings handlers; only EnsureProcessState clears it, after
    /// it has restarted the process.
    /// </summary>
    private bool m_needRestart = false;
    /// <summary>
    /// Last microphone name seen in the settings file, compared ignoring case to detect a change.
    /// </summary>
    private string m_lastHeadphoneCopySourceMicName = string.Empty;
    private const string HeadphoneCopySourceMicNameKey = "headphoneCopySourceMicName";

    private MultiAudioToolService()
    {
    }

    /// <summary>
    /// 启动服务
    /// </summary>
    public void Start()
    {
        Logger.Info("MultiAudioTool service start");
        lock (m_lock)
        {
            // Records the current user so a later session event for the same user does not request
            // a restart.
            m_lastUserName = SessionHelper.GetCurrentActiveUserName();
            // Seeding the name here means the UpdateGuardStateFromConfig call below sees no change
            // and does not request a restart at startup.
            m_lastHeadphoneCopySourceMicName = ReadHeadphoneCopySourceMicName();
            MainService.SessionChange += OnSessionChange;
            AudioApi.AudioDevicesChanged += OnAudioDevicesChanged;
            // Runs before the watchers and the loop start, so the first pass already uses the
            // file's switch state.
            UpdateGuardStateFromConfig();
            SetupFileWatcher();
            StartMonitoringIfNeeded();
        }
    }

    /// <summary>
    /// 停止服务
    /// </summary>
    public void Stop()
    {
        Logger.Info("MultiAudioTool service stop");
        lock (m_lock)
        {
            // Unhooking first stops late events from setting flags while shutdown runs.
            MainService.SessionChange -= OnSessionChange;
            AudioApi.AudioDevicesChanged -= OnAudioDevicesChanged;
            m_fileWatcher?.Dispose();
            m_fileWatcher = null;
            m_multiaudioConfigWatcher?.Dispose();
            m_multiaudioConfigWatcher = null;
            m_guardState = GuardState.Disabled;
            m_cancellationTokenSource?.Cancel();
        }
        try
        {
            // Waited outside the lock because each loop pass takes m_lock; on timeout this returns
            // without throwing and KillProcess still runs.
            m_monitoringTask?.Wait(TimeSpan.FromSeconds(5));
        }
        catch (Exception ex)
        {
            Logger.Error($"Error stopping MultiAudioTool monitoring: {ex}");
        }
        // Final kill also covers a loop that did not finish within five seconds or never started.
        KillProcess();
    }

    // ==================== 监控管理 ====================

    /// <summary>
    /// 启动监控（如果尚未启动）
    /// </summary>
    private void StartMonitoringIfNeeded()
    {
        if (m_monitoringTask != null && !m_monitoringTask.IsCompleted)
            return;

        m_cancellationTokenSource = new CancellationTokenSource();
        // Each new loop gets a fresh token source; Stop cancels it, which ends the Task.Delay
        // below with OperationCanceledException.
        m_monitoringTask = Task.Run(() => MonitoringProcessAsync(m_cancellationTokenSource.Token));
    }

    /// <summary>
    /// 异步监控进程状态
    /// </summary>
    private async Task MonitoringProcessAsync(CancellationToken token)
    {
        Logger.Info("Start monitoring MultiAudioTool");

        // Cancellation during the delay exits through the OperationCanceledException branch; any
        // other exception is logged and the loop keeps going.
        while (!token.IsCancellationRequested)
        {
            try
            {
                lock (m_lock)
                {
                    EnsureProcessState();
                }
                await Task.Delay(MonitorInterval, token);
            }
            catch (OperationCanceledException)
            {
                break;
            }
            catch (Exception ex)
            {
                Logger.Error($"{ProcessName} monitoring exception: {ex}");
            }
        }

        Logger.Info("MultiAudioTool monitoring exited");
    }

    /// <summary>
    /// 确保进程处于预期状态（杀死、重启或启动）
    /// </summary>
    private void EnsureProcessState()
    {
        // Disabled wins over a pending restart; m_needRestart stays set, so after re-enabling the
        // next pass kills nothing, starts the process and clears it.
        if (m_guardState == GuardState.Disabled)
        {
            KillProcess();
            return;
        }

        // 需要重启（用户切换、音频设备移除、麦克风配置变更等）
        if (m_needRestart)
        {
            // The flag is cleared even if StartProcess fails; the next pass then finds no process
            // and starts one through the not-running branch.
            Logger.Info("Process restart requested");
            KillProcess();
            StartProcess();
            m_needRestart = false;
            return;
        }

        // 未运行则启动
        if (!IsProcessRunning())
        {
            Logger.Info($"MultiAudioTool not running, start it");
            StartProcess();
            return;
        }
    }

    // ==================== 进程管理 ====================

    /// <summary>
    /// 判断进程是否运行
    /// </summary>
    private bool IsProcessRunning()
    {
        // True when at least one process with the name exists in any session.
        return Process.GetProcessesByName(ProcessName).Length > 0;
    }

    /// <summary>
    /// 启动 MultiAudioTool.exe 进程
    /// </summary>
    private bool StartProcess()
    {
        try
        {
            // The path is cached after the first call; a missing executable is logged on every
            // attempt and the start reports false.
            var path = GetProcessPath();
            if (!File.Exists(path))
            {
                Logger.Error($"MultiAudioTool.exe not found: {path}");
                return false;
            }

            // 构造启动参数
            var args = "-loopback 1";
            // The name is read from the settings file at each start, not from the cached field, so
            // a restart always uses the file's current value.
            var micName = ReadHeadphoneCopySourceMicName();
            if (!string.IsNullOrEmpty(micName))
            {
                // Double quotes in the name are backslash-escaped, so Mic "A" becomes -loopback 1
                // -sourceMicName "Mic \"A\""; an empty name leaves just -loopback 1.
                var escapedMicName = micName.Replace("\"", "\\\"");
                args += $" -sourceMicName \"{escapedMicName}\"";
            }

            var result = ProcessApi.StartProcessAsLoginUser(path, args, false, false);
            Logger.Info($"Start {ProcessName} result: {result}");
            return result;
        }
        catch (Exception ex)
        {
            Logger.Error($"StartProcess failed: {ex}");
            return false;
        }
    }

    /// <summary>
    /// 杀死 MultiAudioTool 进程
    /// </summary>
    private void KillProcess()
    {
        // Each matching process is killed in turn, waiting up to five seconds for each; a failure
        // on one is logged and the rest are still killed.
        foreach (var process in Process.GetProcessesByName(ProcessName))
        {
            try
            {
                Logger.Info($"Killing {ProcessName}, PID={process.Id}");
                process.Kill();
                process.WaitForExit(5000);
            }
            catch (Exception ex)
            {
                Logger.Error($"Kill process {process.Id} failed: {ex.Message}");
            }
            finally
            {
                // Releases the handle that GetProcessesByName opened, whether or not the kill
                // worked.
                process.Dispose();
            }
        }
    }

    // ==================== 文件监控 ====================

    /// <summary>
    /// 设置配置文件变更监控
    /// </summary>
    private void SetupFileWatcher()
    {
        var directory = Path.GetDirectoryName(ConfigFilePath);
        if (string.IsNullOrEmpty(directory))
            return;

        // The folder is created first because a FileSystemWatcher cannot be built for a directory
        // that does not exist.
        Directory.CreateDirectory(directory);
        m_fileWatcher = new FileSystemWatcher(directory, Path.GetFileName(ConfigFilePath))
        {
            NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName,
            EnableRaisingEvents = true
        };
        // One save can raise several Changed events; each schedules its own delayed reload, and
        // repeated reloads only set the same state again.
        m_fileWatcher.Changed += (_, _) => ReloadConfigWithDelay();
        m_fileWatcher.Created += (_, _) => ReloadConfigWithDelay();

        // 监视 multiaudioconfig.json
        SetupMultiaudioConfigWatcher(directory);
    }

    /// <summary>
    /// 设置 multiaudioconfig.json 文件变更监控
    /// </summary>
    private void SetupMultiaudioConfigWatcher(string directory)
    {
        // Second watcher on the same folder, filtered to the inbox file name.
        m_multiaudioConfigWatcher = new FileSystemWatcher(directory, Path.GetFileName(MultiAudioToolConfigFilePath))
        {
            NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName,
            EnableRaisingEvents = true
        };
        m_multiaudioConfigWatcher.Changed += (_, _) => OnMultiaudioConfigChanged();
        m_multiaudioConfigWatcher.Created += (_, _) => OnMultiaudioConfigChanged();
    }

    /// <summary>
    /// multiaudioconfig.json 发生变更
    /// </summary>
    private void OnMultiaudioConfigChanged()
    {
        // Runs off the watcher's thread without waiting; exceptions inside are caught and logged,
        // so none escapes the task.
        _ = Task.Run(async () =>
        {
            await Task.Delay(500); // 等待文件写入完成
            try
            {
                if (!File.Exists(MultiAudioToolConfigFilePath))
                    return;

                // An empty or whitespace-only file is left in place and ignored; otherwise the
                // file is deleted before the settings update.
                var micName = File.ReadAllText(MultiAudioToolConfigFilePath).Trim();
                if (string.IsNullOrEmpty(micName))
                    return;

                // 删除文件
                File.Delete(MultiAudioToolConfigFilePath);
                // Writing the settings file next raises the settings watcher, whose reload sees
                // the new name and sets m_needRestart.
                Logger.Info($"Multiaudioconfig changed, device name: {micName}");

                // 更新 db.json
                UpdateHeadphoneCopySourceMicName(micName);
            }
            catch (Exception ex)
            {
                Logger.Error($"OnMultiaudioConfigChanged failed: {ex.Message}");
            }
        });
    }

    /// <summary>
    /// 更新 db.json 中的 headphoneCopySourceMicName
    /// </summary>
    private void UpdateHeadphoneCopySourceMicName(string micName)
    {
        // A missing settings file is treated as an empty object, so the result then holds only the
        // microphone key.
        try
        {
            var json = "{}";
            if (File.Exists(ConfigFilePath))
            {
                json = File.ReadAllText(ConfigFilePath);
            }

            // A root that is not an object makes EnumerateObject throw; the catch logs it and the
            // file is left unchanged.
            using var doc = JsonDocument.Parse(json);
            using var stream = new MemoryStream();
            using var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true });
            
            writer.WriteStartObject();
            foreach (var prop in doc.RootElement.EnumerateObject())
            {
                // Every other property is copied as is and the key is written last, so
                // {"headphoneCopy":false,"headphoneCopySourceMicName":"A"} with "B" becomes the
                // same two properties, indented, ending in "B".
                if (!prop.NameEquals(HeadphoneCopySourceMicNameKey))
                {
                    prop.WriteTo(writer);
                }
            }
            writer.WriteString(HeadphoneCopySourceMicNameKey, micName);
            writer.WriteEndObject();
            writer.Flush();

            var updatedJson = Encoding.UTF8.GetString(stream.ToArray());
            // Replaces the whole file with the rebuilt UTF-8 text.
            File.WriteAllText(ConfigFilePath, updatedJson);
            Logger.Info($"Updated headphoneCopySourceMicName to: {micName}");
        }
        catch (Exception ex)
        {
            Logger.Error($"Update headphoneCopySourceMicName failed: {ex.Message}");
        }
    }

    /// <summary>
    /// 延迟重新加载配置（避免频繁触发）
    /// </summary>
    private void ReloadConfigWithDelay()
    {
        // The 500 ms delay lets the writer finish, and the lock keeps the update from running
        // during a loop pass.
        _ = Task.Run(async () =>
        {
            await Task.Delay(500); // 等待文件写入完成
            lock (m_lock)
            {
                UpdateGuardStateFromConfig();
            }
        });
    }

    // ==================== 配置读取 ====================

    /// <summary>
    /// 从配置文件更新功能开关状态
    /// </summary>
    private void UpdateGuardStateFromConfig()
    {
        var enabled = ReadHeadphoneCopyEnabled();
        m_guardState = enabled ? GuardState.Enabled : GuardState.Disabled;

        var micName = ReadHeadphoneCopySourceMicName();
        // Compared ignoring case, so "USB Mic" to "usb mic" requests no restart; any other change,
        // including to or from empty, does.
        if (!string.Equals(m_lastHeadphoneCopySourceMicName, micName, StringComparison.OrdinalIgnoreCase))
        {
            Logger.Info($"{HeadphoneCopySourceMicNameKey} changed: {m_lastHeadphoneCopySourceMicName} -> {micName}");
            m_lastHeadphoneCopySourceMicName = micName;
            m_needRestart = true;
        }

        Logger.Info($"Guard state updated: {m_guardState}");
    }

    /// <summary>
    /// 读取配置文件中的 headphoneCopy 开关状态
    /// </summary>
    private bool ReadHeadphoneCopyEnabled()
    {
        try
        {
            // Any missing file, missing key or failed read leaves the feature on.
            if (!File.Exists(ConfigFilePath))
                return true; // 文件不存在默认开启

            var json = File.ReadAllText(ConfigFilePath);
            using var doc = JsonDocument.Parse(json);

            if (doc.RootElement.TryGetProperty("headphoneCopy", out var element))
            {
                // A non-boolean value such as the string "false" makes GetBoolean throw, so it
                // falls into the catch and yields true.
                return element.GetBoolean();
            }

            return true; // 字段不存在默认开启
        }
        catch (Exception ex)
        {
            Logger.Error($"Read config failed: {ex.Message}");
            return true; // 读取失败默认开启
        }
    }

    /// <summary>
    /// 读取配置文件中的 headphoneCopySourceMicName
    /// </summary>
    private string ReadHeadphoneCopySourceMicName()
    {
        try
        {
            if (!File.Exists(ConfigFilePath))
                return string.Empty;

            var json = File.ReadAllText(ConfigFilePath);
            using var doc = JsonDocument.Parse(json);

            if (doc.RootElement.TryGetProperty(HeadphoneCopySourceMicNameKey, out var element))
            {
                // A JSON null gives empty; a non-string value throws and the catch also returns
                // empty.
                return element.GetString() ?? string.Empty;
            }

            return string.Empty;
        }
        catch (Exception ex)
        {
            Logger.Error($"Read config failed: {ex.Message}");
            return string.Empty;
        }
    }

    // ==================== 事件处理 ====================

    private void OnSessionChange(object? sender, SessionEventArgs e)
    {
        if (string.IsNullOrEmpty(e.UserName))
            return;

        lock (m_lock)
        {
            // A repeat event for the same user, ignoring case, changes nothing.
            if (string.Equals(m_lastUserName, e.UserName, StringComparison.OrdinalIgnoreCase))
                return;

            Logger.Info($"User changed: {m_lastUserName} -> {e.UserName}");
            m_lastUserName = e.UserName;
            m_needRestart = true;
        }
    }

    private void OnAudioDevicesChanged(object? sender, AudioDeviceChangeEventArgs e)
    {
        // Only events with IsActived false for capture devices go on; every other device change is
        // ignored.
        if (e.IsActived)
            return;

        if (e.AudioDevice.DataFlow != UDataFlow.eCapture)
            return;

        Logger.Info($"Audio device removed: {e.AudioDevice.Name}");

        lock (m_lock)
        {
            // The configured name is read from the file each time, and nothing happens when no
            // microphone is configured.
            var configuredMic = ReadHeadphoneCopySourceMicName();
            if (string.IsNullOrEmpty(configuredMic))
                return;

            // 仅当移除的是当前配置的麦克风时触发重启
            if (string.Equals(configuredMic, e.AudioDevice.Name, StringComparison.OrdinalIgnoreCase))
            {
                Logger.Info($"Configured microphone '{configuredMic}' was removed, requesting process restart");
                m_needRestart = true;
            }
        }
    }

    // ==================== 辅助 ====================

    private string GetProcessPath()
    {
        // Built once and cached: the folder of the running assembly, or the app base folder, plus
        // a fixed subfolder and the executable name.
        if (m_processPath != null)
            return m_processPath;

        var basePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? AppContext.BaseDirectory;
        m_processPath = Path.Combine(basePath, "Cvte", ExecutableName);
        Logger.Info($"Process path: {m_processPath}");
        return m_processPath;
    }
}
