/*
 * Static logging facade that forwards each message to the imported Log class at one of five levels
 * (Debug, Info, Warn, Error, Poll), after prefixing it with a local timestamp and the caller's
 * file name, member name and line number. Init passes its setup object straight through to
 * Log.Init.
 */
using Cvte.IO;
using System.Runtime.CompilerServices;

namespace ELNEBEXUnifyUpdateTool.Logger
{
    public static class Logger
    {
        public static void Init(LogInitInfo info)
        {
            Log.Init(info);
        }

        /// <summary>
        /// The caller-info attributes make the compiler fill memberName, filePath and lineNumber
        /// from the call site, so callers normally pass only the message.
        /// </summary>
        public static void Debug(string message, [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0)
        {
            Log.Debug(FormatMessage(message, memberName, filePath, lineNumber));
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

        public static void Poll(string message, [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0)
        {
            Log.Poll(FormatMessage(message, memberName, filePath, lineNumber));
        }

        private static string FormatMessage(string message, string memberName, string filePath, int lineNumber)
        {
            var timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            // Path.GetFileName keeps only the last path segment, so the full source path never
            // reaches the log.
            var fileName = Path.GetFileName(filePath);
            return $"[{timestamp}][{fileName}-{memberName}:{lineNumber}] {message}";
        }
    }
}
