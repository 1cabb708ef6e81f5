/*
 * Adds a generic QueryInterface overload that takes the interface ID from the type argument's GUID
 * and returns a typed pointer, or null on failure.
 */
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;
using Windows.Win32.System.Com.StructuredStorage;

namespace Windows.Win32.Media.MediaFoundation;

internal partial struct IMFPresentationDescriptor
{
    internal unsafe HRESULT QueryInterface<T>(out T* ppv) where T : unmanaged
    {
        Guid iid = typeof(T).GUID;

        void* ptr;
        HRESULT hr = QueryInterface(&iid, &ptr);
        if (hr.Succeeded)
        {
            ppv = (T*)ptr;
        }
        else
        {
            // On failure the caller gets null rather than whatever the call left in the local
            // pointer.
            ppv = null;
        }
        return hr;
    }
}
