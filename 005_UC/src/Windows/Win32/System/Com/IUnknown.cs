/*
 * Represents a native IUnknown pointer as a struct whose first field is the vtable pointer. One
 * QueryInterface overload pins its in and out parameters. The other derives the IID from T's Guid
 * attribute and returns the result typed as T*. Both end at the pointer-taking QueryInterface.
 */
using System.Runtime.CompilerServices;
using Windows.Win32.Foundation;

namespace Windows.Win32.System.Com;

// ReSharper disable once IdentifierTypo
[global::System.Runtime.InteropServices.Guid("00000000-0000-0000-C000-000000000046")]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal unsafe partial struct IUnknown : IComIID
{
    private void** lpVtbl;

    [OverloadResolutionPriority(1)]
    internal HRESULT QueryInterface(
        in global::System.Guid riid,
        out void* ppvObject)
    {
        fixed (void** ppvObjectLocal = &ppvObject)
        {
            fixed (global::System.Guid* riidLocal = &riid)
            {
                return this.QueryInterface(
                    riidLocal,
                    ppvObjectLocal);
            }
        }
    }

    internal HRESULT QueryInterface<T>(
        out T* ppv)
        where T : unmanaged
    {
        // typeof(T).GUID reads the Guid attribute on T, so T must carry the correct one or the
        // query asks for a different interface.
        var iid=typeof(T).GUID;
        void* pv;

        var hr=this.QueryInterface(
            &iid,
            &pv);

        // On failure ppv is forced to null instead of exposing whatever ended up in pv.
        if (hr.Succeeded)
            ppv=(T*)pv;
        else
            ppv=null;

        return hr;
    }

    internal static readonly global::System.Guid IID_Guid=new global::System.Guid(
        0x00000000, 0x0000, 0x0000, 0xC0, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x46);

    /// <summary>
    /// Field order is the native slot order: QueryInterface, AddRef, Release.
    /// </summary>
    internal struct Vtbl
    {
        internal delegate* unmanaged[Stdcall]<IUnknown*, global::System.Guid*, void**, HRESULT> QueryInterface_1;

        internal delegate* unmanaged[Stdcall]<IUnknown*, uint> AddRef_2;

        internal delegate* unmanaged[Stdcall]<IUnknown*, uint> Release_3;
    }

}
