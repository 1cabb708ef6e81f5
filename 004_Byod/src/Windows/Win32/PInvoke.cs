// Hand-written in the style of the CsWin32 output (the generator is not served here): the Win32
// functions the Byod code calls.
using global::System;
using global::System.Runtime.InteropServices;
using Windows.Win32.Foundation;
using Windows.Win32.Graphics.Gdi;
using Windows.Win32.System.Com;
using Windows.Win32.System.Variant;
using Windows.Win32.UI.WindowsAndMessaging;

namespace Windows.Win32
{
    internal static unsafe partial class PInvoke
    {
        internal const uint MONITORINFOF_PRIMARY = 1U;

        [DllImport("OLE32.dll", ExactSpelling = true)]
        internal static extern HRESULT CoCreateInstance(Guid* rclsid, IUnknown* pUnkOuter, CLSCTX dwClsContext, Guid* riid, void** ppv);

        internal static HRESULT CoCreateInstance<T>(in Guid rclsid, IUnknown* pUnkOuter, CLSCTX dwClsContext, out T* ppv)
            where T : unmanaged
        {
            HRESULT hr;
            Guid iid = typeof(T).GUID;
            void* o;
            fixed (Guid* rclsidLocal = &rclsid)
            {
                hr = CoCreateInstance(rclsidLocal, pUnkOuter, dwClsContext, &iid, &o);
            }
            ppv = (T*)o;
            return hr;
        }

        [DllImport("OLEAUT32.dll", ExactSpelling = true)]
        internal static extern HRESULT VariantClear(VARIANT* pvarg);

        [DllImport("USER32.dll", ExactSpelling = true, EntryPoint = "EnumDisplayDevicesW", CharSet = CharSet.Unicode)]
        private static extern BOOL EnumDisplayDevices(char* lpDevice, uint iDevNum, DISPLAY_DEVICEW* lpDisplayDevice, uint dwFlags);

        internal static BOOL EnumDisplayDevices(string? lpDevice, uint iDevNum, ref DISPLAY_DEVICEW lpDisplayDevice, uint dwFlags)
        {
            // cb must hold the structure size, or the call fails.
            lpDisplayDevice.cb = (uint)sizeof(DISPLAY_DEVICEW);
            fixed (char* lpDeviceLocal = lpDevice)
            fixed (DISPLAY_DEVICEW* lpDisplayDeviceLocal = &lpDisplayDevice)
            {
                return EnumDisplayDevices(lpDeviceLocal, iDevNum, lpDisplayDeviceLocal, dwFlags);
            }
        }

        [DllImport("USER32.dll", ExactSpelling = true, EntryPoint = "GetMonitorInfoW", SetLastError = true)]
        private static extern BOOL GetMonitorInfo(HMONITOR hMonitor, MONITORINFO* lpmi);

        internal static BOOL GetMonitorInfo(HMONITOR hMonitor, ref MONITORINFO lpmi)
        {
            fixed (MONITORINFO* lpmiLocal = &lpmi)
            {
                return GetMonitorInfo(hMonitor, lpmiLocal);
            }
        }

        [DllImport("USER32.dll", ExactSpelling = true)]
        internal static extern HMONITOR MonitorFromWindow(HWND hwnd, MONITOR_FROM_FLAGS dwFlags);

        [DllImport("USER32.dll", ExactSpelling = true, EntryPoint = "GetWindowLongW", SetLastError = true)]
        internal static extern int GetWindowLong(HWND hWnd, WINDOW_LONG_PTR_INDEX nIndex);

        [DllImport("USER32.dll", ExactSpelling = true, EntryPoint = "SetWindowLongW", SetLastError = true)]
        internal static extern int SetWindowLong(HWND hWnd, WINDOW_LONG_PTR_INDEX nIndex, int dwNewLong);

        [DllImport("USER32.dll", ExactSpelling = true, SetLastError = true)]
        private static extern BOOL GetWindowRect(HWND hWnd, RECT* lpRect);

        internal static BOOL GetWindowRect(HWND hWnd, out RECT lpRect)
        {
            fixed (RECT* lpRectLocal = &lpRect)
            {
                return GetWindowRect(hWnd, lpRectLocal);
            }
        }

        [DllImport("USER32.dll", ExactSpelling = true, SetLastError = true)]
        private static extern uint GetWindowThreadProcessId(HWND hWnd, uint* lpdwProcessId);

        internal static uint GetWindowThreadProcessId(HWND hWnd, out uint lpdwProcessId)
        {
            fixed (uint* lpdwProcessIdLocal = &lpdwProcessId)
            {
                return GetWindowThreadProcessId(hWnd, lpdwProcessIdLocal);
            }
        }

        [DllImport("USER32.dll", ExactSpelling = true)]
        internal static extern BOOL IsWindowVisible(HWND hWnd);

        [DllImport("USER32.dll", ExactSpelling = true)]
        internal static extern BOOL IsWindowEnabled(HWND hWnd);

        [DllImport("USER32.dll", ExactSpelling = true, SetLastError = true)]
        internal static extern BOOL SetWindowPos(HWND hWnd, HWND hWndInsertAfter, int X, int Y, int cx, int cy, SET_WINDOW_POS_FLAGS uFlags);

        [DllImport("USER32.dll", ExactSpelling = true, EntryPoint = "GetClassNameW", SetLastError = true)]
        internal static extern int GetClassName(HWND hWnd, PWSTR lpClassName, int nMaxCount);

        [DllImport("USER32.dll", ExactSpelling = true, SetLastError = true)]
        internal static extern BOOL EnumWindows(delegate* unmanaged[Stdcall]<HWND, LPARAM, BOOL> lpEnumFunc, LPARAM lParam);
    }
}
