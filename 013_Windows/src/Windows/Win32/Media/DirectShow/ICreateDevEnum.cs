/*
 * Binds managed code to the DirectShow ICreateDevEnum COM interface, which creates enumerators
 * over device categories. The struct mirrors a COM object: its only field points at a table of
 * unmanaged function pointers laid out as Vtbl. The static CreateClassEnumerator entry point lets
 * native callers reach a managed implementation of Interface.
 */
#pragma warning disable CS8500
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;

namespace Windows.Win32.Media.DirectShow;

[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
[global::System.Runtime.Versioning.SupportedOSPlatform("windows5.0")]
[global::System.Runtime.InteropServices.Guid("29840822-5B84-11D0-BD3B-00A0C911CE86")]
internal unsafe partial struct ICreateDevEnum : IVTable<ICreateDevEnum, ICreateDevEnum.Vtbl>, IVTable, IComIID
{
    /// <summary>
    /// The same IID as the Guid attribute above, spelled out as components.
    /// </summary>
    internal static readonly Guid IID_Guid = new(0x29840822, 0x5B84, 0x11D0, 0xBD, 0x3B, 0x00, 0xA0, 0xC9, 0x11, 0xCE, 0x86);

    private void** lpVtbl;

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT QueryInterface(in Guid riid, out void* ppvObject)
    {
        // Pins both arguments so their addresses stay valid across the native call.
        fixed (void** _ppvObject = &ppvObject)
        fixed (Guid* _riid = &riid)
        {
            return QueryInterface(_riid, _ppvObject);
        }
    }

    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvStdcall)])]
    private static HRESULT CreateClassEnumerator(ICreateDevEnum* pThis, Guid* clsidDeviceClass, IEnumMoniker** ppEnumMoniker, uint dwFlags)
    {
        try
        {
            // Recovers the managed object behind the COM callable wrapper. A failing HRESULT is
            // returned as is, and exceptions are turned into their HResult because they must not
            // cross into native code.
            HRESULT hr = ComHelpers.UnwrapCCW<ICreateDevEnum, Interface>(pThis, out Interface pThisCCW);
            if (hr.Failed)
            {
                return hr;
            }

            return pThisCCW.CreateClassEnumerator(clsidDeviceClass, ppEnumMoniker, dwFlags);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    /// <inheritdoc cref="CreateClassEnumerator(Guid*, IEnumMoniker**, uint)" />
    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT CreateClassEnumerator(in Guid clsidDeviceClass, IEnumMoniker** ppEnumMoniker, uint dwFlags)
    {
        fixed (Guid* _clsidDeviceClass = &clsidDeviceClass)
        {
            return CreateClassEnumerator(_clsidDeviceClass, ppEnumMoniker, dwFlags);
        }
    }

    internal unsafe HRESULT QueryInterface<T>(out T* ppv)
        where T : unmanaged
    {
        Guid riid = typeof(T).GUID;
        void* _ppv8;
        HRESULT __retval = QueryInterface(&riid, &_ppv8);
        // The IID comes from T's Guid attribute. On failure, the out pointer is set to null.
        ppv = __retval.Succeeded ? (T*)_ppv8 : null;
        return __retval;
    }

    /// <summary>
    /// The slot order must match the native table: the three IUnknown methods first, then
    /// CreateClassEnumerator. Reordering the slots would call the wrong function.
    /// </summary>
    internal struct Vtbl
    {
      internal unsafe delegate* unmanaged[Stdcall]<ICreateDevEnum*, Guid*, void**, HRESULT> QueryInterface_1;

      internal unsafe delegate* unmanaged[Stdcall]<ICreateDevEnum*, uint> AddRef_2;

      internal unsafe delegate* unmanaged[Stdcall]<ICreateDevEnum*, uint> Release_3;

      internal unsafe delegate* unmanaged[Stdcall]<ICreateDevEnum*, Guid*, IEnumMoniker**, uint, HRESULT> CreateClassEnumerator_4;
    }

    [ComImport]
    [Guid("29840822-5B84-11D0-BD3B-00A0C911CE86")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [SupportedOSPlatform("windows5.0")]
    internal interface Interface
    {
        /// <summary>
        /// PreserveSig returns the HRESULT instead of turning failures into exceptions.
        /// </summary>
        [PreserveSig]
        unsafe HRESULT CreateClassEnumerator(Guid* clsidDeviceClass, IEnumMoniker** ppEnumMoniker, uint dwFlags);
    }
}
