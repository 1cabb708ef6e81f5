using Microsoft.Win32.TaskScheduler;
using UC.Common.Logging;
using UC.InfoCollection.Models;

namespace UC.InfoCollection.InfoCollectionTools;

/// <summary>
/// Lists the tasks of the Windows Task Scheduler.
/// </summary>
internal static class ScheduledTaskHelper
{
    /// <summary>
    /// Every task of every folder, with its registration info; null when the scheduler cannot be
    /// read.
    /// </summary>
    public static async Task<IReadOnlyList<ScheduledTask>?> GetScheduledTasks()
    {
        try
        {
            return await System.Threading.Tasks.Task.Run(() => TaskService.Instance.AllTasks.Select(ToScheduledTask).ToList());
        }
        catch (Exception ex)
        {
            Logger.Warn($"Failed to get scheduled tasks.{ex}");
            return null;
        }
    }

    private static ScheduledTask ToScheduledTask(Microsoft.Win32.TaskScheduler.Task task)
    {
        var registrationInfo = task.Definition.RegistrationInfo;
        return new ScheduledTask
        {
            TaskPath = task.Path,
            TaskName = task.Name,
            Description = registrationInfo.Description ?? string.Empty,
            // TaskState and ScheduledTaskState name the same states with the same values.
            State = (ScheduledTaskState)task.State,
            Author = registrationInfo.Author ?? string.Empty,
            // An unset registration date reads as DateTime.MinValue.
            Date = registrationInfo.Date == DateTime.MinValue ? string.Empty : registrationInfo.Date.ToString("yyyy-MM-dd HH:mm:ss"),
            Version = registrationInfo.Version?.ToString() ?? string.Empty,
        };
    }
}
