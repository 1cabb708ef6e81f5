using System;
using System.Runtime.InteropServices;
using Windows.Win32.System.Com;

namespace Windows.Win32
{
    /// <summary>
    /// Exposes a vtbl for a native interface, so a managed object can be handed to native code as
    /// that interface.
    /// </summary>
    internal unsafe interface IVTable
    {
        static abstract IUnknown.Vtbl* VTable { get; }
    }

    internal unsafe interface IVTable<TComInterface, TVTable> : IVTable
        where TComInterface : unmanaged, IVTable<TComInterface, TVTable>
        where TVTable : unmanaged
    {
        /// <summary>
        /// Built once per interface: the IUnknown slots come from ComWrappers, the others from
        /// <see cref="PopulateVTable"/>.
        /// </summary>
        static IUnknown.Vtbl* IVTable.VTable
        {
            get
            {
                if (VTableHolder<TComInterface, TVTable>.VTable is null)
                {
                    TVTable* vtable = (TVTable*)NativeMemory.AllocZeroed((nuint)sizeof(TVTable));
                    ComWrappers.GetIUnknownImpl(out nint queryInterface, out nint addRef, out nint release);
                    IUnknown.Vtbl* unknown = (IUnknown.Vtbl*)vtable;
                    unknown->QueryInterface_1 = (delegate* unmanaged[Stdcall]<IUnknown*, Guid*, void**, Foundation.HRESULT>)queryInterface;
                    unknown->AddRef_2 = (delegate* unmanaged[Stdcall]<IUnknown*, uint>)addRef;
                    unknown->Release_3 = (delegate* unmanaged[Stdcall]<IUnknown*, uint>)release;
                    TComInterface.PopulateVTable(vtable);
                    VTableHolder<TComInterface, TVTable>.VTable = vtable;
                }

                return (IUnknown.Vtbl*)VTableHolder<TComInterface, TVTable>.VTable;
            }
        }

        /// <summary>Writes every slot of this interface after the three of IUnknown.</summary>
        private protected static abstract void PopulateVTable(TVTable* vtable);
    }

    internal static unsafe class VTableHolder<TComInterface, TVTable>
        where TVTable : unmanaged
    {
        internal static TVTable* VTable;
    }
}
