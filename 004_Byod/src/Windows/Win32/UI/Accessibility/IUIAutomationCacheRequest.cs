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
    [Guid("B32A92B5-BC25-4078-9C08-D7EE95C48E03")]
    [SupportedOSPlatform("windows6.1")]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
    internal unsafe partial struct IUIAutomationCacheRequest : IVTable<IUIAutomationCacheRequest, IUIAutomationCacheRequest.Vtbl>
    {
        private void** lpVtbl;

        internal static readonly Guid IID_Guid = new Guid(0xb32a92b5, 0xbc25, 0x4078, 0x9c, 0x08, 0xd7, 0xee, 0x95, 0xc4, 0x8e, 0x03);
        
        internal struct Vtbl
        {
            internal delegate* unmanaged[Stdcall]<IUIAutomationCacheRequest*, Guid*, void**, HRESULT> QueryInterface_1;
            internal delegate* unmanaged[Stdcall]<IUIAutomationCacheRequest*, uint> AddRef_2;
            internal delegate* unmanaged[Stdcall]<IUIAutomationCacheRequest*, uint> Release_3;
            internal delegate* unmanaged[Stdcall]<IUIAutomationCacheRequest*, UIA_PROPERTY_ID, HRESULT> AddProperty_4;
            internal delegate* unmanaged[Stdcall]<IUIAutomationCacheRequest*, UIA_PATTERN_ID, HRESULT> AddPattern_5;
            internal delegate* unmanaged[Stdcall]<IUIAutomationCacheRequest*, IUIAutomationCacheRequest**, HRESULT> Clone_6;
            internal delegate* unmanaged[Stdcall]<IUIAutomationCacheRequest*, TreeScope*, HRESULT> get_TreeScope_7;
            internal delegate* unmanaged[Stdcall]<IUIAutomationCacheRequest*, TreeScope, HRESULT> put_TreeScope_8;
            internal delegate* unmanaged[Stdcall]<IUIAutomationCacheRequest*, IUIAutomationCondition**, HRESULT> get_TreeFilter_9;
            internal delegate* unmanaged[Stdcall]<IUIAutomationCacheRequest*, IUIAutomationCondition*, HRESULT> put_TreeFilter_10;
            internal delegate* unmanaged[Stdcall]<IUIAutomationCacheRequest*, AutomationElementMode*, HRESULT> get_AutomationElementMode_11;
            internal delegate* unmanaged[Stdcall]<IUIAutomationCacheRequest*, AutomationElementMode, HRESULT> put_AutomationElementMode_12;
        }

        [ComImport]
        [Guid("B32A92B5-BC25-4078-9C08-D7EE95C48E03")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [SupportedOSPlatform("windows6.1")]
        internal interface Interface
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            HRESULT AddProperty(UIA_PROPERTY_ID propertyId);
        
            [MethodImpl(MethodImplOptions.PreserveSig)]
            HRESULT AddPattern(UIA_PATTERN_ID patternId);
        
            [MethodImpl(MethodImplOptions.PreserveSig)]
            HRESULT Clone(IUIAutomationCacheRequest** clonedRequest);
        
            [MethodImpl(MethodImplOptions.PreserveSig)]
            HRESULT get_TreeScope(TreeScope* scope);
        
            [MethodImpl(MethodImplOptions.PreserveSig)]
            HRESULT put_TreeScope(TreeScope scope);
        
            [MethodImpl(MethodImplOptions.PreserveSig)]
            HRESULT get_TreeFilter(IUIAutomationCondition** filter);
        
            [MethodImpl(MethodImplOptions.PreserveSig)]
            HRESULT put_TreeFilter(IUIAutomationCondition* filter);
        
            [MethodImpl(MethodImplOptions.PreserveSig)]
            HRESULT get_AutomationElementMode(AutomationElementMode* mode);
        
            [MethodImpl(MethodImplOptions.PreserveSig)]
            HRESULT put_AutomationElementMode(AutomationElementMode mode);
        
        }
    }
}
namespace Windows.Win32.UI.Accessibility
{
    internal unsafe partial struct IUIAutomationCacheRequest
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
        
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static unsafe HRESULT AddProperty(IUIAutomationCacheRequest* pThis, UIA_PROPERTY_ID propertyId)
        {
            try
            {
                var hr = ComHelpers.UnwrapCCW<IUIAutomationCacheRequest, IUIAutomationCacheRequest.Interface>(pThis, out var inst);
                if (hr.Failed)
                {
                    return hr;
                }
        
                return inst.AddProperty(propertyId);
            }
            catch (global::System.Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static unsafe HRESULT AddPattern(IUIAutomationCacheRequest* pThis, UIA_PATTERN_ID patternId)
        {
            try
            {
                var hr = ComHelpers.UnwrapCCW<IUIAutomationCacheRequest, IUIAutomationCacheRequest.Interface>(pThis, out var inst);
                if (hr.Failed)
                {
                    return hr;
                }
        
                return inst.AddPattern(patternId);
            }
            catch (global::System.Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static unsafe HRESULT Clone(IUIAutomationCacheRequest* pThis, IUIAutomationCacheRequest** clonedRequest)
        {
            try
            {
                var hr = ComHelpers.UnwrapCCW<IUIAutomationCacheRequest, IUIAutomationCacheRequest.Interface>(pThis, out var inst);
                if (hr.Failed)
                {
                    return hr;
                }
        
                return inst.Clone(clonedRequest);
            }
            catch (global::System.Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        
        [OverloadResolutionPriority(1)]
        internal unsafe HRESULT get_TreeScope(out TreeScope scope)
        {
            fixed (TreeScope* scopeLocal = &scope)
            return this.get_TreeScope(scopeLocal);
        }
        
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static unsafe HRESULT get_TreeScope(IUIAutomationCacheRequest* pThis, TreeScope* scope)
        {
            try
            {
                var hr = ComHelpers.UnwrapCCW<IUIAutomationCacheRequest, IUIAutomationCacheRequest.Interface>(pThis, out var inst);
                if (hr.Failed)
                {
                    return hr;
                }
        
                return inst.get_TreeScope(scope);
            }
            catch (global::System.Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static unsafe HRESULT put_TreeScope(IUIAutomationCacheRequest* pThis, TreeScope scope)
        {
            try
            {
                var hr = ComHelpers.UnwrapCCW<IUIAutomationCacheRequest, IUIAutomationCacheRequest.Interface>(pThis, out var inst);
                if (hr.Failed)
                {
                    return hr;
                }
        
                return inst.put_TreeScope(scope);
            }
            catch (global::System.Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static unsafe HRESULT get_TreeFilter(IUIAutomationCacheRequest* pThis, IUIAutomationCondition** filter)
        {
            try
            {
                var hr = ComHelpers.UnwrapCCW<IUIAutomationCacheRequest, IUIAutomationCacheRequest.Interface>(pThis, out var inst);
                if (hr.Failed)
                {
                    return hr;
                }
        
                return inst.get_TreeFilter(filter);
            }
            catch (global::System.Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static unsafe HRESULT put_TreeFilter(IUIAutomationCacheRequest* pThis, IUIAutomationCondition* filter)
        {
            try
            {
                var hr = ComHelpers.UnwrapCCW<IUIAutomationCacheRequest, IUIAutomationCacheRequest.Interface>(pThis, out var inst);
                if (hr.Failed)
                {
                    return hr;
                }
        
                return inst.put_TreeFilter(filter);
            }
            catch (global::System.Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        
        [OverloadResolutionPriority(1)]
        internal unsafe HRESULT get_AutomationElementMode(out AutomationElementMode mode)
        {
            fixed (AutomationElementMode* modeLocal = &mode)
            return this.get_AutomationElementMode(modeLocal);
        }
        
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static unsafe HRESULT get_AutomationElementMode(IUIAutomationCacheRequest* pThis, AutomationElementMode* mode)
        {
            try
            {
                var hr = ComHelpers.UnwrapCCW<IUIAutomationCacheRequest, IUIAutomationCacheRequest.Interface>(pThis, out var inst);
                if (hr.Failed)
                {
                    return hr;
                }
        
                return inst.get_AutomationElementMode(mode);
            }
            catch (global::System.Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
        
        [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
        private static unsafe HRESULT put_AutomationElementMode(IUIAutomationCacheRequest* pThis, AutomationElementMode mode)
        {
            try
            {
                var hr = ComHelpers.UnwrapCCW<IUIAutomationCacheRequest, IUIAutomationCacheRequest.Interface>(pThis, out var inst);
                if (hr.Failed)
                {
                    return hr;
                }
        
                return inst.put_AutomationElementMode(mode);
            }
            catch (global::System.Exception e)
            {
                return (HRESULT)e.HResult;
            }
        }
    }
}
