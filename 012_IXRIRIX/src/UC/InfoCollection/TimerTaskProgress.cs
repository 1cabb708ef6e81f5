using System.Diagnostics;
using Timer = System.Timers.Timer;

namespace UC.InfoCollection;

/// <summary>
/// Shares one 16 ms timer across all instances; progress follows 1 - e^(-t/expected) while running,
/// then climbs linearly to 1000 after Complete.
/// </summary>
internal class TimerTaskProgress : TaskProgress
{
    private static readonly Timer Timer;

    static TimerTaskProgress()
    {
        Timer = new Timer(TimeSpan.FromMilliseconds(16)) { AutoReset = true };
        Timer.Enabled = true;
    }

    private readonly TaskCompletionSource _endSource;
    private readonly Stopwatch _stopwatch;

    private TimeSpan _expectedTime;
    private TimeSpan? _completionTime = null;

    public TimerTaskProgress(TimeSpan expectedTime, double weight)
        : base(weight)
    {
        _expectedTime = expectedTime;
        _endSource = new TaskCompletionSource();
        _stopwatch = new Stopwatch();
    }

    /// <summary>
    /// The weight defaults to the expected duration in seconds, so longer steps count more in the
    /// combined progress.
    /// </summary>
    public TimerTaskProgress(TimeSpan expectedTime)
        : this(expectedTime, expectedTime.TotalSeconds)
    {
    }

    protected override void Start(CancellationToken cancelToken = default)
    {
        // A zero or negative expected time would break the curve's division, so the step finishes
        // immediately.
        if (_expectedTime <= TimeSpan.Zero)
        {
            Progress1000 = 1000;
            _endSource.TrySetResult();
            return;
        }

        _stopwatch.Start();
        Timer.Elapsed += OnTimerElapsed;
        // Marks that DisposeAsync must wait for the animation to reach 1000 or for cancellation.
        _hasWaited = true;

        cancelToken.Register(() =>
        {
            _endSource.TrySetResult();
            Timer.Elapsed -= OnTimerElapsed;
        });
    }

    protected override void Complete()
    {
        // Only the first completion time counts, so the final ramp starts from a fixed point.
        if (_completionTime != null)
        {
            return;
        }

        _completionTime = _stopwatch.Elapsed;
    }

    bool _hasWaited = false;

    public override async ValueTask DisposeAsync()
    {
        if (_hasWaited)
        {
            await _endSource.Task;
        }

        Progress1000 = 1000;
    }

    private void OnTimerElapsed(object? o, System.Timers.ElapsedEventArgs elapsedEventArgs)
    {
        TimeSpan now = _stopwatch.Elapsed;

        if (_completionTime is TimeSpan completionTime)
        {
            // a is the curve value when the work finished; with completion at one expected time, a
            // is about 0.632. p is the ramp rate per second, at least 0.1, so the rest takes at
            // most about 10 s.
            double a = 1 - Math.Exp(-completionTime / _expectedTime);
            double p = Math.Max(5 * Math.Exp(-completionTime / _expectedTime) / _expectedTime.TotalSeconds, 0.1);
            double b = (now - completionTime).TotalSeconds * p;
            // Ceiling is used here so the ramp can round up to exactly 1000 and end the wait.
            Progress1000 = (int)Math.Ceiling((a + b) * 1000.0);
        }
        else
        {
            Progress1000 = (int)Math.Floor((1 - Math.Exp(-now / _expectedTime)) * 1000.0);
        }

        // Once full, the handler detaches from the shared timer and releases anyone awaiting
        // DisposeAsync.
        if (Progress1000 == 1000)
        {
            _endSource.TrySetResult();
            Timer.Elapsed -= OnTimerElapsed;
        }
    }
}
