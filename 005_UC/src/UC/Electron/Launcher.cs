/*
 * Reads a file path, optional arguments, a top-most flag and an elevation flag from a dynamic
 * request, then awaits the shared process launcher. Its boolean result comes back boxed as object;
 * any exception is logged and rethrown.
 */
using System;
using System.Threading.Tasks;
using UC.Common.Logging;

namespace UC.Electron
{
    public class Launcher
    {
        public async Task<object> LaunchApplication(dynamic input)
        {
            // This value prefixes every log line of this call so its start, result and error
            // entries can be matched.
            uint trace = Common.TraceToken.Newest;
            try
            {
                var filePath = (string)input.filePath;
                // A null arguments, topMost or runAsAdmin becomes null or false instead of a
                // failing cast; filePath has no such fallback.
                var arguments = input.arguments != null ? (string)input.arguments : null;
                var topMost = input.topMost != null ? (bool)input.topMost : false;
                var admin = input.runAsAdmin != null ? (bool)input.runAsAdmin : false;

                Logger.Info($"[{trace}]Launcher.LaunchApplication, path: {filePath}, args: {arguments}, topMost: {topMost}, admin: {admin}");

                bool success = await Common.ProcessLauncher.LaunchApplicationAsync(filePath, arguments, topMost, admin);

                Logger.Info($"[{trace}]Launcher.LaunchApplication success: {success}");

                return success;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]Launcher.LaunchApplication error: {ex}");
                // Rethrowing with a bare throw keeps the original stack trace for the caller.
                throw;
            }
        }
    }
}
