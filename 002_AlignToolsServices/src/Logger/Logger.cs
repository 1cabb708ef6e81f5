using Cvte.IO;
using System.Runtime.CompilerServices;

namespace Align.Tools.Logger;

public static class Logger
{
    public static void Init(LogInitInfo info)
    {
        // Must run before any other call here so that messages reach the configured log.
        Log.Init(info);
    }

    public static void Info(string message, [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0)
    {
        Log.Info(FormatMessage(message, memberName, filePath, lineNumber));
    }

    public static void Warn(string message, [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0)
    {
        Log.Warn(FormatMessage(message, memberName, filePath, lineNumber));
    }

    public static void Error(string message, [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0)
    {
        Log.Error(FormatMessage(message, memberName, filePath, lineNumber));
    }

    /// <summary>
    /// Poll is the level of the repeated waiting messages.
    /// </summary>
    public static void Poll(string message, [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0)
    {
        Log.Poll(FormatMessage(message, memberName, filePath, lineNumber));
    }

    private static string FormatMessage(string message, string memberName, string filePath, int lineNumber)
    {
        var timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
        return $"[{timestamp}][{Path.GetFileName(filePath)}-{memberName}:{lineNumber}] {message}";
    }
}
