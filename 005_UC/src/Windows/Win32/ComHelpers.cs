// Hand-written helpers that the generated COM callbacks (the [UnmanagedCallersOnly] halves of the
// interface structs) and IVTable call; the CsWin32 generator that would emit them is not served here.
using System;
using System.Runtime.InteropServices;
using Windows.Win32.Foundation;

namespace Windows.Win32;

internal static class ComHelpers
{
    /// <summary>
    /// Finds the managed object behind a COM callable wrapper that ComWrappers made, as the
    /// interface the callback forwards to.
    /// </summary>
    internal static unsafe HRESULT UnwrapCCW<TThis, TInterface>(TThis* @this, out TInterface @object)
        where TThis : unmanaged
        where TInterface : class
    {
        @object = ComWrappers.ComInterfaceDispatch.GetInstance<object>((ComWrappers.ComInterfaceDispatch*)@this) as TInterface;
        return @object is null ? HRESULT.E_NOINTERFACE : HRESULT.S_OK;
    }
}

internal static class VTableGuid
{
    /// <summary>Room for the longest vtable an interface of this assembly has.</summary>
    private const int MaxSlots = 32;

    /// <summary>
    /// A native vtable whose IUnknown slots are the runtime's; the caller writes the interface's own
    /// slots when inserted is true (always: a table is not shared between callers).
    /// </summary>
    internal static unsafe void* AllocateVTable(out bool inserted)
    {
        var table = (nint*)NativeMemory.AllocZeroed((nuint)(MaxSlots * sizeof(nint)));
        ComWrappers.GetIUnknownImpl(out table[0], out table[1], out table[2]);
        inserted = true;
        return table;
    }
}
