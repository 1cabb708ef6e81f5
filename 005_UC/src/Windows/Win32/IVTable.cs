using Windows.Win32.System.Com;

namespace Windows.Win32
{
    /// <summary>
    /// Exposes a vtbl for a native interface. Intended for use by code generators.
    /// </summary>
    internal unsafe interface IVTable
    {
        /// <summary>
        /// Static abstract, so each implementing type exposes its function table pointer without
        /// needing an object.
        /// </summary>
        static abstract IUnknown.Vtbl* VTable { get; }
    }
}
