using System.Runtime.CompilerServices;

namespace UC.Common.Logging;

/// <summary>
/// The SDK's logger. It writes nothing itself: every entry is raised through <see cref="Logging"/>,
/// and each host (Align.Service, Byod, the update tool, the Electron bridge) decides where it goes.
/// </summary>
public static class Logger
{
    /// <summary>The level of an entry, lowest first (hosts compare levels with &gt;=).</summary>
    public enum Level
    {
        Verbose,
        Debug,
        Info,
        Warn,
        Error,
        Fatal,
    }

    /// <summary>Raised for every entry, on the thread that logs it.</summary>
    public static event EventHandler<LoggingEventArgs>? Logging;

    public static void Trace(string message, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        => Write(Level.Verbose, message, file, member, line);

    public static void Debug(string message, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        => Write(Level.Debug, message, file, member, line);

    public static void Info(string message, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        => Write(Level.Info, message, file, member, line);

    public static void Warn(string message, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        => Write(Level.Warn, message, file, member, line);

    public static void Error(string message, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        => Write(Level.Error, message, file, member, line);

    public static void Fatal(string message, [CallerFilePath] string file = "", [CallerMemberName] string member = "", [CallerLineNumber] int line = 0)
        => Write(Level.Fatal, message, file, member, line);

    private static void Write(Level level, string message, string file, string member, int line)
    {
        // The caller's file may be a Windows build path, so both separators end a folder name.
        string fileName = file[(file.LastIndexOfAny(['\\', '/']) + 1)..];
        if (fileName.EndsWith(".cs", StringComparison.OrdinalIgnoreCase))
        {
            fileName = fileName[..^3];
        }
        Logging?.Invoke(null, new LoggingEventArgs(level, $"[{fileName}.{member}:{line}] {message}"));
    }
}
