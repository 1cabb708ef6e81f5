using System.Runtime.InteropServices;
using UC.Common.Logging;
using Windows.Win32;

namespace UC.Common;

/// <summary>The users of the Windows sessions (Remote Desktop Services API).</summary>
public static class SessionHelper
{
    private const uint NoActiveSession = 0xFFFFFFFF;

    /// <summary>The user name of a session, or null when it has no user or cannot be queried.</summary>
    public static unsafe string? GetSessionUserName(uint sessionId)
    {
        if (!PInvoke.WTSQuerySessionInformation(IntPtr.Zero, sessionId, WTS_INFO_CLASS.WTSUserName, out var buffer, out _))
        {
            return null;
        }
        try
        {
            var name = Marshal.PtrToStringUni(buffer);
            return string.IsNullOrEmpty(name) ? null : name;
        }
        finally
        {
            PInvoke.WTSFreeMemory(buffer);
        }
    }

    /// <summary>The user of the session attached to the console, or null when none is.</summary>
    public static string? GetCurrentActiveUserName()
    {
        try
        {
            var sessionId = PInvoke.WTSGetActiveConsoleSessionId();
            return sessionId == NoActiveSession ? null : GetSessionUserName(sessionId);
        }
        catch (Exception ex)
        {
            Logger.Error($"Get the active session's user failed: {ex.Message}");
            return null;
        }
    }
}
