using System.Runtime.InteropServices;
using Windows.Win32.Foundation;

namespace Windows.Win32
{
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
    internal static unsafe class ComHelpers
    {
        private static readonly HRESULT E_NOINTERFACE = (HRESULT)unchecked((int)0x80004002);

        /// <summary>
        /// Gets the managed object behind a COM callable wrapper made by ComWrappers, as
        /// <typeparamref name="TInterface"/>; E_NOINTERFACE when it does not implement it.
        /// </summary>
        internal static HRESULT UnwrapCCW<TThis, TInterface>(TThis* @this, out TInterface @object)
            where TThis : unmanaged
            where TInterface : class
        {
            @object = ComWrappers.ComInterfaceDispatch.GetInstance<object>((ComWrappers.ComInterfaceDispatch*)@this) as TInterface;
            return @object is null ? E_NOINTERFACE : HRESULT.S_OK;
        }
    }
}
