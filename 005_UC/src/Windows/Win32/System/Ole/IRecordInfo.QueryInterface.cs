/*
 * Adds a generic QueryInterface that takes the IID from T's GUID and returns the pointer typed as
 * T*, or null when the query fails.
 */
using Windows.Win32.Foundation;
using Windows.Win32.System.Ole;
using Windows.Win32.System.Variant;

namespace Windows.Win32.System.Ole;

internal unsafe partial struct IRecordInfo
{
    internal HRESULT QueryInterface<T>(
        out T* ppv)
        where T : unmanaged
    {
        var iid=typeof(T).GUID;
        void* pv;

        var hr=this.QueryInterface(
            &iid,
            &pv);

        if (hr.Succeeded)
            ppv=(T*)pv;
        else
            ppv=null;

        return hr;
    }

}
