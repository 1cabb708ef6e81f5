namespace Windows.Win32
{
    /// <content>
    /// Contains all methods that are at the root of their namespace.
    /// </content>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
    internal static partial class PInvoke
    {
        internal const uint PKEY_PIDSTR_MAX = 10;

        /// <inheritdoc cref="global::Windows.Win32.Foundation.SysFreeString(global::Windows.Win32.Foundation.BSTR)"/>
        [global::System.Runtime.InteropServices.DllImportAttribute("OLEAUT32.dll", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPathsAttribute(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        internal static extern void SysFreeString(global::Windows.Win32.Foundation.BSTR bstrString);

        /// <inheritdoc cref="global::Windows.Win32.System.Com.CoCreateInstance(global::System.Guid*, global::Windows.Win32.System.Com.IUnknown*, global::Windows.Win32.System.Com.CLSCTX, global::System.Guid*, void**)"/>
        [global::System.Runtime.InteropServices.DllImportAttribute("OLE32.dll", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPathsAttribute(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static unsafe extern global::Windows.Win32.Foundation.HRESULT CoCreateInstance(global::System.Guid* rclsid, [global::System.Runtime.InteropServices.OptionalAttribute()] global::Windows.Win32.System.Com.IUnknown* pUnkOuter, global::Windows.Win32.System.Com.CLSCTX dwClsContext, global::System.Guid* riid, void** ppv);

        /// <inheritdoc cref="global::Windows.Win32.System.Com.StructuredStorage.PropVariantClear(global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT*)"/>
        [global::System.Runtime.InteropServices.DllImportAttribute("OLE32.dll", ExactSpelling = true)]
        [global::System.Runtime.InteropServices.DefaultDllImportSearchPathsAttribute(global::System.Runtime.InteropServices.DllImportSearchPath.System32)]
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        internal static unsafe extern global::Windows.Win32.Foundation.HRESULT PropVariantClear(global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* pvar);

        /// <inheritdoc cref="CoCreateInstance(in global::System.Guid, global::Windows.Win32.System.Com.IUnknown*, global::Windows.Win32.System.Com.CLSCTX, in global::System.Guid, out void*)"/>
        internal static unsafe global::Windows.Win32.Foundation.HRESULT CoCreateInstance<T>(in global::System.Guid rclsid, global::Windows.Win32.System.Com.IUnknown* pUnkOuter, global::Windows.Win32.System.Com.CLSCTX dwClsContext, out T* ppv)
            where T : unmanaged
        {
            global::System.Guid riid = typeof(T).GUID;
            global::Windows.Win32.Foundation.HRESULT hr = CoCreateInstance(in rclsid, pUnkOuter, dwClsContext, in riid, out void* pv);
            ppv = (T*)pv;
            return hr;
        }

        /// <inheritdoc cref="global::Windows.Win32.System.Com.CoCreateInstance(in global::System.Guid, global::Windows.Win32.System.Com.IUnknown*, global::Windows.Win32.System.Com.CLSCTX, in global::System.Guid, out void*)"/>
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        [global::System.Runtime.CompilerServices.OverloadResolutionPriorityAttribute(1)]
        internal static unsafe global::Windows.Win32.Foundation.HRESULT CoCreateInstance(in global::System.Guid rclsid, global::Windows.Win32.System.Com.IUnknown* pUnkOuter, global::Windows.Win32.System.Com.CLSCTX dwClsContext, in global::System.Guid riid, out void* ppv)
        {
            fixed (void** pppv = &ppv)
            fixed (global::System.Guid* priid = &riid)
            fixed (global::System.Guid* prclsid = &rclsid)
            {
                    return global::Windows.Win32.PInvoke.CoCreateInstance(prclsid, pUnkOuter, dwClsContext, priid, pppv);
            }
        }

        /// <inheritdoc cref="PropVariantClear(ref global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT)"/>
        [global::System.Runtime.Versioning.SupportedOSPlatformAttribute("windows5.0")]
        [global::System.Runtime.CompilerServices.OverloadResolutionPriorityAttribute(1)]
        internal static unsafe global::Windows.Win32.Foundation.HRESULT PropVariantClear(ref global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT pvar)
        {
            fixed (global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT* ppvar = &pvar)
            {
                    return global::Windows.Win32.PInvoke.PropVariantClear(ppvar);
            }
        }
    }
}
