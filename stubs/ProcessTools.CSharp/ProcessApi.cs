// Stand-in for ProcessTools.CSharp.ProcessApi (the maker's library that starts a process in the logged-in user's
// session, not served by NuGet). The session and token switch is Windows-only; here the process is started with
// System.Diagnostics.Process under the current user, and each step is reported through the log callback.
// The last bool of the Start methods is false at every call site; its meaning is not known, so it is unused here.
using System.Diagnostics;

namespace ProcessTools.CSharp;

public static class ProcessApi
{
    private static Action<string>? s_logCallback;

    public static void SetLogCallback(Action<string> callback)
    {
        s_logCallback = callback;
    }

    /// <summary>Starts the process in the logged-in user's session.</summary>
    public static bool StartProcessAsLoginUser(string path, string? args, bool uiAccess, bool flag)
    {
        return Start(path, args, uiAccess, "login user");
    }

    /// <summary>Starts the process elevated in the logged-in user's session.</summary>
    public static bool StartProcessAsAdmin(string path, string? args, bool uiAccess, bool flag)
    {
        return Start(path, args, uiAccess, "admin");
    }

    private static bool Start(string path, string? args, bool uiAccess, string account)
    {
        s_logCallback?.Invoke($"Start process as {account}: {path} {args}, uiAccess: {uiAccess}");
        try
        {
            using var process = Process.Start(new ProcessStartInfo(path, args ?? "") { UseShellExecute = false });
            if (process == null)
            {
                s_logCallback?.Invoke($"Start process failed: {path}");
                return false;
            }

            s_logCallback?.Invoke($"Process started, pid: {process.Id}");
            return true;
        }
        catch (Exception ex)
        {
            s_logCallback?.Invoke($"Start process error: {ex.Message}");
            return false;
        }
    }
}
