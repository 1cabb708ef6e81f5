namespace UC.Common;

/// <summary>Ids that tie the log lines of one call together.</summary>
public static class TraceToken
{
    private static int s_last;

    /// <summary>A new id on every read, one higher than the last.</summary>
    public static uint Newest => unchecked((uint)Interlocked.Increment(ref s_last));
}
