using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;
namespace Windows.Win32.UI.Accessibility
{
    [Guid("352FFBA8-0973-437C-A61F-F64CAFD81DF9")]
    [SupportedOSPlatform("windows6.1")]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal unsafe partial struct IUIAutomationCondition : IVTable<IUIAutomationCondition, IUIAutomationCondition.Vtbl>
    {
        private void** lpVtbl;

        internal static readonly Guid IID_Guid = new Guid(0x352ffba8, 0x0973, 0x437c, 0xa6, 0x1f, 0xf6, 0x4c, 0xaf, 0xd8, 0x1d, 0xf9);
        
        internal struct Vtbl
        {
            internal delegate* unmanaged[Stdcall]<IUIAutomationCondition*, Guid*, void**, HRESULT> QueryInterface_1;
            internal delegate* unmanaged[Stdcall]<IUIAutomationCondition*, uint> AddRef_2;
            internal delegate* unmanaged[Stdcall]<IUIAutomationCondition*, uint> Release_3;
        }
    }
}
namespace Windows.Win32.UI.Accessibility
{
    internal unsafe partial struct IUIAutomationCondition
    {
        [OverloadResolutionPriority(1)]
        internal unsafe HRESULT QueryInterface(in Guid riid, out void* ppvObject)
        {
            fixed (void** ppvObjectLocal = &ppvObject)
            fixed (Guid* riidLocal = &riid)
            return QueryInterface(riidLocal, ppvObjectLocal);
        }

        internal unsafe HRESULT QueryInterface<T>(out T* ppv) where T : unmanaged
        {
            Guid guid = typeof(T).GUID;
            void* pv;
            HRESULT hr = this.QueryInterface(&guid, &pv);
            ppv = hr.Succeeded ? (T*)pv : null;
            return hr;
        }
        
        public static void PopulateVTable(Vtbl* vtable)
        {
        }
    }
}
