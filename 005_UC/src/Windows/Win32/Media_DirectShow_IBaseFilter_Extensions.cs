/*
 * Extension methods that let managed code call IBaseFilter methods with out variables and strings
 * instead of raw pointers. Each wrapper pins its argument with fixed, passes the address to the
 * pointer-taking interface method, and returns that method's HRESULT unchanged. The pins last only
 * for the duration of the call.
 */
namespace Windows.Win32;

using Windows.Win32.Foundation;
using Windows.Win32.Media.DirectShow;

[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal static class Media_DirectShow_IBaseFilter_Extensions
{
    internal static unsafe HRESULT GetClassID(this IBaseFilter.Interface @this, out global::System.Guid pClassID)
    {
        fixed (global::System.Guid* pClassIDLocal = &pClassID)
        {
            return @this.GetClassID(pClassIDLocal);
        }
    }

    internal static unsafe HRESULT GetState(this IBaseFilter.Interface @this, uint dwMilliSecsTimeout, out FILTER_STATE State)
    {
        fixed (FILTER_STATE* StateLocal = &State)
        {
            return @this.GetState(dwMilliSecsTimeout, StateLocal);
        }
    }

    /// <summary>
    /// A null Id is pinned as a null pointer. ppPin stays a raw IPin** that the caller supplies.
    /// </summary>
    internal static unsafe HRESULT FindPin(this IBaseFilter.Interface @this, string Id, IPin** ppPin)
    {
        fixed (char* IdLocal = Id)
        {
            return @this.FindPin((PCWSTR)IdLocal, ppPin);
        }
    }

    internal static unsafe HRESULT QueryFilterInfo(this IBaseFilter.Interface @this, out global::Windows.Win32.Media.DirectShow.FILTER_INFO pInfo)
    {
        fixed (global::Windows.Win32.Media.DirectShow.FILTER_INFO* pInfoLocal = &pInfo)
        {
            return @this.QueryFilterInfo(pInfoLocal);
        }
    }

    internal static unsafe HRESULT JoinFilterGraph( 
        this IBaseFilter.Interface @this,
        [global::System.Runtime.InteropServices.Optional] 
        global::Windows.Win32.Media.DirectShow.IFilterGraph*
        pGraph,
        [global::System.Runtime.InteropServices.Optional] 
        string pName)
    {
        // pName is optional. A null string reaches JoinFilterGraph as a null PCWSTR, and pGraph
        // may likewise be null.
        fixed (char* pNameLocal = pName)
        {
            return @this.JoinFilterGraph(pGraph, (PCWSTR)pNameLocal);
        }
    }

    /// <summary>
    /// The PWSTR written by the filter is handed back exactly as received, and this wrapper never
    /// frees it.
    /// </summary>
    internal static unsafe HRESULT QueryVendorInfo(this IBaseFilter.Interface @this, out PWSTR pVendorInfo)
    {
        fixed (PWSTR* pVendorInfoLocal = &pVendorInfo)
        {
            return @this.QueryVendorInfo(pVendorInfoLocal);
        }
    }

}
