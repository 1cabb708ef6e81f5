/*
 * Keeps one Align.Tools process running for the logged-in user, restarting it when a different
 * user's session becomes active and shutting it down when the service stops. Start kills any
 * running copy, records the active user name, subscribes to session changes and launches a
 * background loop that checks every 30 seconds by process name and starts the executable if none
 * is found. OnSessionChange and the loop share m_userNameLock, so a restart and a check never
 * overlap. Killing first broadcasts a UDI stop topic, which GetRegisterApis declares as published,
 * and gives the tool 3 seconds before forcing it to end.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Logging;
using Win.Communication.UDI;
using ProcessTools.CSharp;

namespace Align.Service.AlignTools
{
    /// <summary>
    /// AlignTools服务类，用于管理Align.Tools进程
    /// </summary>
    public class AlignToolsService : IAlignService, IUdiServerService
    {
        /// <summary>
        /// 单例实例
        /// </summary>
        public static readonly AlignToolsService Instance = new AlignToolsService();

        /// <summary>
        /// 进程名称常量
        /// </summary>
        private const string ProcessName = "Align.Tools";
        
        /// <summary>
        /// 可执行文件名
        /// </summary>
        private const string ExecutableName = "Align.Tools.exe";
        
        /// <summary>
        /// 检查间隔时间（秒）
        /// </summary>
        private const int CheckIntervalSeconds = 30;
        
        // 监控相关
        private CancellationTokenSource m_cancellationTokenSource;
        /// <summary>
        /// Kept so Stop can wait for the loop to finish after cancelling it.
        /// </summary>
        private Task m_monitoringTask;
        
        // 进程路径
        private string m_processPath;

        // 上次启动的用户名，用于区分同一用户的端锁/解锁，避免重复杀进程
        private string m_lastUserName;
        /// <summary>
        /// Guards m_lastUserName and also serialises each monitor check against a session-change
        /// restart.
        /// </summary>
        private readonly object m_userNameLock = new object();

        /// <summary>
        /// 私有构造函数，实现单例模式
        /// </summary>
        private AlignToolsService()
        {
        }

        /// <summary>
        /// 获取进程可执行文件路径
        /// </summary>
        private string GetProcessPath()
        {
            // The path is built on first use and cached for every later start.
            if (m_processPath == null)
            {
                // 获取当前程序集所在目录
                string currentDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // If the assembly directory is null, combining with an empty string leaves just
                // the executable name, which is then a relative path.
                m_processPath = Path.Combine(currentDirectory ?? "", ExecutableName);
                Logger.Info($"Align.Tools executable path: {m_processPath}");
            }
            return m_processPath;
        }

        /// <summary>
        /// 监控Align.Tools进程的异步方法
        /// </summary>
        private async Task MonitoringAlignToolsAsync()
        {
            // The token source is created by Start before this task runs, so each Start gets its
            // own token source that Stop can cancel.
            
            try
            {
                Logger.Info($"Start monitoring {ProcessName} process");
                
                // The token is checked before each pass; a cancel that arrives during the delay
                // ends the loop through the exception caught below.
                while (!m_cancellationTokenSource.Token.IsCancellationRequested)
                {
                    try
                    {
                        // Without this lock, a check made during the 3-second gap of a session
                        // restart would see no process and start one, and the restart would then
                        // start a second.
                        lock (m_userNameLock)
                        {
                            MonitorAlignToolsProcess();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Error occurred while monitoring {ProcessName} process: {ex}");
                    }

                    // Passing the token lets Stop end the 30-second wait at once instead of
                    // waiting for it to run out.
                    await Task.Delay(TimeSpan.FromSeconds(CheckIntervalSeconds), m_cancellationTokenSource.Token);
                }
            }
            catch (OperationCanceledException)
            {
                // This is the normal exit path after Stop cancels.
                Logger.Info($"{ProcessName} process monitoring stopped");
            }
            catch (Exception ex)
            {
                Logger.Error($"{ProcessName} process monitoring exited with exception: {ex}");
            }
        }

        /// <summary>
        /// 监控Align.Tools进程状态
        /// </summary>
        private void MonitorAlignToolsProcess()
        {
            try
            {
                // 检查进程是否存在
                Process[] processes = Process.GetProcessesByName(ProcessName);
                
                // A start is attempted only when no process with this name exists; any number of
                // running instances are left alone.
                if (processes.Length == 0)
                {
                    Logger.Warn($"{ProcessName} process is not running, trying to start...");
                    StartAlignToolsProcess();
                }
                
                // 释放进程对象
                foreach (Process process in processes)
                {
                    // The Process objects from the lookup are disposed whether or not a start was
                    // attempted.
                    process.Dispose();
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error checking {ProcessName} process status: {ex}");
            }
        }

        /// <summary>
        /// 启动Align.Tools进程
        /// </summary>
        private void StartAlignToolsProcess()
        {
            // The success flag is only logged; a failed start is retried on the next monitor pass,
            // 30 seconds later.
            try
            {
                // 使用StartProcessAsLoginUser方法以登录用户身份启动进程
                bool success = ProcessTools.CSharp.ProcessApi.StartProcessAsLoginUser(GetProcessPath(), null, false, false);
                Logger.Info($"Start {ProcessName} process result: {success}");
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to start {ProcessName} process: {ex}");
            }
        }

        /// <summary>
        /// 杀死Align.Tools进程
        /// </summary>
        private void KillAlignToolsProcess()
        {
            try
            {
                // This list is a single snapshot; processes that start after it is taken are not
                // killed.
                Process[] processes = Process.GetProcessesByName(ProcessName);
                
                // The stop broadcast and 3-second wait happen only when a process was found, so an
                // idle kill returns immediately.
                if (processes.Length > 0)
                {
                    // 发送AlignToolsStopUrl事件
                    SendStopToolEvent();
                    
                    // 等待3秒
                    Thread.Sleep(3000);
                    
                    Logger.Info($"Killing {processes.Length} {ProcessName} process(es)...");
                    
                    foreach (Process process in processes)
                    {
                        try
                        {
                            process.Kill();
                            // Each process gets up to 5 seconds to exit, and a failure on one
                            // process is logged without stopping the others.
                            process.WaitForExit(5000); // 等待进程结束
                            Logger.Info($"Killed {ProcessName} process (PID: {process.Id})");
                        }
                        catch (Exception ex)
                        {
                            Logger.Error($"Failed to kill {ProcessName} process (PID: {process.Id}): {ex}");
                        }
                        finally
                        {
                            // Disposed in finally so a failed kill still releases the handle.
                            process.Dispose();
                        }
                    }
                }
                else
                {
                    Logger.Info($"{ProcessName} process is not running, no need to kill");
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error killing {ProcessName} process: {ex}");
            }
        }

        /// <summary>
        /// 发送AlignToolsStopUrl事件
        /// </summary>
        private void SendStopToolEvent()
        {
            try
            {
                // The payload is empty; a broadcast failure is logged with its message only, and
                // the kill goes ahead anyway.
                Logger.Info("Sending AlignToolsStopUrl event via UDI...");
                
                // 通过UDI系统广播AlignToolsStopUrl事件
                UdiCommunication.GetInstance().Broadcast("/v1/aligntools/stop", "");
                
                Logger.Info("AlignToolsStopUrl event sent successfully");
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to send AlignToolsStopUrl event: {ex.Message}");
            }
        }

        /// <summary>
        /// 会话变化事件处理（锁屏/解锁、切换用户等）
        /// 同一用户的端锁/解锁不重复杀进程，仅用户切换时杀死旧进程并启动新进程
        /// </summary>
        private void OnSessionChange(object sender, SessionEventArgs e)
        {
            // Events without a user name never count as a user change, so this handler never
            // replaces the remembered name with an empty one.
            if (string.IsNullOrEmpty(e.UserName))
            {
                Logger.Info("Session change event received with empty user name, skipping");
                return;
            }
            
            lock (m_userNameLock)
            {
                string currentUserName = e.UserName ?? "";
                // Names are compared ordinally and ignoring case, so "UserA" followed by "usera"
                // is treated as the same user and the lock/unlock causes no restart.
                if (string.Equals(m_lastUserName, currentUserName, StringComparison.OrdinalIgnoreCase))
                {
                    Logger.Info($"Session change for same user '{currentUserName}', skip restart");
                    return;
                }
                
                Logger.Info($"User changed from '{m_lastUserName ?? "(none)"}' to '{currentUserName}', restarting {ProcessName}");
                // The new name is stored before the restart, so a repeated event for this user is
                // skipped even if the start below fails.
                m_lastUserName = currentUserName;
                
                // The whole restart runs inside the lock, so the handler returns only after at
                // least the 3-second pause, or about 6 seconds plus kill waits when a process was
                // running.
                KillAlignToolsProcess();
                Thread.Sleep(3000);
                StartAlignToolsProcess();
                
                Logger.Info("Align.Tools restarted after user change");
            }
        }
        
        /// <summary>
        /// ProcessTools日志回调
        /// </summary>
        private void LogCallback(string message)
        {
            Logger.Info($"[ProcessTools]{message}");
        }

        /// <summary>
        /// 启动服务
        /// </summary>
        public void Start()
        {
            // The order matters: any old process is killed, the current user is recorded, and only
            // then do session events and monitoring begin.
            Logger.Info("AlignTools service start");
            
            // 设置ProcessTools日志回调
            ProcessApi.SetLogCallback(LogCallback);
            
            // 先kill掉Align.Tools进程
            KillAlignToolsProcess();
            
            // 记录当前活动用户，用于区分同一用户端锁/解锁
            m_lastUserName = SessionHelper.GetCurrentActiveUserName();
            
            // 订阅会话变化事件，处理用户切换时重启（锁屏/解锁不重复杀）
            MainService.SessionChange += OnSessionChange;
            
            // 启动进程监控
            m_cancellationTokenSource = new CancellationTokenSource();
            // The token source is assigned just before this, so the loop always reads the source
            // that the next Stop cancels.
            m_monitoringTask = Task.Run(MonitoringAlignToolsAsync);
        }

        /// <summary>
        /// 停止服务
        /// </summary>
        public void Stop()
        {
            // Unsubscribing first keeps a session change from restarting the tool while shutdown
            // is under way.
            Logger.Info("AlignTools service stop");
            
            // 取消订阅会话变化事件
            MainService.SessionChange -= OnSessionChange;
            
            // 停止监控任务
            m_cancellationTokenSource?.Cancel();
            
            // The wait is limited to 5 seconds; the kill below follows after that time even if the
            // loop has not ended.
            try
            {
                m_monitoringTask?.Wait(TimeSpan.FromSeconds(5));
            }
            catch (Exception ex)
            {
                Logger.Error($"Error stopping {ProcessName} process monitoring: {ex}");
            }
            
            // 停止当前的Align.Tools进程
            KillAlignToolsProcess();
            
            // Disposed last, after the monitoring task has been waited on.
            m_cancellationTokenSource?.Dispose();
        }
        
        /// <summary>
        /// 启动UDI通信服务
        /// </summary>
        public void StartUdiCommunication()
        {
            // 不需要前置服务，方法体为空
        }

        /// <summary>
        /// 停止UDI通信服务
        /// </summary>
        public void StopUdiCommunication()
        {
            // 不需要前置服务，方法体为空
        }

        /// <summary>
        /// 获取注册的API信息
        /// </summary>
        /// <returns>返回注册的API信息列表</returns>
        public List<RegisterApiInfo> GetRegisterApis()
        {
            // 记录AlignToolsStopUrl为发布的API
            return new List<RegisterApiInfo>
            {
                new RegisterApiInfo
                {
                    // This topic is the one that SendStopToolEvent broadcasts before killing the
                    // process.
                    Topic = "/v1/aligntools/stop",
                    TopicType = RegisterTopicType.PublishType,
                    Permission = 7
                }
            };
        }

        /// <summary>
        /// 获取监控的API信息
        /// </summary>
        /// <returns>返回监控的API信息列表</returns>
        public List<string> GetMonitorApis()
        {
            // The list is empty because this service watches no UDI topics.
            return new List<string>();
        }
    }
}
