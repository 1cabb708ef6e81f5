using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Windows.Win32;
using Windows.Win32.Foundation;

namespace Byod.Services.TeamsDetection;

internal static partial class TeamsScanner
{
    /// <summary>
    /// Enumerates the top-level windows of the target processes whose class is the app's hosting
    /// window (on the primary screen only when asked), then reads each window's controls.
    /// </summary>
    private static unsafe ReadOnlyCollection<ScanResult> EnumerateWindows(bool filterPrimary)
    {
        var context = new WindowEnumContext();
        foreach (var processName in TeamsConstants.TargetProcessNames)
        {
            foreach (var process in Process.GetProcessesByName(processName))
            {
                using (process)
                {
                    context.TargetProcessIds[(uint)process.Id] = processName;
                }
            }
        }

        // The callback finds the context again through this handle; it must stay alive until
        // EnumWindows returns.
        var handle = GCHandle.Alloc(context);
        try
        {
            PInvoke.EnumWindows(&EnumWindowsCallback, (LPARAM)GCHandle.ToIntPtr(handle));
        }
        finally
        {
            handle.Free();
        }

        List<ScanResult> results = [];
        foreach (var window in context.Windows)
        {
            if (filterPrimary && !window.IsOnPrimaryScreen)
            {
                continue;
            }

            if (GetClassName(window.Hwnd) != TeamsConstants.WindowClassName)
            {
                continue;
            }

            results.Add(EnumerateControls(window));
        }

        return results.AsReadOnly();
    }

    private static unsafe string GetClassName(HWND hwnd)
    {
        // Window class names are at most 256 characters.
        char* buffer = stackalloc char[257];
        int length = PInvoke.GetClassName(hwnd, buffer, 257);
        return new string(buffer, 0, Math.Max(length, 0));
    }
}
