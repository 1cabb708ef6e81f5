/*
 * Collects the UI Automation control tree of windows that belong to chosen processes.
 * EnumWindowsCallback is shaped for native window enumeration: it receives a WindowEnumContext
 * through a GCHandle and records each qualifying window with its rectangle, monitor, visibility
 * and style bits. EnumerateControls turns one such WindowInfo into a ScanResult. It asks the
 * shared IUIAutomation object for the window's whole subtree in one cached request, then
 * GetControlsIteratively flattens that subtree into ControlInfo rows linked by level-index ids and
 * parent ids. The automation pointer is the only state kept across calls and is created lazily
 * under a lock. ScanPrimaryScreen and ScanAllScreens return their results through
 * EnumerateWindows.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Windows.Foundation;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.Graphics.Gdi;
using Windows.Win32.System.Variant;
using Windows.Win32.UI.Accessibility;
using Windows.Win32.UI.WindowsAndMessaging;
using WindowStyle = Windows.Win32.UI.WindowsAndMessaging.WINDOW_STYLE;
using WindowStyleEx = Windows.Win32.UI.WindowsAndMessaging.WINDOW_EX_STYLE;

namespace Byod.Services.TeamsDetection;

internal static partial class TeamsScanner
{
    /// <summary>
    /// Created on first use by GetUIAutomation and then reused by later calls. EnumerateControls
    /// releases its per-scan pointers but not this one.
    /// </summary>
    private static unsafe IUIAutomation* m_pUIAutomation = null;
    /// <summary>
    /// Guards only the creation of the pointer above; once it exists, reads skip the lock.
    /// </summary>
    private static readonly object m_lock = new();

    /// <summary>
    /// Double-checked creation: the outer null test avoids the lock once the object exists, and the
    /// inner test stops two threads that both saw null from each creating an instance. If creation
    /// fails, a COMException carries the HRESULT to the caller.
    /// </summary>
    private static unsafe IUIAutomation* GetUIAutomation()
    {
        if (m_pUIAutomation == null)
        {
            lock (m_lock)
            {
                if (m_pUIAutomation == null)
                {
                    HRESULT hr = CUIAutomation.CreateInstance(out m_pUIAutomation);
                    if (hr.Failed)
                    {
                        throw new COMException($"Failed to create UIAutomation instance", hr);
                    }
                }
            }
        }
        return m_pUIAutomation;
    }

    /// <summary>
    /// Reads from the element's cache, not the live element, so the property must have been added
    /// to the cache request in EnumerateControls. The method returns "-" for a null element, a
    /// failed read, a variant that isn't a BSTR, or a null BSTR.
    /// </summary>
    private static unsafe string GetCachedString(IUIAutomationElement* pElement, UIA_PROPERTY_ID propId)
    {
        if (pElement != null)
        {
            VARIANT value;
            if (pElement->GetCachedPropertyValue(propId, out value).Succeeded)
            {
                try
                {
                    var vt = value.Anonymous.Anonymous.vt;
                    if (vt == VARENUM.VT_BSTR)
                    {
                        // The managed string is made before the finally block runs, so clearing
                        // the VARIANT afterwards frees only the native copy.
                        return value.Anonymous.Anonymous.Anonymous.bstrVal.ToString() ?? "-";
                    }
                }
                finally
                {
                    PInvoke.VariantClear(&value);
                }
            }
        }
        return "-";
    }
    
    /// <summary>
    /// Walks the cached subtree depth first using an explicit stack instead of recursion, adding
    /// one ControlInfo per element in pre-order. Each popped pointer is released in the finally
    /// block. Ids pair the depth with a counter of all elements seen so far at that depth across
    /// the whole tree, not per parent. For example, the root is 0-0 and its children are 1-0 and
    /// 1-1; the two children of 1-0 become 2-0 and 2-1, and a child of 1-1 then gets 2-2.
    /// </summary>
    private static unsafe void GetControlsIteratively(IUIAutomationElement* rootElement, List<ControlInfo> controls)
    {
        if (rootElement == null) return;

        // Use a stack to store (element pointer, level, parentId)
        var stack = new Stack<(IntPtr, int, string?)>();
        // Track per-level sibling counters
        var levelCounters = new Dictionary<int, int>();
        // The loop releases every element it pops, the root included, so the root gets an extra
        // reference here and the caller's own reference stays valid.
        rootElement->AddRef();
        stack.Push(((IntPtr)rootElement, 0, null));

        while (stack.Count > 0)
        {
            var (ptr, level, parentId) = stack.Pop();
            var current = (IUIAutomationElement*)ptr;
            if (current == null) continue;

            try
            {
                // Calculate indexInLevel for this level
                if (!levelCounters.TryGetValue(level, out int idx))
                    idx = 0;
                // Keyed by depth only and never reset, which keeps every id unique within one
                // scan.
                levelCounters[level] = idx + 1;

                // Get property values via cached API
                string name = GetCachedString(current, UIA_PROPERTY_ID.UIA_NamePropertyId);
                string automationId = GetCachedString(current, UIA_PROPERTY_ID.UIA_AutomationIdPropertyId);
                string acceleratorKey = GetCachedString(current, UIA_PROPERTY_ID.UIA_AcceleratorKeyPropertyId);
                
                // Unlike the string reads, which fall back to "-", a failed control type read
                // aborts the scan with a COMException naming the element.
                HRESULT hr = current->get_CachedControlType(out UIA_CONTROLTYPE_ID controlType);
                if (hr.Failed)
                {
                    throw new COMException($"Failed to get cached control type (hr=0x{hr.Value:X8}, Level={level}, Name='{name}', AutomationId='{automationId}')", hr.Value);
                }

                // Read value from the cached ValuePattern interface
                string valueStr = "-";
                void* pValuePatternRaw = null;
                // The Value pattern also comes from the cache; on success this is an owned
                // interface pointer, which the finally block below releases.
                if (current->GetCachedPatternAs(UIA_PATTERN_ID.UIA_ValuePatternId,
                    in IUIAutomationValuePattern.IID_Guid, out pValuePatternRaw).Succeeded
                    && pValuePatternRaw != null)
                {
                    var pValuePattern = (IUIAutomationValuePattern*)pValuePatternRaw;
                    try
                    {
                        if (pValuePattern->get_CachedValue(out SysFreeStringSafeHandle valueHandle).Succeeded)
                        {
                            using (valueHandle)
                            {
                                // PtrToStringBSTR copies the text before the using block disposes
                                // the handle, and disposing frees the BSTR.
                                valueStr = Marshal.PtrToStringBSTR(valueHandle.DangerousGetHandle()) ?? "-";
                            }
                        }
                    }
                    catch { /* element may have been destroyed */ }
                    finally
                    {
                        pValuePattern->Release();
                    }
                }

                // Build unique id
                string id = $"{level}-{idx}";

                // Add to list
                controls.Add(new ControlInfo(
                    level, id, parentId, (int)controlType, automationId, name, valueStr, acceleratorKey
                ));

                // Get children (cached) and enumerate by index
                IUIAutomationElementArray* children = null;
                // Cached children are available only because the request uses subtree scope;
                // without it, only the root would be listed.
                if (current->GetCachedChildren(&children).Succeeded && children != null)
                {
                    try
                    {
                        int childCount = 0;
                        // childCount starts at 0, so if the length can't be read, the loop adds no
                        // children.
                        children->get_Length(out childCount);
                        // Pushing from last to first makes the first child pop first, so rows keep
                        // the children in tree order.
                        for (int i = childCount - 1; i >= 0; i--)
                        {
                            IUIAutomationElement* child = null;
                            if (children->GetElement(i, &child).Succeeded && child != null)
                            {
                                // The reference from GetElement passes to the stack and is
                                // released when the child is popped, so no AddRef is needed here.
                                stack.Push(((IntPtr)child, level + 1, id));
                            }
                        }
                    }
                    finally
                    {
                        children->Release();
                    }
                }
            }
            finally
            {
                current->Release();
            }
        }
    }

    /// <summary>
    /// Builds a cache request for name, control type, automation id, accelerator key and the Value
    /// pattern and value. It fetches the window's root with the whole subtree cached in one call,
    /// flattens the tree, and copies the window's metadata into the result.
    /// </summary>
    private static unsafe ScanResult EnumerateControls(WindowInfo window)
    {
        List<ControlInfo> controls = [];
        var pUIAutomation = GetUIAutomation();
        IUIAutomationElement* pRootElementTemp = null;
        IUIAutomationCacheRequest* pCacheRequest = null;

        HRESULT hr = HRESULT.S_OK;

        try
        {
            hr = pUIAutomation->CreateCacheRequest(&pCacheRequest);
            if (hr.Failed)
            {
                throw new COMException($"Failed to create CacheRequest", hr);
            }

            // The results of these setup calls are not checked one by one; a string property that
            // isn't cached later reads as "-", while an uncached control type makes
            // GetControlsIteratively throw.
            hr = pCacheRequest->AddProperty(UIA_PROPERTY_ID.UIA_NamePropertyId);
            hr = pCacheRequest->AddProperty(UIA_PROPERTY_ID.UIA_ControlTypePropertyId);
            hr = pCacheRequest->AddProperty(UIA_PROPERTY_ID.UIA_AutomationIdPropertyId);
            hr = pCacheRequest->AddProperty(UIA_PROPERTY_ID.UIA_AcceleratorKeyPropertyId);
            hr = pCacheRequest->AddPattern(UIA_PATTERN_ID.UIA_ValuePatternId);
            hr = pCacheRequest->AddProperty(UIA_PROPERTY_ID.UIA_ValueValuePropertyId);
            // Subtree scope caches the root and every descendant, so the traversal can use only
            // cached children and properties.
            hr = pCacheRequest->put_TreeScope(TreeScope.TreeScope_Subtree);

            hr = pUIAutomation->ElementFromHandleBuildCache((HWND)window.Hwnd, pCacheRequest, &pRootElementTemp);

            // A null root with a success code also counts as failure, so GetControlsIteratively
            // always gets a non-null element.
            if (hr.Failed || pRootElementTemp == null)
            {
                throw new COMException($"Failed to get root element from handle with cache", hr);
            }

            GetControlsIteratively(pRootElementTemp, controls);
        }
        finally
        {
            // Release in reverse order of creation.
            if (pRootElementTemp != null) { pRootElementTemp->Release(); }
            if (pCacheRequest != null) { pCacheRequest->Release(); }
        }

        // Hwnd becomes a plain nint and the styles their uint bits, so the result holds no CsWin32
        // handle or style types.
        return new()
        {
            Controls = controls,
            IsEnabled = window.IsEnabled,
            IsVisible = window.IsVisible,
            ProcessId = window.ProcessId,
            ProcessName = window.ProcessName,
            ScreenRect = window.ScreenRect,
            IsOnPrimaryScreen = window.IsOnPrimaryScreen,
            WindowRect = window.WindowRect,
            Hwnd = (nint)window.Hwnd.Value,
            Style = (uint)window.Style,
            ExtendedStyle = (uint)window.ExtendedStyle,
        };
    }

    /// <summary>
    /// UnmanagedCallersOnly with stdcall lets native code call this method through its address. It
    /// cannot capture state, so the context arrives through lParam as a GCHandle.
    /// </summary>
    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvStdcall)])]
    private static BOOL EnumWindowsCallback(HWND hwnd, LPARAM lParam)
    {
        var context = GCHandle.FromIntPtr((nint)lParam).Target as WindowEnumContext;
        if (context is null)
        {
            // Returning false stops the enumeration, because without the context there is nowhere
            // to add windows.
            return false;
        }

        // Resolve the window owner (process ID) before applying filters.
        _ = PInvoke.GetWindowThreadProcessId(hwnd, out uint processId);

        // Process filter: skip windows that do not belong to the requested process IDs.
        if (!context.TargetProcessIds.TryGetValue(processId, out string? processTypeName))
        {
            // Returning true keeps enumeration going; windows of other processes are skipped
            // silently.
            return true;
        }

        var isSuccess = PInvoke.GetWindowRect(hwnd, out RECT rect);
        if (!isSuccess)
        {
            return true;
        }

        var mi = new MONITORINFO();
        // With MONITOR_DEFAULTTONULL, a window that intersects no monitor fails here and is
        // skipped.
        if (GetWindowMonitorInfo(hwnd, ref mi) is false)
        {
            return true;
        }

        // The flag describes the monitor that shares the most area with the window, which is the
        // one MonitorFromWindow picks.
        var isPrimaryScreen = (mi.dwFlags & PInvoke.MONITORINFOF_PRIMARY) != 0;
        var isVisible = PInvoke.IsWindowVisible(hwnd);
        var isEnabled = PInvoke.IsWindowEnabled(hwnd);

        // GetWindowLong returns an int; casting through uint keeps the high style bits as flags
        // instead of a negative value.
        var style = (WindowStyle)(uint)PInvoke.GetWindowLong(hwnd, WINDOW_LONG_PTR_INDEX.GWL_STYLE);
        var exStyle = (WindowStyleEx)(uint)PInvoke.GetWindowLong(hwnd, WINDOW_LONG_PTR_INDEX.GWL_EXSTYLE);

        context.Windows.Add(new()
        {
            Hwnd = hwnd,
            IsEnabled = isEnabled,
            IsVisible = isVisible,
            ProcessId = processId,
            ProcessName = processTypeName,
            WindowRect = RectFromRECT(rect),
            ScreenRect = RectFromRECT(mi.rcMonitor),
            IsOnPrimaryScreen = isPrimaryScreen,
            Style = style,
            ExtendedStyle = exStyle,
        });

        return true;
    }

    /// <summary>
    /// Returns false when the window lies on no monitor or the info can't be read. cbSize must be
    /// set first, or GetMonitorInfo fails.
    /// </summary>
    private static unsafe bool GetWindowMonitorInfo(HWND hwnd, ref MONITORINFO mi)
    {
        var hMonitor = PInvoke.MonitorFromWindow(hwnd, MONITOR_FROM_FLAGS.MONITOR_DEFAULTTONULL);
        if (hMonitor == HMONITOR.Null)
        {
            return false;
        }

        mi.cbSize = (uint)sizeof(MONITORINFO);
        if (!PInvoke.GetMonitorInfo(hMonitor, ref mi))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Turns edges into an origin plus a size: left 100, top 50, right 740, bottom 530 gives x 100,
    /// y 50, width 640, height 480.
    /// </summary>
    private static Rect RectFromRECT(RECT rect) => new(
        x: rect.left,
        y: rect.top,
        width: rect.right - rect.left,
        height: rect.bottom - rect.top);


    /// <summary>
    /// Capture the scan result of the window on the primary screen.
    /// </summary>
    /// <returns>Return the scan result on the primary screen, otherwise, null.</returns>
    internal static ScanResult? ScanPrimaryScreen()
    {
        // FirstOrDefault gives null when no window qualifies; when several qualify, only the first
        // in the returned order is used.
        return EnumerateWindows(filterPrimary: true).FirstOrDefault();
    }

    internal static ReadOnlyCollection<ScanResult> ScanAllScreens()
    {
        return EnumerateWindows(filterPrimary: false);
    }
}

/// <summary>
/// Carries the status before and after a change plus two flags; every value is set once in the
/// constructor and has no setter.
/// </summary>
public class TeamsStatusChangedEventArgs : EventArgs
{
    public TeamsStatus OldStatus { get; }
    public TeamsStatus NewStatus { get; }
    public bool InMeeting { get; }
    public bool LocalSharing { get; }

    public TeamsStatusChangedEventArgs(TeamsStatus oldStatus, TeamsStatus newStatus, bool inMeeting, bool localSharing)
    {
        OldStatus = oldStatus;
        NewStatus = newStatus;
        InMeeting = inMeeting;
        LocalSharing = localSharing;
    }
}

/// <summary>
/// Holds per-scan state passed through the unmanaged <c>EnumWindowsCallback</c> via
/// <see cref="GCHandle"/> to bridge the C-style callback into managed collection building.
/// </summary>
internal sealed class WindowEnumContext
{
    /// <summary>
    /// Windows discovered during the current window enumeration.
    /// </summary>
    public List<WindowInfo> Windows { get; } = [];

    /// <summary>
    /// Maps each qualifying OS process ID to the canonical process type name
    /// (e.g. <c>ms-teams</c>, <c>ThirdParty</c>). Used for O(1) membership tests and
    /// to populate <see cref="WindowInfo.ProcessName"/> without a second lookup.
    /// </summary>
    public Dictionary<uint, string> TargetProcessIds { get; } = [];

}
