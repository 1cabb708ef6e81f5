using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Windows.Win32.Foundation;
using Windows.Win32.System.Variant;
using Windows.Win32.System.Com;
using System.CodeDom.Compiler;
using System.Drawing;

namespace Windows.Win32.UI.Accessibility;

#pragma warning disable CS0419, CS1573, CS1591

[Guid("D22108AA-8AC5-49A5-837B-37BBB3D7591E")]
[SupportedOSPlatform("windows6.1")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.264+4d6898735f.RR")]
internal partial struct IUIAutomationElement : IVTable<IUIAutomationElement, IUIAutomationElement.Vtbl>, IVTable, IComIID
{
    private unsafe void** lpVtbl;

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT QueryInterface(in Guid riid, out void* ppvObject)
    {
        fixed (void** ppvObjectLocal = &ppvObject)
        {
            fixed (Guid* riidLocal = &riid)
            {
                return QueryInterface(riidLocal, ppvObjectLocal);
            }
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT SetFocus(IUIAutomationElement* pThis)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.SetFocus();
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT GetRuntimeId(out SAFEARRAY* runtimeId)
    {
        fixed (SAFEARRAY** runtimeIdLocal = &runtimeId)
        {
            return this.GetRuntimeId(runtimeIdLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT GetRuntimeId(IUIAutomationElement* pThis, SAFEARRAY** runtimeId)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.GetRuntimeId(runtimeId);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT FindFirst(IUIAutomationElement* pThis, TreeScope scope, IUIAutomationCondition* condition, IUIAutomationElement** found)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.FindFirst(scope, condition, found);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT FindAll(IUIAutomationElement* pThis, TreeScope scope, IUIAutomationCondition* condition, IUIAutomationElementArray** found)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.FindAll(scope, condition, found);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT FindFirstBuildCache(IUIAutomationElement* pThis, TreeScope scope, IUIAutomationCondition* condition, IUIAutomationCacheRequest* cacheRequest, IUIAutomationElement** found)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.FindFirstBuildCache(scope, condition, cacheRequest, found);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT FindAllBuildCache(IUIAutomationElement* pThis, TreeScope scope, IUIAutomationCondition* condition, IUIAutomationCacheRequest* cacheRequest, IUIAutomationElementArray** found)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.FindAllBuildCache(scope, condition, cacheRequest, found);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT BuildUpdatedCache(IUIAutomationElement* pThis, IUIAutomationCacheRequest* cacheRequest, IUIAutomationElement** updatedElement)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.BuildUpdatedCache(cacheRequest, updatedElement);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT GetCurrentPropertyValue(UIA_PROPERTY_ID propertyId, out VARIANT retVal)
    {
        fixed (VARIANT* retValLocal = &retVal)
        {
            return this.GetCurrentPropertyValue(propertyId, retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT GetCurrentPropertyValue(IUIAutomationElement* pThis, UIA_PROPERTY_ID propertyId, VARIANT* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.GetCurrentPropertyValue(propertyId, retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT GetCurrentPropertyValueEx(UIA_PROPERTY_ID propertyId, BOOL ignoreDefaultValue, out VARIANT retVal)
    {
        fixed (VARIANT* retValLocal = &retVal)
        {
            return this.GetCurrentPropertyValueEx(propertyId, ignoreDefaultValue, retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT GetCurrentPropertyValueEx(IUIAutomationElement* pThis, UIA_PROPERTY_ID propertyId, BOOL ignoreDefaultValue, VARIANT* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.GetCurrentPropertyValueEx(propertyId, ignoreDefaultValue, retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT GetCachedPropertyValue(UIA_PROPERTY_ID propertyId, out VARIANT retVal)
    {
        fixed (VARIANT* retValLocal = &retVal)
        {
            return this.GetCachedPropertyValue(propertyId, retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT GetCachedPropertyValue(IUIAutomationElement* pThis, UIA_PROPERTY_ID propertyId, VARIANT* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.GetCachedPropertyValue(propertyId, retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT GetCachedPropertyValueEx(UIA_PROPERTY_ID propertyId, BOOL ignoreDefaultValue, out VARIANT retVal)
    {
        fixed (VARIANT* retValLocal = &retVal)
        {
            return this.GetCachedPropertyValueEx(propertyId, ignoreDefaultValue, retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT GetCachedPropertyValueEx(IUIAutomationElement* pThis, UIA_PROPERTY_ID propertyId, BOOL ignoreDefaultValue, VARIANT* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.GetCachedPropertyValueEx(propertyId, ignoreDefaultValue, retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT GetCurrentPatternAs(UIA_PATTERN_ID patternId, in Guid riid, out void* patternObject)
    {
        fixed (void** patternObjectLocal = &patternObject)
        {
            fixed (Guid* riidLocal = &riid)
            {
                return this.GetCurrentPatternAs(patternId, riidLocal, patternObjectLocal);
            }
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT GetCurrentPatternAs(IUIAutomationElement* pThis, UIA_PATTERN_ID patternId, Guid* riid, void** patternObject)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.GetCurrentPatternAs(patternId, riid, patternObject);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT GetCachedPatternAs(UIA_PATTERN_ID patternId, in Guid riid, out void* patternObject)
    {
        fixed (void** patternObjectLocal = &patternObject)
        {
            fixed (Guid* riidLocal = &riid)
            {
                return this.GetCachedPatternAs(patternId, riidLocal, patternObjectLocal);
            }
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT GetCachedPatternAs(IUIAutomationElement* pThis, UIA_PATTERN_ID patternId, Guid* riid, void** patternObject)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.GetCachedPatternAs(patternId, riid, patternObject);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT GetCurrentPattern(IUIAutomationElement* pThis, UIA_PATTERN_ID patternId, IUnknown** patternObject)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.GetCurrentPattern(patternId, patternObject);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT GetCachedPattern(IUIAutomationElement* pThis, UIA_PATTERN_ID patternId, IUnknown** patternObject)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.GetCachedPattern(patternId, patternObject);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT GetCachedParent(IUIAutomationElement* pThis, IUIAutomationElement** parent)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.GetCachedParent(parent);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT GetCachedChildren(IUIAutomationElement* pThis, IUIAutomationElementArray** children)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.GetCachedChildren(children);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentProcessId(out int retVal)
    {
        fixed (int* retValLocal = &retVal)
        {
            return this.get_CurrentProcessId(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentProcessId(IUIAutomationElement* pThis, int* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentProcessId(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentControlType(out UIA_CONTROLTYPE_ID retVal)
    {
        fixed (UIA_CONTROLTYPE_ID* retValLocal = &retVal)
        {
            return this.get_CurrentControlType(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentControlType(IUIAutomationElement* pThis, UIA_CONTROLTYPE_ID* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentControlType(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentLocalizedControlType(out SysFreeStringSafeHandle retVal)
    {
        BSTR bstr;
        HRESULT hr = this.get_CurrentLocalizedControlType(&bstr);
        retVal = new SysFreeStringSafeHandle((nint)bstr, true);
        return hr;
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentLocalizedControlType(IUIAutomationElement* pThis, BSTR* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentLocalizedControlType(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentName(out SysFreeStringSafeHandle retVal)
    {
        BSTR bstr;
        HRESULT hr = this.get_CurrentName(&bstr);
        retVal = new SysFreeStringSafeHandle((nint)bstr, true);
        return hr;
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentName(IUIAutomationElement* pThis, BSTR* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentName(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentAcceleratorKey(out SysFreeStringSafeHandle retVal)
    {
        BSTR bstr;
        HRESULT hr = this.get_CurrentAcceleratorKey(&bstr);
        retVal = new SysFreeStringSafeHandle((nint)bstr, true);
        return hr;
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentAcceleratorKey(IUIAutomationElement* pThis, BSTR* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentAcceleratorKey(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentAccessKey(out SysFreeStringSafeHandle retVal)
    {
        BSTR bstr;
        HRESULT hr = this.get_CurrentAccessKey(&bstr);
        retVal = new SysFreeStringSafeHandle((nint)bstr, true);
        return hr;
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentAccessKey(IUIAutomationElement* pThis, BSTR* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentAccessKey(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentHasKeyboardFocus(out BOOL retVal)
    {
        fixed (BOOL* retValLocal = &retVal)
        {
            return this.get_CurrentHasKeyboardFocus(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentHasKeyboardFocus(IUIAutomationElement* pThis, BOOL* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentHasKeyboardFocus(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentIsKeyboardFocusable(out BOOL retVal)
    {
        fixed (BOOL* retValLocal = &retVal)
        {
            return this.get_CurrentIsKeyboardFocusable(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentIsKeyboardFocusable(IUIAutomationElement* pThis, BOOL* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentIsKeyboardFocusable(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentIsEnabled(out BOOL retVal)
    {
        fixed (BOOL* retValLocal = &retVal)
        {
            return this.get_CurrentIsEnabled(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentIsEnabled(IUIAutomationElement* pThis, BOOL* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentIsEnabled(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentAutomationId(out SysFreeStringSafeHandle retVal)
    {
        BSTR bstr;
        HRESULT hr = this.get_CurrentAutomationId(&bstr);
        retVal = new SysFreeStringSafeHandle((nint)bstr, true);
        return hr;
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentAutomationId(IUIAutomationElement* pThis, BSTR* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentAutomationId(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentClassName(out SysFreeStringSafeHandle retVal)
    {
        BSTR bstr;
        HRESULT hr = this.get_CurrentClassName(&bstr);
        retVal = new SysFreeStringSafeHandle((nint)bstr, true);
        return hr;
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentClassName(IUIAutomationElement* pThis, BSTR* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentClassName(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentHelpText(out SysFreeStringSafeHandle retVal)
    {
        BSTR bstr;
        HRESULT hr = this.get_CurrentHelpText(&bstr);
        retVal = new SysFreeStringSafeHandle((nint)bstr, true);
        return hr;
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentHelpText(IUIAutomationElement* pThis, BSTR* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentHelpText(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentCulture(out int retVal)
    {
        fixed (int* retValLocal = &retVal)
        {
            return this.get_CurrentCulture(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentCulture(IUIAutomationElement* pThis, int* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentCulture(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentIsControlElement(out BOOL retVal)
    {
        fixed (BOOL* retValLocal = &retVal)
        {
            return this.get_CurrentIsControlElement(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentIsControlElement(IUIAutomationElement* pThis, BOOL* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentIsControlElement(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentIsContentElement(out BOOL retVal)
    {
        fixed (BOOL* retValLocal = &retVal)
        {
            return this.get_CurrentIsContentElement(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentIsContentElement(IUIAutomationElement* pThis, BOOL* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentIsContentElement(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentIsPassword(out BOOL retVal)
    {
        fixed (BOOL* retValLocal = &retVal)
        {
            return this.get_CurrentIsPassword(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentIsPassword(IUIAutomationElement* pThis, BOOL* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentIsPassword(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentNativeWindowHandle(out HWND retVal)
    {
        fixed (HWND* retValLocal = &retVal)
        {
            return this.get_CurrentNativeWindowHandle(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentNativeWindowHandle(IUIAutomationElement* pThis, HWND* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentNativeWindowHandle(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentItemType(out SysFreeStringSafeHandle retVal)
    {
        BSTR bstr;
        HRESULT hr = this.get_CurrentItemType(&bstr);
        retVal = new SysFreeStringSafeHandle((nint)bstr, true);
        return hr;
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentItemType(IUIAutomationElement* pThis, BSTR* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentItemType(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentIsOffscreen(out BOOL retVal)
    {
        fixed (BOOL* retValLocal = &retVal)
        {
            return this.get_CurrentIsOffscreen(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentIsOffscreen(IUIAutomationElement* pThis, BOOL* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentIsOffscreen(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentOrientation(out OrientationType retVal)
    {
        fixed (OrientationType* retValLocal = &retVal)
        {
            return this.get_CurrentOrientation(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentOrientation(IUIAutomationElement* pThis, OrientationType* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentOrientation(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentFrameworkId(out SysFreeStringSafeHandle retVal)
    {
        BSTR bstr;
        HRESULT hr = this.get_CurrentFrameworkId(&bstr);
        retVal = new SysFreeStringSafeHandle((nint)bstr, true);
        return hr;
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentFrameworkId(IUIAutomationElement* pThis, BSTR* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentFrameworkId(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentIsRequiredForForm(out BOOL retVal)
    {
        fixed (BOOL* retValLocal = &retVal)
        {
            return this.get_CurrentIsRequiredForForm(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentIsRequiredForForm(IUIAutomationElement* pThis, BOOL* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentIsRequiredForForm(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentItemStatus(out SysFreeStringSafeHandle retVal)
    {
        BSTR bstr;
        HRESULT hr = this.get_CurrentItemStatus(&bstr);
        retVal = new SysFreeStringSafeHandle((nint)bstr, true);
        return hr;
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentItemStatus(IUIAutomationElement* pThis, BSTR* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentItemStatus(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentBoundingRectangle(out RECT retVal)
    {
        fixed (RECT* retValLocal = &retVal)
        {
            return this.get_CurrentBoundingRectangle(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentBoundingRectangle(IUIAutomationElement* pThis, RECT* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentBoundingRectangle(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentLabeledBy(IUIAutomationElement* pThis, IUIAutomationElement** retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentLabeledBy(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentAriaRole(out SysFreeStringSafeHandle retVal)
    {
        BSTR bstr;
        HRESULT hr = this.get_CurrentAriaRole(&bstr);
        retVal = new SysFreeStringSafeHandle((nint)bstr, true);
        return hr;
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentAriaRole(IUIAutomationElement* pThis, BSTR* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentAriaRole(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentAriaProperties(out SysFreeStringSafeHandle retVal)
    {
        BSTR bstr;
        HRESULT hr = this.get_CurrentAriaProperties(&bstr);
        retVal = new SysFreeStringSafeHandle((nint)bstr, true);
        return hr;
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentAriaProperties(IUIAutomationElement* pThis, BSTR* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentAriaProperties(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentIsDataValidForForm(out BOOL retVal)
    {
        fixed (BOOL* retValLocal = &retVal)
        {
            return this.get_CurrentIsDataValidForForm(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentIsDataValidForForm(IUIAutomationElement* pThis, BOOL* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentIsDataValidForForm(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentControllerFor(IUIAutomationElement* pThis, IUIAutomationElementArray** retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentControllerFor(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentDescribedBy(IUIAutomationElement* pThis, IUIAutomationElementArray** retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentDescribedBy(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentFlowsTo(IUIAutomationElement* pThis, IUIAutomationElementArray** retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentFlowsTo(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CurrentProviderDescription(out SysFreeStringSafeHandle retVal)
    {
        BSTR bstr;
        HRESULT hr = this.get_CurrentProviderDescription(&bstr);
        retVal = new SysFreeStringSafeHandle((nint)bstr, true);
        return hr;
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CurrentProviderDescription(IUIAutomationElement* pThis, BSTR* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CurrentProviderDescription(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedProcessId(out int retVal)
    {
        fixed (int* retValLocal = &retVal)
        {
            return this.get_CachedProcessId(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedProcessId(IUIAutomationElement* pThis, int* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedProcessId(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedControlType(out UIA_CONTROLTYPE_ID retVal)
    {
        fixed (UIA_CONTROLTYPE_ID* retValLocal = &retVal)
        {
            return this.get_CachedControlType(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedControlType(IUIAutomationElement* pThis, UIA_CONTROLTYPE_ID* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedControlType(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedLocalizedControlType(out SysFreeStringSafeHandle retVal)
    {
        BSTR bstr;
        HRESULT hr = this.get_CachedLocalizedControlType(&bstr);
        retVal = new SysFreeStringSafeHandle((nint)bstr, true);
        return hr;
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedLocalizedControlType(IUIAutomationElement* pThis, BSTR* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedLocalizedControlType(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedName(out SysFreeStringSafeHandle retVal)
    {
        BSTR bstr;
        HRESULT hr = this.get_CachedName(&bstr);
        retVal = new SysFreeStringSafeHandle((nint)bstr, true);
        return hr;
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedName(IUIAutomationElement* pThis, BSTR* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedName(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedAcceleratorKey(out SysFreeStringSafeHandle retVal)
    {
        BSTR bstr;
        HRESULT hr = this.get_CachedAcceleratorKey(&bstr);
        retVal = new SysFreeStringSafeHandle((nint)bstr, true);
        return hr;
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedAcceleratorKey(IUIAutomationElement* pThis, BSTR* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedAcceleratorKey(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedAccessKey(out SysFreeStringSafeHandle retVal)
    {
        BSTR bstr;
        HRESULT hr = this.get_CachedAccessKey(&bstr);
        retVal = new SysFreeStringSafeHandle((nint)bstr, true);
        return hr;
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedAccessKey(IUIAutomationElement* pThis, BSTR* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedAccessKey(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedHasKeyboardFocus(out BOOL retVal)
    {
        fixed (BOOL* retValLocal = &retVal)
        {
            return this.get_CachedHasKeyboardFocus(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedHasKeyboardFocus(IUIAutomationElement* pThis, BOOL* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedHasKeyboardFocus(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedIsKeyboardFocusable(out BOOL retVal)
    {
        fixed (BOOL* retValLocal = &retVal)
        {
            return this.get_CachedIsKeyboardFocusable(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedIsKeyboardFocusable(IUIAutomationElement* pThis, BOOL* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedIsKeyboardFocusable(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedIsEnabled(out BOOL retVal)
    {
        fixed (BOOL* retValLocal = &retVal)
        {
            return this.get_CachedIsEnabled(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedIsEnabled(IUIAutomationElement* pThis, BOOL* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedIsEnabled(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedAutomationId(out SysFreeStringSafeHandle retVal)
    {
        BSTR bstr;
        HRESULT hr = this.get_CachedAutomationId(&bstr);
        retVal = new SysFreeStringSafeHandle((nint)bstr, true);
        return hr;
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedAutomationId(IUIAutomationElement* pThis, BSTR* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedAutomationId(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedClassName(out SysFreeStringSafeHandle retVal)
    {
        BSTR bstr;
        HRESULT hr = this.get_CachedClassName(&bstr);
        retVal = new SysFreeStringSafeHandle((nint)bstr, true);
        return hr;
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedClassName(IUIAutomationElement* pThis, BSTR* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedClassName(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedHelpText(out SysFreeStringSafeHandle retVal)
    {
        BSTR bstr;
        HRESULT hr = this.get_CachedHelpText(&bstr);
        retVal = new SysFreeStringSafeHandle((nint)bstr, true);
        return hr;
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedHelpText(IUIAutomationElement* pThis, BSTR* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedHelpText(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedCulture(out int retVal)
    {
        fixed (int* retValLocal = &retVal)
        {
            return this.get_CachedCulture(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedCulture(IUIAutomationElement* pThis, int* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedCulture(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedIsControlElement(out BOOL retVal)
    {
        fixed (BOOL* retValLocal = &retVal)
        {
            return this.get_CachedIsControlElement(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedIsControlElement(IUIAutomationElement* pThis, BOOL* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedIsControlElement(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedIsContentElement(out BOOL retVal)
    {
        fixed (BOOL* retValLocal = &retVal)
        {
            return this.get_CachedIsContentElement(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedIsContentElement(IUIAutomationElement* pThis, BOOL* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedIsContentElement(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedIsPassword(out BOOL retVal)
    {
        fixed (BOOL* retValLocal = &retVal)
        {
            return this.get_CachedIsPassword(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedIsPassword(IUIAutomationElement* pThis, BOOL* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedIsPassword(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedNativeWindowHandle(out HWND retVal)
    {
        fixed (HWND* retValLocal = &retVal)
        {
            return this.get_CachedNativeWindowHandle(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedNativeWindowHandle(IUIAutomationElement* pThis, HWND* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedNativeWindowHandle(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedItemType(out SysFreeStringSafeHandle retVal)
    {
        BSTR bstr;
        HRESULT hr = this.get_CachedItemType(&bstr);
        retVal = new SysFreeStringSafeHandle((nint)bstr, true);
        return hr;
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedItemType(IUIAutomationElement* pThis, BSTR* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedItemType(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedIsOffscreen(out BOOL retVal)
    {
        fixed (BOOL* retValLocal = &retVal)
        {
            return this.get_CachedIsOffscreen(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedIsOffscreen(IUIAutomationElement* pThis, BOOL* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedIsOffscreen(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedOrientation(out OrientationType retVal)
    {
        fixed (OrientationType* retValLocal = &retVal)
        {
            return this.get_CachedOrientation(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedOrientation(IUIAutomationElement* pThis, OrientationType* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedOrientation(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedFrameworkId(out SysFreeStringSafeHandle retVal)
    {
        BSTR bstr;
        HRESULT hr = this.get_CachedFrameworkId(&bstr);
        retVal = new SysFreeStringSafeHandle((nint)bstr, true);
        return hr;
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedFrameworkId(IUIAutomationElement* pThis, BSTR* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedFrameworkId(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedIsRequiredForForm(out BOOL retVal)
    {
        fixed (BOOL* retValLocal = &retVal)
        {
            return this.get_CachedIsRequiredForForm(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedIsRequiredForForm(IUIAutomationElement* pThis, BOOL* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedIsRequiredForForm(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedItemStatus(out SysFreeStringSafeHandle retVal)
    {
        BSTR bstr;
        HRESULT hr = this.get_CachedItemStatus(&bstr);
        retVal = new SysFreeStringSafeHandle((nint)bstr, true);
        return hr;
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedItemStatus(IUIAutomationElement* pThis, BSTR* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedItemStatus(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedBoundingRectangle(out RECT retVal)
    {
        fixed (RECT* retValLocal = &retVal)
        {
            return this.get_CachedBoundingRectangle(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedBoundingRectangle(IUIAutomationElement* pThis, RECT* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedBoundingRectangle(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedLabeledBy(IUIAutomationElement* pThis, IUIAutomationElement** retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedLabeledBy(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedAriaRole(out SysFreeStringSafeHandle retVal)
    {
        BSTR bstr;
        HRESULT hr = this.get_CachedAriaRole(&bstr);
        retVal = new SysFreeStringSafeHandle((nint)bstr, true);
        return hr;
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedAriaRole(IUIAutomationElement* pThis, BSTR* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedAriaRole(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedAriaProperties(out SysFreeStringSafeHandle retVal)
    {
        BSTR bstr;
        HRESULT hr = this.get_CachedAriaProperties(&bstr);
        retVal = new SysFreeStringSafeHandle((nint)bstr, true);
        return hr;
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedAriaProperties(IUIAutomationElement* pThis, BSTR* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedAriaProperties(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedIsDataValidForForm(out BOOL retVal)
    {
        fixed (BOOL* retValLocal = &retVal)
        {
            return this.get_CachedIsDataValidForForm(retValLocal);
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedIsDataValidForForm(IUIAutomationElement* pThis, BOOL* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedIsDataValidForForm(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedControllerFor(IUIAutomationElement* pThis, IUIAutomationElementArray** retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedControllerFor(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedDescribedBy(IUIAutomationElement* pThis, IUIAutomationElementArray** retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedDescribedBy(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedFlowsTo(IUIAutomationElement* pThis, IUIAutomationElementArray** retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedFlowsTo(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT get_CachedProviderDescription(out SysFreeStringSafeHandle retVal)
    {
        BSTR bstr;
        HRESULT hr = this.get_CachedProviderDescription(&bstr);
        retVal = new SysFreeStringSafeHandle((nint)bstr, true);
        return hr;
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT get_CachedProviderDescription(IUIAutomationElement* pThis, BSTR* retVal)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.get_CachedProviderDescription(retVal);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    [OverloadResolutionPriority(1)]
    internal unsafe HRESULT GetClickablePoint(out Point clickable, out BOOL gotClickable)
    {
        fixed (BOOL* gotClickableLocal = &gotClickable)
        {
            fixed (Point* clickableLocal = &clickable)
            {
                return this.GetClickablePoint(clickableLocal, gotClickableLocal);
            }
        }
    }

    [UnmanagedCallersOnly(CallConvs = new Type[] { typeof(CallConvStdcall) })]
    private static unsafe HRESULT GetClickablePoint(IUIAutomationElement* pThis, Point* clickable, BOOL* gotClickable)
    {
        try
        {
            HRESULT hr = ComHelpers.UnwrapCCW<IUIAutomationElement, Interface>(pThis, out Interface managed);
            if (hr.Failed)
            {
                return hr;
            }
            return managed.GetClickablePoint(clickable, gotClickable);
        }
        catch (Exception ex)
        {
            return (HRESULT)ex.HResult;
        }
    }

    internal unsafe HRESULT QueryInterface<T>(out T* ppv)
        where T : unmanaged
    {
        Guid iid = typeof(T).GUID;
        void* pv;
        HRESULT hr = QueryInterface(&iid, &pv);
        if (hr.Succeeded)
        {
            ppv = (T*)pv;
        }
        else
        {
            ppv = null;
        }
        return hr;
    }

    internal static readonly Guid IID_Guid = new Guid(0xD22108AA, 0x8AC5, 0x49A5, 0x83, 0x7B, 0x37, 0xBB, 0xB3, 0xD7, 0x59, 0x1E);

    [ComImport, Guid("D22108AA-8AC5-49A5-837B-37BBB3D7591E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [SupportedOSPlatform("windows6.1")]
    internal interface Interface
    {
        [PreserveSig]
        HRESULT SetFocus();

        [PreserveSig]
        unsafe HRESULT GetRuntimeId(SAFEARRAY** runtimeId);

        [PreserveSig]
        unsafe HRESULT FindFirst(TreeScope scope, IUIAutomationCondition* condition, IUIAutomationElement** found);

        [PreserveSig]
        unsafe HRESULT FindAll(TreeScope scope, IUIAutomationCondition* condition, IUIAutomationElementArray** found);

        [PreserveSig]
        unsafe HRESULT FindFirstBuildCache(TreeScope scope, IUIAutomationCondition* condition, IUIAutomationCacheRequest* cacheRequest, IUIAutomationElement** found);

        [PreserveSig]
        unsafe HRESULT FindAllBuildCache(TreeScope scope, IUIAutomationCondition* condition, IUIAutomationCacheRequest* cacheRequest, IUIAutomationElementArray** found);

        [PreserveSig]
        unsafe HRESULT BuildUpdatedCache(IUIAutomationCacheRequest* cacheRequest, IUIAutomationElement** updatedElement);

        [PreserveSig]
        unsafe HRESULT GetCurrentPropertyValue(UIA_PROPERTY_ID propertyId, VARIANT* retVal);

        [PreserveSig]
        unsafe HRESULT GetCurrentPropertyValueEx(UIA_PROPERTY_ID propertyId, BOOL ignoreDefaultValue, VARIANT* retVal);

        [PreserveSig]
        unsafe HRESULT GetCachedPropertyValue(UIA_PROPERTY_ID propertyId, VARIANT* retVal);

        [PreserveSig]
        unsafe HRESULT GetCachedPropertyValueEx(UIA_PROPERTY_ID propertyId, BOOL ignoreDefaultValue, VARIANT* retVal);

        [PreserveSig]
        unsafe HRESULT GetCurrentPatternAs(UIA_PATTERN_ID patternId, Guid* riid, void** patternObject);

        [PreserveSig]
        unsafe HRESULT GetCachedPatternAs(UIA_PATTERN_ID patternId, Guid* riid, void** patternObject);

        [PreserveSig]
        unsafe HRESULT GetCurrentPattern(UIA_PATTERN_ID patternId, IUnknown** patternObject);

        [PreserveSig]
        unsafe HRESULT GetCachedPattern(UIA_PATTERN_ID patternId, IUnknown** patternObject);

        [PreserveSig]
        unsafe HRESULT GetCachedParent(IUIAutomationElement** parent);

        [PreserveSig]
        unsafe HRESULT GetCachedChildren(IUIAutomationElementArray** children);

        [PreserveSig]
        unsafe HRESULT get_CurrentProcessId(int* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentControlType(UIA_CONTROLTYPE_ID* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentLocalizedControlType(BSTR* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentName(BSTR* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentAcceleratorKey(BSTR* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentAccessKey(BSTR* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentHasKeyboardFocus(BOOL* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentIsKeyboardFocusable(BOOL* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentIsEnabled(BOOL* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentAutomationId(BSTR* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentClassName(BSTR* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentHelpText(BSTR* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentCulture(int* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentIsControlElement(BOOL* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentIsContentElement(BOOL* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentIsPassword(BOOL* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentNativeWindowHandle(HWND* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentItemType(BSTR* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentIsOffscreen(BOOL* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentOrientation(OrientationType* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentFrameworkId(BSTR* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentIsRequiredForForm(BOOL* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentItemStatus(BSTR* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentBoundingRectangle(RECT* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentLabeledBy(IUIAutomationElement** retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentAriaRole(BSTR* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentAriaProperties(BSTR* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentIsDataValidForForm(BOOL* retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentControllerFor(IUIAutomationElementArray** retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentDescribedBy(IUIAutomationElementArray** retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentFlowsTo(IUIAutomationElementArray** retVal);

        [PreserveSig]
        unsafe HRESULT get_CurrentProviderDescription(BSTR* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedProcessId(int* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedControlType(UIA_CONTROLTYPE_ID* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedLocalizedControlType(BSTR* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedName(BSTR* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedAcceleratorKey(BSTR* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedAccessKey(BSTR* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedHasKeyboardFocus(BOOL* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedIsKeyboardFocusable(BOOL* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedIsEnabled(BOOL* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedAutomationId(BSTR* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedClassName(BSTR* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedHelpText(BSTR* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedCulture(int* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedIsControlElement(BOOL* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedIsContentElement(BOOL* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedIsPassword(BOOL* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedNativeWindowHandle(HWND* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedItemType(BSTR* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedIsOffscreen(BOOL* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedOrientation(OrientationType* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedFrameworkId(BSTR* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedIsRequiredForForm(BOOL* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedItemStatus(BSTR* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedBoundingRectangle(RECT* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedLabeledBy(IUIAutomationElement** retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedAriaRole(BSTR* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedAriaProperties(BSTR* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedIsDataValidForForm(BOOL* retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedControllerFor(IUIAutomationElementArray** retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedDescribedBy(IUIAutomationElementArray** retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedFlowsTo(IUIAutomationElementArray** retVal);

        [PreserveSig]
        unsafe HRESULT get_CachedProviderDescription(BSTR* retVal);

        [PreserveSig]
        unsafe HRESULT GetClickablePoint(Point* clickable, BOOL* gotClickable);
    }

    internal struct Vtbl
    {
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, Guid*, void**, HRESULT> QueryInterface_1;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, uint> AddRef_2;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, uint> Release_3;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, HRESULT> SetFocus_4;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, SAFEARRAY**, HRESULT> GetRuntimeId_5;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, TreeScope, IUIAutomationCondition*, IUIAutomationElement**, HRESULT> FindFirst_6;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, TreeScope, IUIAutomationCondition*, IUIAutomationElementArray**, HRESULT> FindAll_7;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, TreeScope, IUIAutomationCondition*, IUIAutomationCacheRequest*, IUIAutomationElement**, HRESULT> FindFirstBuildCache_8;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, TreeScope, IUIAutomationCondition*, IUIAutomationCacheRequest*, IUIAutomationElementArray**, HRESULT> FindAllBuildCache_9;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, IUIAutomationCacheRequest*, IUIAutomationElement**, HRESULT> BuildUpdatedCache_10;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, UIA_PROPERTY_ID, VARIANT*, HRESULT> GetCurrentPropertyValue_11;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, UIA_PROPERTY_ID, BOOL, VARIANT*, HRESULT> GetCurrentPropertyValueEx_12;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, UIA_PROPERTY_ID, VARIANT*, HRESULT> GetCachedPropertyValue_13;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, UIA_PROPERTY_ID, BOOL, VARIANT*, HRESULT> GetCachedPropertyValueEx_14;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, UIA_PATTERN_ID, Guid*, void**, HRESULT> GetCurrentPatternAs_15;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, UIA_PATTERN_ID, Guid*, void**, HRESULT> GetCachedPatternAs_16;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, UIA_PATTERN_ID, IUnknown**, HRESULT> GetCurrentPattern_17;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, UIA_PATTERN_ID, IUnknown**, HRESULT> GetCachedPattern_18;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, IUIAutomationElement**, HRESULT> GetCachedParent_19;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, IUIAutomationElementArray**, HRESULT> GetCachedChildren_20;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, int*, HRESULT> get_CurrentProcessId_21;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, UIA_CONTROLTYPE_ID*, HRESULT> get_CurrentControlType_22;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT> get_CurrentLocalizedControlType_23;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT> get_CurrentName_24;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT> get_CurrentAcceleratorKey_25;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT> get_CurrentAccessKey_26;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT> get_CurrentHasKeyboardFocus_27;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT> get_CurrentIsKeyboardFocusable_28;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT> get_CurrentIsEnabled_29;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT> get_CurrentAutomationId_30;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT> get_CurrentClassName_31;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT> get_CurrentHelpText_32;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, int*, HRESULT> get_CurrentCulture_33;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT> get_CurrentIsControlElement_34;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT> get_CurrentIsContentElement_35;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT> get_CurrentIsPassword_36;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, HWND*, HRESULT> get_CurrentNativeWindowHandle_37;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT> get_CurrentItemType_38;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT> get_CurrentIsOffscreen_39;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, OrientationType*, HRESULT> get_CurrentOrientation_40;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT> get_CurrentFrameworkId_41;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT> get_CurrentIsRequiredForForm_42;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT> get_CurrentItemStatus_43;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, RECT*, HRESULT> get_CurrentBoundingRectangle_44;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, IUIAutomationElement**, HRESULT> get_CurrentLabeledBy_45;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT> get_CurrentAriaRole_46;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT> get_CurrentAriaProperties_47;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT> get_CurrentIsDataValidForForm_48;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, IUIAutomationElementArray**, HRESULT> get_CurrentControllerFor_49;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, IUIAutomationElementArray**, HRESULT> get_CurrentDescribedBy_50;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, IUIAutomationElementArray**, HRESULT> get_CurrentFlowsTo_51;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT> get_CurrentProviderDescription_52;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, int*, HRESULT> get_CachedProcessId_53;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, UIA_CONTROLTYPE_ID*, HRESULT> get_CachedControlType_54;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT> get_CachedLocalizedControlType_55;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT> get_CachedName_56;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT> get_CachedAcceleratorKey_57;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT> get_CachedAccessKey_58;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT> get_CachedHasKeyboardFocus_59;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT> get_CachedIsKeyboardFocusable_60;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT> get_CachedIsEnabled_61;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT> get_CachedAutomationId_62;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT> get_CachedClassName_63;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT> get_CachedHelpText_64;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, int*, HRESULT> get_CachedCulture_65;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT> get_CachedIsControlElement_66;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT> get_CachedIsContentElement_67;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT> get_CachedIsPassword_68;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, HWND*, HRESULT> get_CachedNativeWindowHandle_69;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT> get_CachedItemType_70;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT> get_CachedIsOffscreen_71;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, OrientationType*, HRESULT> get_CachedOrientation_72;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT> get_CachedFrameworkId_73;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT> get_CachedIsRequiredForForm_74;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT> get_CachedItemStatus_75;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, RECT*, HRESULT> get_CachedBoundingRectangle_76;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, IUIAutomationElement**, HRESULT> get_CachedLabeledBy_77;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT> get_CachedAriaRole_78;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT> get_CachedAriaProperties_79;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT> get_CachedIsDataValidForForm_80;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, IUIAutomationElementArray**, HRESULT> get_CachedControllerFor_81;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, IUIAutomationElementArray**, HRESULT> get_CachedDescribedBy_82;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, IUIAutomationElementArray**, HRESULT> get_CachedFlowsTo_83;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT> get_CachedProviderDescription_84;
        internal unsafe delegate* unmanaged[Stdcall]<IUIAutomationElement*, Point*, BOOL*, HRESULT> GetClickablePoint_85;
    }
}
