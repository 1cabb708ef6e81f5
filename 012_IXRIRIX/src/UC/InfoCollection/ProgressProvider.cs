using System.Collections.Immutable;

namespace UC.InfoCollection;

/// <summary>
/// Combines the weighted progress of several sub-tasks into one fraction in [0, 1] and reports it
/// on each change.
/// </summary>
internal class ProgressProvider : IDisposable, IAsyncDisposable
{
    private readonly IProgress<double> _progress;
    private readonly ImmutableArray<TaskProgress> _progresses;

    public ProgressProvider(IProgress<double> progress, ImmutableArray<TaskProgress> progresses)
    {
        _progress = progress;
        _progresses = progresses;

        foreach (TaskProgress taskProgress in _progresses)
        {
            taskProgress.ProgressChanged += OnSubProgressChanged;
        }
    }

    /// <summary>
    /// Sub-tasks not yet at 1000 are disposed here, which pushes them to completion so the overall
    /// progress reaches the end.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        foreach (TaskProgress taskProgress in _progresses)
        {
            if (taskProgress.Progress1000 != 1000)
            {
                await taskProgress.DisposeAsync();
            }

            taskProgress.ProgressChanged -= OnSubProgressChanged;
        }
    }

    public void Dispose()
    {
        foreach (TaskProgress taskProgress in _progresses)
        {
            taskProgress.ProgressChanged -= OnSubProgressChanged;
        }
    }

    /// <summary>
    /// Detaches from all sub-tasks without forcing them to finish, so later changes are no longer
    /// reported.
    /// </summary>
    public void End()
    {
        foreach (TaskProgress taskProgress in _progresses)
        {
            taskProgress.ProgressChanged -= OnSubProgressChanged;
        }
    }

    /// <summary>
    /// Weighted mean: progresses 1000 and 0 with weights 3 and 1 give (3000 / 4) / 1000 = 0.75. If
    /// every weight is zero the division is by zero.
    /// </summary>
    private void OnSubProgressChanged(object? sender, EventArgs e)
    {
        double progress1000 = _progresses.Sum(taskProgress => taskProgress.Progress1000 * taskProgress.Weight);
        double weight = _progresses.Sum(taskProgress => taskProgress.Weight);
        _progress.Report(progress1000 / weight / 1000d);
    }
}
