namespace UC.InfoCollection;

/// <summary>
/// Progress is kept in thousandths so it can be compared exactly; disposing always forces it to
/// 1000.
/// </summary>
internal abstract class TaskProgress : IDisposable, IAsyncDisposable
{
    private int _progress1000;

    protected TaskProgress(double weight)
    {
        Weight = weight;
    }


    public double Weight { get; }


    public int Progress1000
    {
        get => _progress1000;
        set
        {
            // Clamped between the current value and 1000, so progress only moves forward and lower
            // assignments are ignored.
            value = Math.Clamp(value, _progress1000, 1000);

            // The event fires only on a real change, so repeated equal values cause no reports.
            if (_progress1000 == value)
            {
                return;
            }

            _progress1000 = value;
            ProgressChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public virtual ValueTask DisposeAsync()
    {
        Progress1000 = 1000;
        return ValueTask.CompletedTask;
    }

    public virtual void Dispose()
    {
        Progress1000 = 1000;
    }

    public event EventHandler? ProgressChanged;

    /// <summary>
    /// Complete runs in finally, so the sub-task is marked done even if the awaited task throws or
    /// is cancelled.
    /// </summary>
    public async Task WaitTask(Task task, CancellationToken cancelToken = default)
    {
        try
        {
            Start(cancelToken);
            await task;
        }
        finally
        {
            Complete();
        }
    }

    public async ValueTask WaitTask(ValueTask task, CancellationToken cancelToken = default)
    {
        try
        {
            Start(cancelToken);
            await task;
        }
        finally
        {
            Complete();
        }
    }

    public async Task<T> WaitTask<T>(Task<T> task, CancellationToken cancelToken = default)
    {
        try
        {
            Start(cancelToken);
            return await task;
        }
        finally
        {
            Complete();
        }
    }

    public async ValueTask<T> WaitTask<T>(ValueTask<T> task, CancellationToken cancelToken = default)
    {
        try
        {
            Start(cancelToken);
            return await task;
        }
        finally
        {
            Complete();
        }
    }

    protected abstract void Start(CancellationToken cancelToken = default);
    protected abstract void Complete();
}
