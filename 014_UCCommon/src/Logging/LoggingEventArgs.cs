namespace UC.Common.Logging;

/// <summary>One log entry, as <see cref="Logger.Logging"/> hands it to the hosts.</summary>
public class LoggingEventArgs : EventArgs
{
    public LoggingEventArgs(Logger.Level level, string message)
    {
        Level = level;
        Message = message;
    }

    public Logger.Level Level { get; }

    public string Message { get; }
}
