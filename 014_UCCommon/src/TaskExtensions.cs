using UC.Common.Logging;

namespace UC.Common;

public static class TaskExtensions
{
    /// <summary>
    /// Lets a task run on without being awaited: the returned task never faults, and a failure of
    /// <paramref name="task"/> is logged instead of being lost.
    /// </summary>
    public static async Task NoWarning(this Task task)
    {
        try
        {
            await task.ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            Logger.Error($"Background task failed: {ex}");
        }
    }

    /// <summary>Awaits <paramref name="task"/> until it ends or <paramref name="cancellationToken"/> is cancelled.</summary>
    public static Task<T> WithCancellation<T>(this Task<T> task, CancellationToken cancellationToken)
        => task.WaitAsync(cancellationToken);
}
