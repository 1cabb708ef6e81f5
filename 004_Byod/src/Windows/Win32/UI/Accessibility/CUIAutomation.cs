using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;
using Windows.Win32.UI.Accessibility;
namespace Windows.Win32.UI.Accessibility
{
    [Guid("FF48DBA4-60EF-4201-AA87-54103EEF594E")]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal unsafe class CUIAutomation
    {
        [Obsolete("Marshaling is disabled, so direct instantiation of co-creatable classes is not supported. Use CUIAutomation.CreateInstance<T> instead.")]
        public CUIAutomation()
        {
            throw new global::System.NotSupportedException("Marshaling is disabled, so direct instantiation of co-creatable classes is not supported. Use CUIAutomation.CreateInstance<T> instead.");
        }

        private static readonly Guid CLSID_CUIAutomation = new Guid(0xff48dba4, 0x60ef, 0x4201, 0xaa, 0x87, 0x54, 0x10, 0x3e, 0xef, 0x59, 0x4e);
    
        /// <summary>Creates an instance of the co-creatable class.</summary>
        /// <param name="instance">Receives the requested interface pointer.</param>
        public static HRESULT CreateInstance<T>(out T* instance) where T : unmanaged
        {
            return PInvoke.CoCreateInstance(CLSID_CUIAutomation, null, CLSCTX.CLSCTX_SERVER, out instance);
        }
    }
}
