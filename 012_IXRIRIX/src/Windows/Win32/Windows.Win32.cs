#pragma warning disable CS0109 // Member does not hide an inherited member; new keyword is not required

#pragma warning disable CA1806 // Do not ignore method results
#pragma warning disable CA1810 // Initialize reference type static fields inline
#pragma warning disable CA1822 // Mark members as static
#pragma warning disable CA1823 // Avoid unused private fields
#pragma warning disable CA1825 // Avoid zero-length array allocations
#pragma warning disable CA1866 // Use char overload
#pragma warning disable CA2201 // Do not throw reserved exception types
#pragma warning disable CA2208 // Instantiate argument exceptions correctly
#pragma warning disable CA2211 // Non-constant fields should not be visible
#pragma warning disable CS1574 // XML comment has cref attribute that could not be resolved
#pragma warning disable CS8500 // This takes the address of, gets the size of, or declares a pointer to a managed type

using global::System.Runtime.InteropServices;

namespace Windows.Win32;

/// <summary>
///   Represents native methods, constants, structures, and enumerations.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal static class PInvoke
{
    /// <summary>
    /// Brace-wrapped text form of the same identifier that GUID_DEVINTERFACE_PWM_CONTROLLER builds
    /// from numeric fields at the end of the class. Nothing links the two, so a change to one must
    /// be repeated in the other. Because it is const, its text is copied into each call site at
    /// compile time.
    /// </summary>
    internal const string GUID_DEVINTERFACE_PWM_CONTROLLER_WSZ = "{60824B4C-EED1-4C9C-B49C-1B961461A819}";

    /// <summary>
    /// ExactSpelling makes the runtime look up only this export name, without trying A or W
    /// suffixed variants. The System32 search path limits where the loader looks for the DLL.
    /// SupportedOSPlatform makes the platform analyzer flag call sites that lack a Windows 8.1
    /// version check. The HRESULT is negative on failure.
    /// </summary>
    [DllImport("api-ms-win-shcore-scaling-l1-1-1.dll", ExactSpelling = true)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows8.1")]
    internal static extern unsafe global::Windows.Win32.Foundation.HRESULT GetDpiForMonitor(global::Windows.Win32.Graphics.Gdi.HMONITOR hmonitor, global::Windows.Win32.UI.HiDpi.MONITOR_DPI_TYPE dpiType, uint* dpiX, uint* dpiY);

    /// <summary>
    /// EntryPoint binds to the wide-character export GetVersionExW while keeping the managed name
    /// without the suffix. SetLastError = true makes the runtime save the thread's last error right
    /// after the call, so Marshal.GetLastWin32Error describes this call when the BOOL result is
    /// zero.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "GetVersionExW", ExactSpelling = true, SetLastError = true)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows5.0")]
    internal static extern unsafe global::Windows.Win32.Foundation.BOOL GetVersionEx(global::Windows.Win32.System.SystemInformation.OSVERSIONINFOW* lpVersionInformation);

    /// <summary>
    /// Has no SetLastError, so after a zero result Marshal.GetLastWin32Error still returns the
    /// value saved by an earlier call, not one from this call.
    /// </summary>
    [DllImport("KERNEL32.dll", ExactSpelling = true)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows6.0.6000")]
    internal static extern unsafe global::Windows.Win32.Foundation.BOOL GetProductInfo(uint dwOSMajorVersion, uint dwOSMinorVersion, uint dwSpMajorVersion, uint dwSpMinorVersion, global::Windows.Win32.System.SystemInformation.OS_PRODUCT_TYPE* pdwReturnedProductType);

    /// <summary>
    /// Takes a raw HANDLE rather than a SafeHandle, so the caller owns the handle and must not use
    /// it again once this returns nonzero. SetLastError captures the failure reason when it returns
    /// zero.
    /// </summary>
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows5.0")]
    [DllImport("KERNEL32.dll", ExactSpelling = true, SetLastError = true)]
    internal static extern global::Windows.Win32.Foundation.BOOL CloseHandle(global::Windows.Win32.Foundation.HANDLE hObject);

    /// <summary>
    /// The native side calls the MONITORENUMPROC delegate synchronously, once for each monitor it
    /// enumerates, before EnumDisplayMonitors returns. It passes dwData unchanged to every call, so
    /// the caller can route its own context to the callback. MarshalAs FunctionPtr hands the
    /// delegate over as a native function pointer. Because the delegate is an argument of this
    /// call, it stays reachable for the whole enumeration.
    /// </summary>
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows5.0")]
    [DllImport("USER32.dll", ExactSpelling = true)]
    internal static extern unsafe global::Windows.Win32.Foundation.BOOL EnumDisplayMonitors([global::System.Runtime.InteropServices.Optional] global::Windows.Win32.Graphics.Gdi.HDC hdc, [global::System.Runtime.InteropServices.Optional] global::Windows.Win32.Foundation.RECT* lprcClip, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.FunctionPtr)] global::Windows.Win32.Graphics.Gdi.MONITORENUMPROC lpfnEnum, global::Windows.Win32.Foundation.LPARAM dwData);

    /// <summary>
    /// Binds to EnumDisplaySettingsExW. iModeNum is either a mode index counted from zero or one of
    /// the enum's special values. A caller listing every mode raises the index until the result is
    /// zero. The dmSize field of the DEVMODEW must be set before the call.
    /// </summary>
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows5.0")]
    [DllImport("USER32.dll", EntryPoint = "EnumDisplaySettingsExW", ExactSpelling = true)]
    internal static extern unsafe global::Windows.Win32.Foundation.BOOL EnumDisplaySettingsEx([global::System.Runtime.InteropServices.Optional] global::Windows.Win32.Foundation.PCWSTR lpszDeviceName, global::Windows.Win32.Graphics.Gdi.ENUM_DISPLAY_SETTINGS_MODE iModeNum, global::Windows.Win32.Graphics.Gdi.DEVMODEW* lpDevMode, global::Windows.Win32.Graphics.Gdi.ENUM_DISPLAY_SETTINGS_FLAGS dwFlags);

    /// <summary>
    /// Binds to GetMonitorInfoW. The cbSize field of the MONITORINFO must hold the structure's size
    /// before the call, because the native side reads it to decide how much to fill in.
    /// </summary>
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows5.0")]
    [DllImport("USER32.dll", EntryPoint = "GetMonitorInfoW", ExactSpelling = true)]
    internal static extern unsafe global::Windows.Win32.Foundation.BOOL GetMonitorInfo(global::Windows.Win32.Graphics.Gdi.HMONITOR hMonitor, global::Windows.Win32.Graphics.Gdi.MONITORINFO* lpmi);

    /// <summary>
    /// The WLAN functions return a Win32 error code directly, with zero meaning success, instead of
    /// a BOOL plus last error. That is why none of them sets SetLastError. phClientHandle receives
    /// the session handle that the other Wlan calls take.
    /// </summary>
    [DllImport("wlanapi.dll", ExactSpelling = true)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows6.0.6000")]
    internal static extern unsafe uint WlanOpenHandle(uint dwClientVersion, [global::System.Runtime.InteropServices.Optional] void* pReserved, uint* pdwNegotiatedVersion, global::Windows.Win32.Foundation.HANDLE* phClientHandle);

    /// <summary>
    /// On success, ppInterfaceList receives a pointer to a list allocated by the WLAN API. The
    /// garbage collector does not track that memory. It is read through the pointer and must be
    /// returned with the WLAN API's own free routine.
    /// </summary>
    [DllImport("wlanapi.dll", ExactSpelling = true)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows6.0.6000")]
    internal static extern unsafe uint WlanEnumInterfaces(global::Windows.Win32.Foundation.HANDLE hClientHandle, [global::System.Runtime.InteropServices.Optional] void* pReserved, global::Windows.Win32.NetworkManagement.WiFi.WLAN_INTERFACE_INFO_LIST** ppInterfaceList);

    /// <summary>
    /// pInterfaceGuid picks one adapter, normally taken from the list that WlanEnumInterfaces
    /// returns. ppWlanBssList receives another block allocated by the WLAN API, with the same
    /// ownership as the interface list.
    /// </summary>
    [DllImport("wlanapi.dll", ExactSpelling = true)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows6.0.6000")]
    internal static extern unsafe uint WlanGetNetworkBssList(global::Windows.Win32.Foundation.HANDLE hClientHandle, global::System.Guid* pInterfaceGuid, [global::System.Runtime.InteropServices.Optional] global::Windows.Win32.NetworkManagement.WiFi.DOT11_SSID* pDot11Ssid, global::Windows.Win32.NetworkManagement.WiFi.DOT11_BSS_TYPE dot11BssType, global::Windows.Win32.Foundation.BOOL bSecurityEnabled, [global::System.Runtime.InteropServices.Optional] void* pReserved, global::Windows.Win32.NetworkManagement.WiFi.WLAN_BSS_LIST** ppWlanBssList);

    /// <summary>
    /// Ends the session opened by WlanOpenHandle. After it returns, the handle value must not be
    /// passed to other Wlan calls.
    /// </summary>
    [DllImport("wlanapi.dll", ExactSpelling = true)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows6.0.6000")]
    internal static extern unsafe uint WlanCloseHandle(global::Windows.Win32.Foundation.HANDLE hClientHandle, [global::System.Runtime.InteropServices.Optional] void* pReserved);

    /// <summary>
    ///   This function returns the display resolution of the specified monitor.
    /// </summary>
    /// <param name="hmonitor">
    ///   <para>Type: <strong>HMONITOR</strong></para>
    ///   <para>The monitor to query.</para>
    /// </param>
    /// <param name="dpiType">
    ///   <para>Type: <strong>MONITOR_DPI_TYPE</strong></para>
    ///   <para>The type of DPI being queried. Possible values are from the MONITOR_DPI_TYPE enumeration.</para>
    /// </param>
    /// <param name="dpiX">
    ///   <para>Type: <strong>UINT*</strong></para>
    ///   <para>The value of the DPI along the X axis. This value always refers to the horizontal edge, even when the screen is rotated.</para>
    /// </param>
    /// <param name="dpiY">
    ///   <para>Type: <strong>UINT*</strong></para>
    ///   <para>The value of the DPI along the Y axis. This value always refers to the vertical edge, even when the screen is rotated.</para>
    /// </param>
    /// <returns>
    ///   <para>Type: <strong>HRESULT</strong></para>
    ///   <para>Returns S_OK on success. Otherwise, returns one of the following error codes. This is not a complete list.</para>
    ///   <para> <table> <thead> <tr> <th>Return code</th> <th>Description</th> </tr> </thead> <tbody> <tr> <td width="40%">
    ///   <dl> <dt>E_INVALIDARG</dt> </dl> </td> <td width="60%"> The value of monitor or dpiType is invalid. </td> </tr> </tbody> </table> </para>
    /// </returns>
    /// <seealso href="https://learn.microsoft.com/windows/win32/api/ShellScalingAPI/nf-shellscalingapi-getdpiformonitor">Learn more about this API from <c>Shellscalingapi.h</c></seealso>
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows8.1")]
    [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
    internal static unsafe global::Windows.Win32.Foundation.HRESULT GetDpiForMonitor(global::Windows.Win32.Graphics.Gdi.HMONITOR hmonitor, global::Windows.Win32.UI.HiDpi.MONITOR_DPI_TYPE dpiType, out uint dpiX, out uint dpiY)
    {
        // The fixed statements pin the caller's out variables, so the garbage collector cannot
        // move them while native code writes through the pointers. The pin lasts only for this
        // block, and the order of the two statements has no effect.
        fixed (uint* dpiYLocal = &dpiY)
        fixed (uint* dpiXLocal = &dpiX)
        {
            // Forwards to the pointer extern, which overload resolution selects because the
            // arguments are uint*. Callers should check the HRESULT before trusting dpiX and dpiY.
            return GetDpiForMonitor(hmonitor, dpiType, dpiXLocal, dpiYLocal);
        }
    }

    /// <summary>
    /// Takes ref rather than out because the native function reads the structure's size field
    /// before filling in the rest, so the caller must set that field first.
    /// </summary>
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows5.0")]
    [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
    internal static unsafe global::Windows.Win32.Foundation.BOOL GetVersionEx(ref global::Windows.Win32.System.SystemInformation.OSVERSIONINFOW lpVersionInformation)
    {
        // Pins the caller's structure, so its address stays valid while the native call writes the
        // version fields into it.
        fixed (global::Windows.Win32.System.SystemInformation.OSVERSIONINFOW* lpVersionInformationLocal = &lpVersionInformation)
        {
            // Returns the native BOOL unchanged: nonzero means success, and after a zero result
            // Marshal.GetLastWin32Error gives the reason.
            return GetVersionEx(lpVersionInformationLocal);
        }
    }

    /// <summary>
    ///   Gets product type.
    /// </summary>
    /// <param name="dwOSMajorVersion">
    ///   <para>Type: <strong>DWORD</strong></para>
    ///   <para>The major version of the operating system.</para>
    /// </param>
    /// <param name="dwOSMinorVersion">
    ///   <para>Type: <strong>DWORD</strong></para>
    ///   <para>The minor version of the operating system.</para>
    /// </param>
    /// <param name="dwSpMajorVersion">
    ///   <para>Type: <strong>DWORD</strong></para>
    ///   <para>The major version of the service pack. If the operating system has no service packs installed, this parameter is zero.</para>
    /// </param>
    /// <param name="dwSpMinorVersion">
    ///   <para>Type: <strong>DWORD</strong></para>
    ///   <para>The minor version of the service pack. If the operating system has no service packs installed, this parameter is zero.</para>
    /// </param>
    /// <param name="pdwReturnedProductType">
    ///   <para>Type: <strong>PDWORD</strong></para>
    ///   <para>A pointer to a variable that the function sets to one of the values listed in the next section to identify the product type.</para>
    /// </param>
    /// <seealso href="https://learn.microsoft.com/windows/win32/api/winbase/nf-winbase-getproductinfo">Learn more about this API from <c>Winbase.h</c></seealso>
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows6.0.6000")]
    [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
    internal static unsafe global::Windows.Win32.Foundation.BOOL GetProductInfo(uint dwOSMajorVersion, uint dwOSMinorVersion, uint dwSpMajorVersion, uint dwSpMinorVersion, out global::Windows.Win32.System.SystemInformation.OS_PRODUCT_TYPE pdwReturnedProductType)
    {
        // Pins the out enum, so the native function can store the product type directly in the
        // caller's variable.
        fixed (global::Windows.Win32.System.SystemInformation.OS_PRODUCT_TYPE* pdwReturnedProductTypeLocal = &pdwReturnedProductType)
        {
            // The out value is meaningful only when the returned BOOL is nonzero.
            return GetProductInfo(dwOSMajorVersion, dwOSMinorVersion, dwSpMajorVersion, dwSpMinorVersion, pdwReturnedProductTypeLocal);
        }
    }

    /// <summary>
    /// Accepts a managed string in place of PCWSTR. Passing null is allowed, matching the Optional
    /// native parameter.
    /// </summary>
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows5.0")]
    [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
    internal static unsafe global::Windows.Win32.Foundation.BOOL EnumDisplaySettingsEx([global::System.Runtime.InteropServices.Optional] string lpszDeviceName, global::Windows.Win32.Graphics.Gdi.ENUM_DISPLAY_SETTINGS_MODE iModeNum, ref global::Windows.Win32.Graphics.Gdi.DEVMODEW lpDevMode, global::Windows.Win32.Graphics.Gdi.ENUM_DISPLAY_SETTINGS_FLAGS dwFlags)
    {
        // Fixed on a string pins it and points at its first character, and .NET keeps a
        // terminating null character after the content, so the pointer is a valid wide C string.
        // Fixed on a null string yields a null pointer instead of throwing, so a null name reaches
        // the native side as null.
        fixed (global::Windows.Win32.Graphics.Gdi.DEVMODEW* lpDevModeLocal = &lpDevMode)
        fixed (char* lpszDeviceNameLocal = lpszDeviceName)
        {
            // The cast only wraps the raw char* in the PCWSTR struct and copies nothing. The
            // DEVMODEW pin ends when this block exits.
            return EnumDisplaySettingsEx((global::Windows.Win32.Foundation.PCWSTR)lpszDeviceNameLocal, iModeNum, lpDevModeLocal, dwFlags);
        }
    }

    /// <summary>
    /// Uses ref so the caller's cbSize value is passed in and the filled structure comes back in
    /// the same variable.
    /// </summary>
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows5.0")]
    [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
    internal static unsafe global::Windows.Win32.Foundation.BOOL GetMonitorInfo(global::Windows.Win32.Graphics.Gdi.HMONITOR hMonitor, ref global::Windows.Win32.Graphics.Gdi.MONITORINFO lpmi)
    {
        // Pins the caller's MONITORINFO for the duration of the native write.
        fixed (global::Windows.Win32.Graphics.Gdi.MONITORINFO* lpmiLocal = &lpmi)
        {
            // Zero means the handle was not a valid monitor or the size field was not accepted.
            // This import does not set SetLastError.
            return GetMonitorInfo(hMonitor, lpmiLocal);
        }
    }

    /// <summary>
    /// Wraps only the negotiated-version output. The client handle still comes back through a raw
    /// HANDLE* that the caller supplies, and the caller must close that handle later. The reserved
    /// pointer is filled in as null.
    /// </summary>
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows6.0.6000")]
    internal static unsafe uint WlanOpenHandle(uint dwClientVersion, out uint pdwNegotiatedVersion, global::Windows.Win32.Foundation.HANDLE* phClientHandle)
    {
        // Pins the out version variable so the native side can write the agreed version into it.
        fixed (uint* pdwNegotiatedVersionLocal = &pdwNegotiatedVersion)
        {
            // Passes null for the reserved parameter, as the native API requires.
            return WlanOpenHandle(dwClientVersion, null, pdwNegotiatedVersionLocal, phClientHandle);
        }
    }

    /// <summary>
    /// Borrows the WLAN client handle from a SafeHandle, so the native handle cannot be released
    /// while this call is using its raw value.
    /// </summary>
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows6.0.6000")]
    internal static unsafe uint WlanEnumInterfaces(global::System.Runtime.InteropServices.SafeHandle hClientHandle, out global::Windows.Win32.NetworkManagement.WiFi.WLAN_INTERFACE_INFO_LIST* ppInterfaceList)
    {
        // Becomes true only if DangerousAddRef actually raised the reference count. The finally
        // block relies on it, so an exception before or during AddRef does not lead to an
        // unmatched release.
        bool hClientHandleAddRef = false;
        try
        {
            // Pins the caller's out pointer variable, so the native function can store the list
            // address in it.
            fixed (global::Windows.Win32.NetworkManagement.WiFi.WLAN_INTERFACE_INFO_LIST** ppInterfaceListLocal = &ppInterfaceList)
            {
                global::Windows.Win32.Foundation.HANDLE hClientHandleLocal;
                // A null SafeHandle is rejected before any native call is made.
                if (hClientHandle is not null)
                {
                    // Raises the SafeHandle's reference count, so a Dispose on another thread
                    // cannot release the native handle until the matching DangerousRelease. It
                    // throws ObjectDisposedException if the handle is already closed.
                    hClientHandle.DangerousAddRef(ref hClientHandleAddRef);
                    // The raw value is valid only while the added reference is held, which ends in
                    // the finally block.
                    hClientHandleLocal = (global::Windows.Win32.Foundation.HANDLE)hClientHandle.DangerousGetHandle();
                }
                else
                {
                    // Thrown inside the try block. The finally still runs, but the flag is false,
                    // so nothing is released.
                    throw new global::System.ArgumentNullException(nameof(hClientHandle));
                }

                // Passes the native error code through unchanged. ppInterfaceList is meaningful
                // only when the code is zero.
                return WlanEnumInterfaces(hClientHandleLocal, null, ppInterfaceListLocal);
            }
        }
        finally
        {
            // Releases exactly once, whether the native call returned or threw, and only if the
            // reference was taken.
            if (hClientHandleAddRef)
            {
                hClientHandle.DangerousRelease();
            }
        }
    }

    /// <summary>
    /// Uses the same borrow, call and release pattern as WlanEnumInterfaces. It turns the
    /// SafeHandle into a raw HANDLE for WlanCloseHandle.
    /// </summary>
    [global::System.Runtime.Versioning.SupportedOSPlatform("windows6.0.6000")]
    internal static unsafe uint WlanCloseHandle(global::System.Runtime.InteropServices.SafeHandle hClientHandle)
    {
        // Tracks whether the reference was taken, so the finally block releases it only in that
        // case.
        bool hClientHandleAddRef = false;
        try
        {
            global::Windows.Win32.Foundation.HANDLE hClientHandleLocal;
            if (hClientHandle is not null)
            {
                // Holds the SafeHandle open across the native call, in the same way as in
                // WlanEnumInterfaces.
                hClientHandle.DangerousAddRef(ref hClientHandleAddRef);
                hClientHandleLocal = (global::Windows.Win32.Foundation.HANDLE)hClientHandle.DangerousGetHandle();
            }
            else
            {
                // A null argument throws here, and with the flag still false the finally skips the
                // release.
                throw new global::System.ArgumentNullException(nameof(hClientHandle));
            }

            // Returns the native error code, with zero meaning the session was closed.
            return WlanCloseHandle(hClientHandleLocal, null);
        }
        finally
        {
            if (hClientHandleAddRef)
            {
                // Balances the DangerousAddRef above, so the SafeHandle's count returns to its
                // value before the call.
                hClientHandle.DangerousRelease();
            }
        }
    }

    /// <summary>
    /// Guid cannot be const, so each identifier is a static readonly field built once when the
    /// class is first used. The constructor takes one 32-bit field, two 16-bit fields and eight
    /// bytes, in the order of the native GUID layout. For example, DISK here and CDROM below differ
    /// only in the first field, 0x53F56307 against 0x53F56308, and share the other ten components.
    /// </summary>
    internal static readonly global::System.Guid GUID_DEVINTERFACE_DISK = new(0x53F56307u, 0xB6BF, 0x11D0, 0x94, 0xF2, 0x00, 0xA0, 0xC9, 0x1E, 0xFB, 0x8B);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_CDROM = new(0x53F56308u, 0xB6BF, 0x11D0, 0x94, 0xF2, 0x00, 0xA0, 0xC9, 0x1E, 0xFB, 0x8B);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_PARTITION = new(0x53F5630Au, 0xB6BF, 0x11D0, 0x94, 0xF2, 0x00, 0xA0, 0xC9, 0x1E, 0xFB, 0x8B);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_TAPE = new(0x53F5630Bu, 0xB6BF, 0x11D0, 0x94, 0xF2, 0x00, 0xA0, 0xC9, 0x1E, 0xFB, 0x8B);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_WRITEONCEDISK = new(0x53F5630Cu, 0xB6BF, 0x11D0, 0x94, 0xF2, 0x00, 0xA0, 0xC9, 0x1E, 0xFB, 0x8B);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_VOLUME = new(0x53F5630Du, 0xB6BF, 0x11D0, 0x94, 0xF2, 0x00, 0xA0, 0xC9, 0x1E, 0xFB, 0x8B);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_MEDIUMCHANGER = new(0x53F56310u, 0xB6BF, 0x11D0, 0x94, 0xF2, 0x00, 0xA0, 0xC9, 0x1E, 0xFB, 0x8B);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_FLOPPY = new(0x53F56311u, 0xB6BF, 0x11D0, 0x94, 0xF2, 0x00, 0xA0, 0xC9, 0x1E, 0xFB, 0x8B);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_CDCHANGER = new(0x53F56312u, 0xB6BF, 0x11D0, 0x94, 0xF2, 0x00, 0xA0, 0xC9, 0x1E, 0xFB, 0x8B);

    /// <summary>
    /// Same eight trailing bytes as the storage identifiers above, but different first three
    /// fields, so it is a separate value.
    /// </summary>
    internal static readonly global::System.Guid GUID_DEVINTERFACE_STORAGEPORT = new(0x2ACCFE60u, 0xC130, 0x11D2, 0xB0, 0x82, 0x00, 0xA0, 0xC9, 0x1E, 0xFB, 0x8B);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_VMLUN = new(0x6F416619u, 0x9F29, 0x42A5, 0xB2, 0x0B, 0x37, 0xE2, 0x19, 0xCA, 0x02, 0xB0);

    /// <summary>
    /// Written with decimal components. The constructor gives the same value whatever radix the
    /// literals use. The first literal has no u suffix and fits in int, so this call binds to the
    /// signed overload, which stores the same bits.
    /// </summary>
    internal static readonly global::System.Guid GUID_DEVINTERFACE_SES = new(0x1790c9ec, 18389, 19955, 181, 175, 154, 223, 60, 242, 62, 72);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_ZNSDISK = new(0xB87941C5u, 0xFFDB, 0x43C7, 0xB6, 0xB1, 0x20, 0xB6, 0x32, 0xF0, 0xB1, 0x09);

    /// <summary>
    /// Written without u suffixes. The first field fits in int, so the signed constructor overload
    /// is used, with no change to the stored value.
    /// </summary>
    internal static readonly global::System.Guid GUID_DEVINTERFACE_HIDDEN_DISK = new(0x7FCCC86C, 0x228A, 0x40AD, 0x8A, 0x58, 0xF5, 0x90, 0xAF, 0x7B, 0xFD, 0xCE);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_SERVICE_VOLUME = new(0x6ead3d82u, 0x25ec, 0x46bc, 0xb7, 0xfd, 0xc1, 0xf0, 0xdf, 0x8f, 0x50, 0x37);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_HIDDEN_VOLUME = new(0x7F108A28, 0x9833, 0x4B3B, 0xB7, 0x80, 0x2C, 0x6B, 0x5F, 0xA5, 0xC0, 0x62);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_UNIFIED_ACCESS_RPMB = new(0x27447C21u, 0xBCC3, 0x4D07, 0xA0, 0x5B, 0xA3, 0x39, 0x5B, 0xB4, 0xEE, 0xE7);

    /// <summary>
    /// Mixes a hexadecimal first field with decimal for the rest, which has the same effect as
    /// writing every component in hexadecimal.
    /// </summary>
    internal static readonly global::System.Guid GUID_DEVINTERFACE_SCM_PHYSICAL_DEVICE = new(0x4283609D, 19906, 17342, 187, 180, 79, 21, 223, 206, 44, 97);

    /// <summary>
    /// Decimal trailing components, used in the same way as for GUID_DEVINTERFACE_SES.
    /// </summary>
    internal static readonly global::System.Guid GUID_DEVINTERFACE_COMPORT = new(0x86e0d1e0, 32905, 4560, 156, 228, 8, 0, 62, 48, 31, 115);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_SERENUM_BUS_ENUMERATOR = new(0x4D36E978u, 0xE325, 0x11CE, 0xBF, 0xC1, 0x08, 0x00, 0x2B, 0xE1, 0x03, 0x18);

    /// <summary>
    /// 0xdbe4373d is larger than int.MaxValue, so the literal is typed as uint even without the u
    /// suffix.
    /// </summary>
    internal static readonly global::System.Guid GUID_DEVINTERFACE_THERMAL_COOLING = new(0xdbe4373d, 0x3C81, 0x40CB, 0xAC, 0xE4, 0xE0, 0xE5, 0xD0, 0x5F, 0x0C, 0x9F);

    /// <summary>
    /// 0x2 is one byte with the same value as 0x02, so short hexadecimal literals do not shift any
    /// component.
    /// </summary>
    internal static readonly global::System.Guid GUID_DEVINTERFACE_THERMAL_MANAGER = new(0x927ec093, 0x69a4, 0x4bc0, 0xbd, 0x2, 0x71, 0x16, 0x64, 0x71, 0x44, 0x63);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_POWER_LIMIT = new(0x8f366301, 0x091e, 0x4056, 0xb9, 0x2f, 0x95, 0x8b, 0x27, 0x62, 0x5f, 0xce);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_TEMPERATURE_SENSOR = new(0x2A6C8538, 0x7895, 0x4D56, 0x85, 0x67, 0x79, 0x5D, 0x38, 0x44, 0x85, 0x8A);

    /// <summary>
    /// 0x4 and 0x7 are written without a leading zero, which does not change the byte values.
    /// </summary>
    internal static readonly global::System.Guid GUID_DEVINTERFACE_CUSTOMIZED_IO = new(0x2ed8544au, 0x8eef, 0x4033, 0xb2, 0xa0, 0x4, 0xaa, 0xa5, 0x7, 0xce, 0xcb);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_VM_GENCOUNTER = new(0x3FF2C92B, 0x6598, 0x4E60, 0x8E, 0x1C, 0x0C, 0xCF, 0x49, 0x27, 0xE3, 0x19);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_SIDESHOW = new(0x152E5811, 0xFEB9, 0x4B00, 0x90, 0xF4, 0xD3, 0x29, 0x47, 0xAE, 0x16, 0x81);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_ENHANCED_STORAGE_SILO = new(0x3897f6a4u, 0xfd35, 0x4bc8, 0xa0, 0xb7, 0x5d, 0xbb, 0xa3, 0x6a, 0xda, 0xfa);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_USBPRINT = new(0x28D78FADu, 0x5A12, 0x11D1, 0xAE, 0x5B, 0x00, 0x00, 0xF8, 0x03, 0xA8, 0xC2);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_IPPUSB_PRINT = new(0xF2F40381u, 0xF46D, 0x4E51, 0xBC, 0xE7, 0x62, 0xDE, 0x6C, 0xF2, 0xD0, 0x98);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_DMR = new(0xD0875FB4u, 0x2196, 0x4C7A, 0xA6, 0x3D, 0xE4, 0x16, 0xAD, 0xDD, 0x60, 0xA1);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_DMP = new(0x25b4e268, 0x2A05, 0x496E, 0x80, 0x3B, 0x26, 0x68, 0x37, 0xFB, 0xDA, 0x4B);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_DMS = new(0xC96037AEu, 0xA558, 0x4470, 0xB4, 0x32, 0x11, 0x5A, 0x31, 0xB8, 0x55, 0x53);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_WIFIDIRECT_DEVICE = new(0x439B20AFu, 0x8955, 0x405B, 0x99, 0xF0, 0xA6, 0x2A, 0xF0, 0xC6, 0x8D, 0x43);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_ASP_INFRA_DEVICE = new(0xFF823995u, 0x7A72, 0x4C80, 0x87, 0x57, 0xC6, 0x7E, 0xE1, 0x3D, 0x1A, 0x49);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_NET = new(0xCAC88484u, 0x7515, 0x4C03, 0x82, 0xE6, 0x71, 0xA8, 0x7A, 0xBA, 0xC3, 0x61);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_NETUIO = new(0x08336f60u, 0x0679, 0x4C6C, 0x85, 0xD2, 0xAE, 0x7C, 0xED, 0x65, 0xFF, 0xF7);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_SMARTCARD_READER = new(0x50DD5230u, 0xBA8A, 0x11D1, 0xBF, 0x5D, 0x00, 0x00, 0xF8, 0x05, 0xF5, 0x30);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_BIOMETRIC_READER = new(0xE2B5183Au, 0x99EA, 0x4CC3, 0xAD, 0x6B, 0x80, 0xCA, 0x8D, 0x71, 0x5B, 0x80);

    /// <summary>
    /// Another signed-overload construction: the first field is below int.MaxValue and has no
    /// suffix.
    /// </summary>
    internal static readonly global::System.Guid GUID_DEVINTERFACE_DISPLAY_ADAPTER = new(0x5B45201D, 0xF2F2, 0x4F3B, 0x85, 0xBB, 0x30, 0xFF, 0x1F, 0x95, 0x35, 0x99);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_MONITOR = new(0xE6F07B5Fu, 0xEE97, 0x4A90, 0xB0, 0x76, 0x33, 0xF5, 0x7B, 0xF4, 0xEA, 0xA7);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_VIDEO_OUTPUT_ARRIVAL = new(0x1AD9E4F0, 0xF88D, 0x4360, 0xBA, 0xB9, 0x4C, 0x2D, 0x55, 0xE5, 0x64, 0xCD);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_DISPLAYMUX = new(0x93C33929u, 0x3180, 0x46D3, 0x8A, 0xAB, 0x00, 0x8C, 0x84, 0xAD, 0x1E, 0x6E);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_USB_HUB = new(0xF18A0E88u, 0xC30C, 0x11D0, 0x88, 0x15, 0x00, 0xA0, 0xC9, 0x06, 0xBE, 0xD8);

    /// <summary>
    /// 0x7 in the eight-byte part equals 0x07. Each byte position is fixed by its argument order,
    /// not by how wide the literal is written.
    /// </summary>
    internal static readonly global::System.Guid GUID_DEVINTERFACE_USB_BILLBOARD = new(0x5E9ADAEFu, 0xF879, 0x473F, 0xB8, 0x7, 0x4E, 0x5E, 0xA7, 0x7D, 0x1B, 0x1C);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_USB_DEVICE = new(0xA5DCBF10u, 0x6530, 0x11D2, 0x90, 0x1F, 0x00, 0xC0, 0x4F, 0xB9, 0x51, 0xED);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_USB_HOST_CONTROLLER = new(0x3ABF6F2D, 0x71C4, 0x462A, 0x8A, 0x92, 0x1E, 0x68, 0x61, 0xE6, 0xAF, 0x27);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_GNSS = new(0x3336E5E4u, 0x018A, 0x4669, 0x84, 0xC5, 0xBD, 0x05, 0xF3, 0xBD, 0x36, 0x8B);

    /// <summary>
    /// Upper- and lower-case hexadecimal digits give the same value, so the mixed casing in these
    /// fields has no effect.
    /// </summary>
    internal static readonly global::System.Guid GUID_DEVINTERFACE_HID = new(0x4D1E55B2u, 0xF16F, 0x11CF, 0x88, 0xCB, 0x00, 0x11, 0x11, 0x00, 0x00, 0x30);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_KEYBOARD = new(0x884b96c3u, 0x56ef, 0x11d1, 0xbc, 0x8c, 0x00, 0xa0, 0xc9, 0x14, 0x05, 0xdd);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_MOUSE = new(0x378DE44C, 0x56EF, 0x11D1, 0xBC, 0x8C, 0x00, 0xA0, 0xC9, 0x14, 0x05, 0xDD);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_IMAGE = new(0x6bdd1fc6u, 0x810f, 0x11d0, 0xbe, 0xc7, 0x08, 0x00, 0x2b, 0xe2, 0x09, 0x2f);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_NFCDTA = new(0x7FD3F30B, 0x5E49, 0x4BE1, 0xB3, 0xAA, 0xAF, 0x06, 0x26, 0x0D, 0x23, 0x6A);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_NFCSE = new(0x8DC7C854u, 0xF5E5, 0x4BED, 0x81, 0x5D, 0x0C, 0x85, 0xAD, 0x04, 0x77, 0x25);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_NFP = new(0xFB3842CDu, 0x9E2A, 0x4F83, 0x8F, 0xCC, 0x4B, 0x07, 0x61, 0x13, 0x9A, 0xE9);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_WPD = new(0x6AC27878u, 0xA6FA, 0x4155, 0xBA, 0x85, 0xF9, 0x8F, 0x49, 0x1D, 0x4F, 0x33);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_WPD_PRIVATE = new(0xBA0C718Fu, 0x4DED, 0x49B7, 0xBD, 0xD3, 0xFA, 0xBE, 0x28, 0x66, 0x12, 0x11);

    internal static readonly global::System.Guid GUID_DEVINTERFACE_WPD_SERVICE = new(0x9EF44F80u, 0x3D64, 0x4246, 0xA6, 0xAA, 0x20, 0x6F, 0x32, 0x8D, 0x1E, 0xDC);

    /// <summary>
    /// The underscore in 0x6082_4B4C is only a digit separator. The field equals 0x60824B4C, the
    /// first group of GUID_DEVINTERFACE_PWM_CONTROLLER_WSZ, and the remaining components match the
    /// rest of that string.
    /// </summary>
    internal static readonly global::System.Guid GUID_DEVINTERFACE_PWM_CONTROLLER = new(0x6082_4B4C, 0xEED1, 0x4C9C, 0xB4, 0x9C, 0x1B, 0x96, 0x14, 0x61, 0xA8, 0x19);

    /// <summary>
    /// Built like the entries above. It is the last field, and nothing in the class reads these
    /// identifiers, so any lookup against them happens in the caller.
    /// </summary>
    internal static readonly global::System.Guid GUID_DEVINTERFACE_SENSOR = new(0xBA1BB692, 0x9B7A, 0x4833, 0x9A, 0x1E, 0x52, 0x5E, 0xD1, 0x34, 0xE7, 0xE2);
}
