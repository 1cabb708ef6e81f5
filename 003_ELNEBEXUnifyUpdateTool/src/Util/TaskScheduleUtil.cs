/*
 * Manages a Windows scheduled task that reruns this tool, by calling schtasks through cmd.exe with
 * no window and redirected output. ConfigAutoUpdateTaskSchedule performs one action per call.
 * Create registers or replaces the task, Delete removes it, and Status queries it. Each action
 * waits for the process and treats exit code 0 as success. On success it prints an UpdateResult as
 * JSON to standard output for the caller and returns true. Failures are logged and return false,
 * as do None, unknown values and exceptions.
 */
using System;
using System.Diagnostics;
using ELNEBEXUnifyUpdateTool.Dto;

namespace ELNEBEXUnifyUpdateTool.Util;

public static class TaskScheduleUtil
{
    /// <summary>
    /// None is the default value and is rejected. Create, Delete and Status each map to one
    /// schtasks verb.
    /// </summary>
    public enum TaskConfigType
    {
        None,
        Create,
        Delete,
        Status
    }

    /// <summary>
    /// The backslash-separated path places the task inside a folder of the Task Scheduler library
    /// rather than at the root.
    /// </summary>
    private const string TaskName = @"\MAXHUB\ELNEBEXUnifyUpdate";

    public static bool ConfigAutoUpdateTaskSchedule(TaskConfigType type)
    {
        try
        {
            if (type == TaskConfigType.None)
            {
                Logger.Logger.Error("TaskConfigType is None, cannot configure task schedule");
                return false;
            }

            if (type == TaskConfigType.Create)
            {
                // The /TR value wraps the executable path in escaped quotes inside the outer
                // quotes, so a base directory with spaces still resolves. BaseDirectory ends with
                // a separator, so the file name is appended directly. The task runs daily at 03:00
                // as SYSTEM with highest privileges and passes -module all. /F replaces an
                // existing task of the same name.
                var createTaskCommand =
                    $"schtasks /Create /TN \"{TaskName}\" /TR \"\\\"{AppDomain.CurrentDomain.BaseDirectory}ELNEBEXUnifyUpdateTool.exe\\\" -module all\" /SC DAILY /ST 03:00 /RU SYSTEM /RL HIGHEST /F";
                Logger.Logger.Info($"Creating auto update task schedule with command: {createTaskCommand}");
                var processStartInfo = new ProcessStartInfo
                {
                    FileName = "cmd.exe",
                    Arguments = $"/C {createTaskCommand}",
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };
                // Process.Start can return null, which is treated as a failure.
                var process = Process.Start(processStartInfo);
                if (process == null)
                {
                    Logger.Logger.Error("Failed to start process for creating task schedule");
                    return false;
                }

                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    Logger.Logger.Error($"Failed to create task schedule, exit code: {process.ExitCode}");
                    return false;
                }

                Logger.Logger.Info("Auto update task schedule created successfully");
                // JSON is printed only after a zero exit code. The Delete branch passes false as
                // the seventh argument, where Create and Status pass true.
                var output = new UpdateResult(false, string.Empty, 0, true, ErrorCode.Success, "", true, "");
                Console.WriteLine(output.ToJson());
                return true;
            }

            if (type == TaskConfigType.Delete)
            {
                // /F skips the confirmation prompt, which would otherwise wait for input that a
                // hidden window cannot give.
                var deleteTaskCommand = $"schtasks /Delete /TN \"{TaskName}\" /F";
                Logger.Logger.Info($"Deleting auto update task schedule with command: {deleteTaskCommand}");
                var processStartInfo = new ProcessStartInfo
                {
                    FileName = "cmd.exe",
                    Arguments = $"/C {deleteTaskCommand}",
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };
                var process = Process.Start(processStartInfo);
                if (process == null)
                {
                    Logger.Logger.Error("Failed to start process for deleting task schedule");
                    return false;
                }

                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    Logger.Logger.Error($"Failed to delete task schedule, exit code: {process.ExitCode}");
                    return false;
                }

                Logger.Logger.Info("Auto update task schedule deleted successfully");
                var output = new UpdateResult(false, string.Empty, 0, true, ErrorCode.Success, "", false, "");
                Console.WriteLine(output.ToJson());
                return true;
            }

            if (type == TaskConfigType.Status)
            {
                // /FO LIST prints one field per line. The text is only logged, never parsed, so
                // success depends on the exit code alone.
                var statusTaskCommand = $"schtasks /Query /TN \"{TaskName}\" /FO LIST";
                Logger.Logger.Info($"Checking status of auto update task schedule with command: {statusTaskCommand}");
                var processStartInfo = new ProcessStartInfo
                {
                    FileName = "cmd.exe",
                    Arguments = $"/C {statusTaskCommand}",
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };
                var process = Process.Start(processStartInfo);
                if (process == null)
                {
                    Logger.Logger.Error("Failed to start process for checking task schedule status");
                    return false;
                }

                process.WaitForExit();
                // The output is read after exit so it can be included in the failure log.
                var statusOutput = process.StandardOutput.ReadToEnd();
                if (process.ExitCode != 0)
                {
                    Logger.Logger.Error(
                        $"Failed to check task schedule status, exit code: {process.ExitCode}, output: {statusOutput}");
                    return false;
                }
                var output = new UpdateResult(false, string.Empty, 0, true, ErrorCode.Success, "", true, "");
                Console.WriteLine(output.ToJson());
                Logger.Logger.Info($"Auto update task schedule status:\n{statusOutput}");
                return true;
            }

            // Reached only by values outside the four declared members, such as an integer cast to
            // the enum.
            Logger.Logger.Error($"Unknown TaskConfigType: {type}");
            return false;
        }
        catch (Exception ex)
        {
            // This catch covers all three actions, not only Delete.
            Logger.Logger.Error($"Exception occurred while deleting auto update task schedule: {ex.Message}");
            return false;
        }
    }
}
