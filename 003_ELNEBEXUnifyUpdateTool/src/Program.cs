/*
 * Runs one update invocation as a single-instance console process. A named event handle stops a
 * second concurrent run, then logging, resource extraction and a timeout timer are set up before
 * the command line is parsed. The parsed command leads to help text, configuring a scheduled task,
 * or handing the work to UpdateManager. Parse and scheduling failures print an UpdateResult as
 * JSON on standard output. The timer and the event handle are the shared state, and
 * CleanupResources disposes both from the finally block or from the timeout callback, each of
 * which ends the process through Environment.Exit.
 */
using System.Reflection;
using Cvte.IO;
using ELNEBEXUnifyUpdateTool;
using ELNEBEXUnifyUpdateTool.Dto;
using ELNEBEXUnifyUpdateTool.Update;
using ELNEBEXUnifyUpdateTool.Util;
using UC.Common.Logging;
using Logger = ELNEBEXUnifyUpdateTool.Logger.Logger;

internal class Program
{
    public static readonly DateTime StartTime = DateTime.Now;

    private static Timer? m_timeoutTimer;

    private static EventWaitHandle? m_eventWaitHandle;

    private static async Task<int> Main(string[] args)
    {
        // The handle is created unsignalled with a fixed name; createNew comes back false when
        // another process already holds a handle of that name, and keeping it in a static field
        // holds the name for the whole run.
        m_eventWaitHandle = new EventWaitHandle(false,
                                                EventResetMode.ManualReset,
                                                "com.sollevo.mtrw.mtrunifyupdatetool",
                                                out bool createNew);
        // Returning here, before the try, skips the finally block, so a second instance writes no
        // log lines and does not dispose the first instance's resources.
        if (!createNew)
        {
            // Program is already running, exit silently
            Console.WriteLine("ELNEBEXUnifyUpdateTool is already running");
            return 0;
        }

        // Starts at 0, so the help, scheduling and success paths, which return 0 without assigning
        // it, exit with 0.
        int exitCode = 0;
        try
        {
            Logger.Init(new LogInitInfo
                        {
                            LogFolder = CommonDefine.LogDirectory,
                            IsUseConsoleLog = false
                        });
            Logger.Info(new string('=', 60));
            Logger.Info($"ELNEBEXUnifyUpdateTool start - version: {Assembly.GetExecutingAssembly().GetName().Version}");
            Logger.Info($"StartTime: {StartTime:yyyy-MM-dd HH:mm:ss}");

            // SDK log events are routed to Logger_Logging, which forwards only warnings and above.
            UC.Common.Logging.Logger.Logging += Logger_Logging;

            // Get path info
            string exePath = AppContext.BaseDirectory;
            string workDir = Directory.GetCurrentDirectory();
            Logger.Info("ExePath: " + exePath);
            Logger.Info("WorkDirectory: " + workDir);

            // Extraction runs before the timer is created, so its duration does not count towards
            // the timeout, while parsing and the whole update do.
            ExtractThirdPartyResources();
            SetupTimeoutTimer();

            // Parse command line arguments
            UpdateCommand command = new UpdateCommand();
            if (!command.Parse(args))
            {
                Console.WriteLine(new UpdateResult(false, string.Empty, 0d, false, ErrorCode.ParameterError,
                                                   "Command line argument parsing failed", false, "").ToJson());
                Logger.Error("Command line argument parsing failed");
                return exitCode = 1;
            }

            // Check if help is required
            if (command.ShowHelpRequired)
            {
                UpdateCommand.ShowHelp();
                return 0;
            }

            // Check auto update configuration
            if (TaskScheduleUtil.TaskConfigType.None != command.AutoUpdateConfigType)
            {
                // When an auto-update configuration is requested, the tool only changes the
                // scheduled task and returns; no update runs in the same invocation.
                if (!TaskScheduleUtil.ConfigAutoUpdateTaskSchedule(command.AutoUpdateConfigType))
                {
                    Console.WriteLine(new UpdateResult(false, string.Empty, 0d, false, ErrorCode.SystemError,
                                                       "Failed to configure task schedule", false, "").ToJson());
                    Logger.Error("Failed to configure task schedule");
                    return exitCode = 1;
                }

                return 0;
            }

            Logger.Info($"Parsed command: Module={command.Module}");

            // Execute command
            bool success = await UpdateManager.ExecuteCommandAsync(command);

            if (success)
            {
                Logger.Info("Command executed successfully");
                return 0;
            }

            Logger.Error("Command execution failed");
            return exitCode = 1;
        }
        catch (Exception ex)
        {
            // Only the message is logged, not the stack trace.
            Logger.Error("Fatal error occurred during application execution: " + ex.Message);
            return exitCode = 1;
        }
        finally
        {
            // Cleanup resources
            CleanupResources();
            Logger.Info("ELNEBEXUnifyUpdateTool end");
            Logger.Info(new string('=', 60));

            // Environment.Exit in the finally block ends the process with the same code that the
            // run returns, so a parse failure, scheduling failure or exception exits with 1.
            Environment.Exit(exitCode);
        }
    }

    /// <summary>
    /// Extract external program resources from single file executable to thirdparty subdirectory in exe path
    /// </summary>
    private static void ExtractThirdPartyResources()
    {
        try
        {
            // Assemblies loaded from a single-file bundle report an empty Location, so a non-empty
            // one means the files are already on disk and nothing needs extracting.
            if (!string.IsNullOrEmpty(Assembly.GetEntryAssembly()?.Location))
            {
                Logger.Info("Not a single application, skip extracting third party resources");
                return;
            }

            Logger.Info("Single application, extract third party resources");

            // Get exe path
            string exePath = AppContext.BaseDirectory;
            if (string.IsNullOrEmpty(exePath))
            {
                Logger.Error("Failed to get exe path, exit");
                return;
            }

            // Resources go into the executable's own directory; any exception is logged and
            // startup continues regardless.
            ResourceExtractorUtil.ExtractResources(exePath);
            Logger.Info($"ThirdParty resources extracted to {exePath} successfully");
        }
        catch (Exception ex)
        {
            Logger.Error($"Failed to extract third party resources: {ex.Message}");
        }
    }

    /// <summary>
    /// Setup timeout timer for graceful shutdown
    /// </summary>
    private static void SetupTimeoutTimer()
    {
        try
        {
            // One-shot timer: due time CommonDefine.TimeOut, which is 90 × 60 × 1000 = 5,400,000
            // ms, and period Timeout.Infinite, so it fires once and never repeats.
            m_timeoutTimer = new Timer(
                OnTimeoutCallback,
                null,
                CommonDefine.TimeOut,
                Timeout.Infinite);

            Logger.Info($"Timeout timer set for {CommonDefine.TimeOut} milliseconds");
        }
        catch (Exception ex)
        {
            Logger.Error($"Failed to setup timeout timer: {ex.Message}");
        }
    }

    /// <summary>
    /// Callback method for timeout event
    /// </summary>
    /// <param name="state">Timer state</param>
    private static void OnTimeoutCallback(object? state)
    {
        try
        {
            // Runs on a thread-pool thread while Main may still be awaiting the update, and exits
            // with 0 even though the update has not finished.
            Logger.Info($"Application timeout reached ({CommonDefine.TimeOut} milliseconds). Initiating graceful shutdown...");

            // Cleanup resources
            CleanupResources();

            Logger.Info("Graceful shutdown completed due to timeout");

            // Force exit
            Environment.Exit(0);
        }
        catch (Exception ex)
        {
            Logger.Error($"Error during timeout shutdown: {ex.Message}");
            Environment.Exit(1);
        }
    }

    /// <summary>
    /// Cleanup application resources
    /// </summary>
    private static void CleanupResources()
    {
        try
        {
            // Dispose timer
            m_timeoutTimer?.Dispose();
            // Nulling the fields after disposing them makes a repeated call a no-op, since both
            // the timeout callback and the finally block call this method.
            m_timeoutTimer = null;

            // Dispose event wait handle
            m_eventWaitHandle?.Dispose();
            m_eventWaitHandle = null;

            Logger.Info("Resources cleaned up successfully");
        }
        catch (Exception ex)
        {
            Logger.Error($"Error during resource cleanup: {ex.Message}");
        }
    }

    private static void Logger_Logging(object? sender, LoggingEventArgs e)
    {
        // Levels compare by order, so Warn and every higher level are forwarded through
        // Logger.Poll.
        if (e.Level >= UC.Common.Logging.Logger.Level.Warn)
        {
            Logger.Poll("UC sdk log: " + e.Message);
        }
    }
}
