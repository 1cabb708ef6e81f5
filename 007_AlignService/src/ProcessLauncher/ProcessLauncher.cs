/*
 * Launches programs on request from a pipe server, either as the logged-in user or elevated.
 * Creating the singleton subscribes to PipeServer messages, so handling begins when Instance is
 * first touched, not at Start. Messages whose topic starts with "Process_" go to a background
 * task; only "Process_LaunchApplication" is handled, and any other such topic gets a failure
 * response. The handler reads FilePath, Arguments, TopMost and RunAsAdmin, turns FilePath into an
 * existing path (as given when rooted, else searched in PATH, else in system folders), starts it
 * through ProcessApi and returns the boolean result in the response data.
 */
using System;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;
using Align.Service.ProcessLauncher.Models;
using UC.Common;
using UC.Common.Logging;
using UC.Common.Pipe;
using ProcessTools.CSharp;

namespace Align.Service.ProcessLauncher;

/// <summary>
/// 进程启动服务 - 负责在当前登录用户session中启动进程
/// 通过订阅PipeServer消息，处理进程管理相关请求
/// </summary>
public class ProcessLauncher : IAlignService
{
    /// <summary>
    /// Gets the singleton instance of the ProcessLauncher service
    /// </summary>
    public static readonly ProcessLauncher Instance = new();
    
    /// <summary>
    /// Private constructor for singleton pattern
    /// Subscribes to PipeServer message events
    /// </summary>
    private ProcessLauncher()
    {
        // Runs once, when the static Instance is created, so only one handler is ever attached.
        PipeServer.Instance.MessageReceived += PipeServer_MessageReceived;
    }

    /// <summary>
    /// 处理收到的管道消息，过滤出与进程管理相关的消息并处理
    /// </summary>
    /// <param name="sender">Event source</param>
    /// <param name="e">Pipe request event arguments</param>
    private void PipeServer_MessageReceived(object? sender, PipeRequestEventArgs e)
    {
        // 只处理与进程管理相关的消息
        if (e.Message.Topic.StartsWith("Process_"))
        {
            // 避免异常阻塞管道
            _ = ProcessRequestAsync(e).NoWarning();
        }
    }

    /// <inheritdoc />
    public void Start()
    {
        // Only logs; the pipe subscription already exists from the constructor.
        Logger.Info("ProcessLauncher service start");
    }

    /// <inheritdoc />
    public void Stop()
    {
        // Only logs; the subscription made in the constructor stays attached after this.
        Logger.Info("ProcessLauncher service stop");
    }

    /// <summary>
    /// 处理收到的请求，并根据topic分发到不同的处理方法
    /// </summary>
    /// <param name="e">Pipe request event arguments</param>
    private async Task ProcessRequestAsync(PipeRequestEventArgs e)
    {
        // Moves the work onto the thread pool so a slow launch does not hold the pipe event.
        await Task.Run(() =>
        {
            var response = new PipeResponse(e.Message);
            try
            {
                // Exact, case-sensitive match; any other "Process_" topic is answered with Success
                // false and the topic in the message.
                if (e.Message.Topic == "Process_LaunchApplication")
                {
                    HandleLaunchApplication(e.Message, response);
                }
                else
                {
                    response.Success = false;
                    response.Message = $"Unknown topic: {e.Message.Topic}";
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the handler, including a missing FilePath or a field of the
                // wrong type, become a failure response carrying the exception's message.
                Logger.Error($"Process request error: {ex}");
                response.Success = false;
                response.Message = ex.Message;
            }
            // A response is sent in every case, without waiting for it to finish.
            _ = e.ResponseAsync(response).NoWarning();
        });
    }

    /// <summary>
    /// 处理LaunchApplication请求
    /// </summary>
    /// <param name="message">管道消息请求</param>
    /// <param name="response">响应对象</param>
    /// <exception cref="ArgumentNullException">当filePath为空时抛出</exception>
    private void HandleLaunchApplication(PipeRequest message, PipeResponse response)
    {
        try
        {
            // 解析请求参数
            string? filePath = message.Data?["FilePath"]?.GetValue<string>();
            // Missing optional fields get defaults: no arguments, TopMost true and RunAsAdmin
            // false.
            string arguments = message.Data?["Arguments"]?.GetValue<string>() ?? string.Empty;
            var topMost = message.Data?["TopMost"]?.GetValue<bool>() ?? true;
            var runAsAdmin = message.Data?["RunAsAdmin"]?.GetValue<bool>() ?? false;

            // 验证必要参数
            if (string.IsNullOrEmpty(filePath))
            {
                // Missing, null or empty FilePath throws here, which ends as a failure response.
                throw new ArgumentNullException(nameof(filePath), "FilePath is required");
            }

            Logger.Info($"Launching application: {filePath}, args: {arguments}, topMost: {topMost}, admin: {runAsAdmin}");
            
            // 启动进程
            var result = LaunchProcess(filePath, arguments, topMost, runAsAdmin);
            
            // 构造响应
            response.Success = true;
            // Success only means the request was handled; a launch that failed still gives Success
            // true with false in Data.
            response.Data = JsonSerializer.SerializeToNode(new ResponseData<bool>(result));
            
            Logger.Info($"Launch application result: {result}");
        }
        catch (Exception ex)
        {
            Logger.Error($"HandleLaunchApplication error: {ex}");
            // Rethrown after logging so ProcessRequestAsync turns it into a failure response.
            throw;
        }
    }

    /// <summary>
    /// 启动进程
    /// </summary>
    /// <param name="filePath">进程路径或命令名称，如"explorer.exe"</param>
    /// <param name="arguments">进程参数</param>
    /// <param name="topMost">是否置顶窗口</param>
    /// <param name="runAsAdmin">是否以管理员权限运行</param>
    /// <returns>是否启动成功</returns>
    private bool LaunchProcess(string filePath, string arguments, bool topMost, bool runAsAdmin)
    {
        try
        {
            // 检查文件是否直接存在
            if (Path.IsPathRooted(filePath) && File.Exists(filePath))
            {
                // A rooted path to an existing file is used unchanged; relative paths, bare names
                // and missing rooted paths go through ResolveExecutablePath.
                Logger.Info($"Starting executable: {filePath}");
                return StartProcessWithApi(filePath, arguments, topMost, runAsAdmin);
            }
            
            // 尝试解析可执行文件路径
            var resolvedPath = ResolveExecutablePath(filePath);
            // No match gives false, which reaches the caller as Success true with a false result.
            if (string.IsNullOrEmpty(resolvedPath))
            {
                Logger.Error($"Cannot find executable: {filePath}");
                return false;
            }
            
            Logger.Debug($"Resolved executable path: {resolvedPath}");
            return StartProcessWithApi(resolvedPath, arguments, topMost, runAsAdmin);
        }
        catch (Exception ex)
        {
            Logger.Error($"Exception launching process: {ex}");
            return false;
        }
    }

    /// <summary>
    /// 解析可执行文件路径
    /// </summary>
    /// <param name="fileName">文件名或命令</param>
    /// <returns>解析后的完整路径，找不到时返回空字符串</returns>
    private string ResolveExecutablePath(string fileName)
    {
        // 获取PATH环境变量
        var pathEnv = Environment.GetEnvironmentVariable("PATH");
        // Without PATH the search ends here, and the system folders below are not tried.
        if (string.IsNullOrEmpty(pathEnv))
        {
            return string.Empty;
        }

        // 在PATH中搜索可执行文件
        foreach (var path in pathEnv.Split(Path.PathSeparator))
        {
            try
            {
                // For "notepad" and a PATH entry "C:\Windows\System32", this tries
                // "C:\Windows\System32\notepad" first and then the same path with ".exe" appended.
                var filePath = Path.Combine(path, fileName);
                if (File.Exists(filePath))
                {
                    Logger.Debug($"Found executable in PATH: {filePath}");
                    return filePath;
                }
                
                // 如果文件名没有扩展名，尝试添加.exe
                if (!fileName.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                {
                    // The ".exe" suffix is tried only for PATH entries, not for the system folders
                    // below.
                    var filePathWithExe = filePath + ".exe";
                    if (File.Exists(filePathWithExe))
                    {
                        Logger.Debug($"Found executable in PATH: {filePathWithExe}");
                        return filePathWithExe;
                    }
                }
            }
            catch (Exception ex)
            {
                // A bad PATH entry is logged at debug level and the search moves on to the next
                // one.
                Logger.Debug($"Error checking path {path}: {ex.Message}");
            }
        }

        // 尝试在系统目录中查找
        var systemPaths = new[]
        {
            Environment.GetFolderPath(Environment.SpecialFolder.System),
            Environment.GetFolderPath(Environment.SpecialFolder.Windows),
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "SysWOW64")
        };

        // Checked in order: the system folder, the Windows folder, then SysWOW64 under it; only
        // the exact name given is tried.
        foreach (var systemPath in systemPaths)
        {
            try
            {
                var filePath = Path.Combine(systemPath, fileName);
                if (File.Exists(filePath))
                {
                    Logger.Debug($"Found executable in system directory: {filePath}");
                    return filePath;
                }
            }
            catch
            {
                // 忽略单个路径检查错误
            }
        }

        Logger.Warn($"Cannot find executable: {fileName}");
        // Empty string signals that nothing was found.
        return string.Empty;
    }

    /// <summary>
    /// 使用ProcessApi启动进程
    /// </summary>
    /// <param name="filePath">进程路径</param>
    /// <param name="arguments">进程参数</param>
    /// <param name="topMost">是否置顶窗口</param>
    /// <param name="runAsAdmin">是否以管理员权限运行</param>
    /// <returns>是否启动成功</returns>
    private bool StartProcessWithApi(string filePath, string arguments, bool topMost, bool runAsAdmin)
    {
        try
        {
            bool result;
            
            // RunAsAdmin picks the elevated call; topMost is passed as the third argument to both
            // calls and is logged as uiAccess.
            if (runAsAdmin)
            {
                Logger.Info($"Starting process as admin: {filePath}, uiAccess: {topMost}");
                result = ProcessApi.StartProcessAsAdmin(filePath, arguments, topMost, false);
            }
            else
            {
                Logger.Info($"Starting process as login user: {filePath}, uiAccess: {topMost}");
                result = ProcessApi.StartProcessAsLoginUser(filePath, arguments, topMost, false);
            }
            
            if (result)
            {
                Logger.Info("Process started successfully");
            }
            else
            {
                Logger.Error("Failed to start process");
            }
            
            return result;
        }
        catch (Exception ex)
        {
            // Exceptions from ProcessApi are logged and reported as a failed start rather than
            // thrown.
            Logger.Error($"Exception in StartProcessWithApi: {ex}");
            return false;
        }
    }
}
