using System.Collections.Concurrent;
using System.Reactive;

namespace UC.InfoCollection;

/// <summary>
/// Runs queued delegates one at a time in enqueue order; each caller gets a task that finishes with
/// its own result or exception.
/// </summary>
internal sealed class TaskDispatcher : IDisposable, IAsyncDisposable
{
    private readonly CancellationTokenSource _cancellationTokenSource = new();
    private readonly SemaphoreSlim _semaphore = new(1, 1);
    private readonly ConcurrentQueue<Func<Task>> _taskQueue = new();
    private bool _disposed;

    public bool IsProcessing { get; private set; } = false;

    public async ValueTask DisposeAsync()
    {
        if (!_disposed)
        {
            // Cancelling stops the loop before the next queued item; items still queued are not
            // run and their tasks never complete.
            await _cancellationTokenSource.CancelAsync();
            _cancellationTokenSource.Dispose();
            _semaphore.Dispose();
            _disposed = true;
        }
    }

    public void Dispose()
    {
        if (!_disposed)
        {
            _cancellationTokenSource.Cancel();
            _cancellationTokenSource.Dispose();
            _semaphore.Dispose();
            _disposed = true;
        }
    }

    public Task InvokeAsync(Action action)
    {
        ArgumentNullException.ThrowIfNull(action, nameof(action));
        return InvokeAsync(() =>
        {
            action();
            return Task.FromResult(Unit.Default);
        });
    }

    public Task InvokeAsync(Func<Task> asyncAction)
    {
        ArgumentNullException.ThrowIfNull(asyncAction, nameof(asyncAction));
        return InvokeAsync(async () =>
        {
            await asyncAction().ConfigureAwait(false);
            return Unit.Default;
        });
    }

    public Task<TResult> InvokeAsync<TResult>(Func<TResult> function)
    {
        if (function == null)
        {
            throw new ArgumentNullException(nameof(function));
        }

        return InvokeAsync(() =>
        {
            return Task.FromResult(function());
        });
    }
    public Task<TResult> InvokeAsync<TResult>(Func<Task<TResult>> asyncFunction)
    {
        ArgumentNullException.ThrowIfNull(asyncFunction, nameof(asyncFunction));
        // Calls after dispose are rejected before anything is queued.
        if (_disposed)
        {
            throw new ObjectDisposedException(nameof(TaskDispatcher));
        }

        // Continuations run asynchronously, so a caller's code after its await does not run inside
        // the processing loop and block later items.
        var tcs = new TaskCompletionSource<TResult>(TaskCreationOptions.RunContinuationsAsynchronously);

        _taskQueue.Enqueue(async () =>
        {
            try
            {
                TResult result = await asyncFunction().ConfigureAwait(false);
                tcs.TrySetResult(result);
            }
            catch (Exception ex)
            {
                tcs.TrySetException(ex);
            }
        });

        // Not awaited, so the call returns at once; if a loop is already running, it picks up this
        // item.
        ProcessQueueAsync().ConfigureAwait(false); // 触发任务处理

        return tcs.Task;
    }

    private async Task ProcessQueueAsync()
    {
        // 确保线程独占
        if (IsProcessing)
        {
            return;
        }

        // A zero timeout lets only one loop run; other callers return at once because the running
        // loop drains the queue.
        if (!await _semaphore.WaitAsync(0).ConfigureAwait(false))
        {
            return;
        }

        try
        {
            IsProcessing = true;

            while (!_taskQueue.IsEmpty)
            {
                if (_cancellationTokenSource.IsCancellationRequested)
                {
                    break; // 如果任务被取消，停止处理队列
                }

                if (_taskQueue.TryDequeue(out var action))
                {
                    await action().ConfigureAwait(false);
                }
            }
        }
        finally
        {
            IsProcessing = false;
            _semaphore.Release();
        }

        // An item queued after the loop found the queue empty, but before the release above, saw
        // the loop still running and returned; it is picked up here.
        if (!_taskQueue.IsEmpty && !_cancellationTokenSource.IsCancellationRequested)
        {
            await ProcessQueueAsync().ConfigureAwait(false);
        }
    }
}
