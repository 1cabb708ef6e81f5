// Stand-in for Cvte.IO.Log (the maker's logging library, not served by NuGet): a file and console logger.
// Entries go to <LogFolder>/yyyy-MM-dd.log and, when asked, to the console; before Init they are dropped.
namespace Cvte.IO;

public static class Log
{
    private static readonly object s_lock = new();
    private static LogInitInfo? s_info;

    public static void Init(LogInitInfo info)
    {
        ArgumentNullException.ThrowIfNull(info);
        if (!string.IsNullOrEmpty(info.LogFolder))
        {
            Directory.CreateDirectory(info.LogFolder);
        }

        lock (s_lock)
        {
            s_info = info;
        }
    }

    public static void Debug(string message) => Write("DEBUG", message);

    public static void Info(string message) => Write("INFO", message);

    public static void Warn(string message) => Write("WARN", message);

    public static void Error(string message) => Write("ERROR", message);

    public static void Fatal(string message) => Write("FATAL", message);

    /// <summary>The level for messages relayed from other components.</summary>
    public static void Poll(string message) => Write("POLL", message);

    private static void Write(string level, string message)
    {
        var now = DateTime.Now;
        var line = $"[{now:yyyy-MM-dd HH:mm:ss.fff}][{level}] {message}";
        lock (s_lock)
        {
            if (s_info == null)
            {
                return;
            }

            if (s_info.IsUseConsoleLog)
            {
                Console.WriteLine(line);
            }

            if (!string.IsNullOrEmpty(s_info.LogFolder))
            {
                File.AppendAllText(Path.Combine(s_info.LogFolder, $"{now:yyyy-MM-dd}.log"), line + Environment.NewLine);
            }
        }
    }
}
