namespace UC.InfoCollection.Tests;

/// <summary>
/// Records each report at once, in order (Progress&lt;T&gt; posts them later).
/// </summary>
internal sealed class SynchronousProgress(List<double> reports) : IProgress<double>
{
    public void Report(double value)
    {
        lock (reports)
        {
            reports.Add(value);
        }
    }
}
