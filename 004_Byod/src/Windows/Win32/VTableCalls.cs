// Hand-kept in the style of the CsWin32 output (the generator is not served here): the raw vtable
// calls of the COM structs whose generated files hold only their friendly overloads and thunks.
using global::System;
using global::System.Runtime.CompilerServices;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;
using Windows.Win32.System.Variant;
using Point = global::System.Drawing.Point;

namespace Windows.Win32.UI.Accessibility
{
    internal unsafe partial struct IAccessible
    {
        internal unsafe HRESULT QueryInterface(Guid* p0, void** p1) => ((delegate* unmanaged[Stdcall]<IAccessible*, Guid*, void**, HRESULT>)lpVtbl[0])((IAccessible*)Unsafe.AsPointer(ref this), p0, p1);

        internal unsafe uint AddRef() => ((delegate* unmanaged[Stdcall]<IAccessible*, uint>)lpVtbl[1])((IAccessible*)Unsafe.AsPointer(ref this));

        internal unsafe uint Release() => ((delegate* unmanaged[Stdcall]<IAccessible*, uint>)lpVtbl[2])((IAccessible*)Unsafe.AsPointer(ref this));

        internal unsafe HRESULT GetTypeInfoCount(uint* p0) => ((delegate* unmanaged[Stdcall]<IAccessible*, uint*, HRESULT>)lpVtbl[3])((IAccessible*)Unsafe.AsPointer(ref this), p0);

        internal unsafe HRESULT GetTypeInfo(uint p0, uint p1, ITypeInfo** p2) => ((delegate* unmanaged[Stdcall]<IAccessible*, uint, uint, ITypeInfo**, HRESULT>)lpVtbl[4])((IAccessible*)Unsafe.AsPointer(ref this), p0, p1, p2);

        internal unsafe HRESULT GetIDsOfNames(Guid* p0, PWSTR* p1, uint p2, uint p3, int* p4) => ((delegate* unmanaged[Stdcall]<IAccessible*, Guid*, PWSTR*, uint, uint, int*, HRESULT>)lpVtbl[5])((IAccessible*)Unsafe.AsPointer(ref this), p0, p1, p2, p3, p4);

        internal unsafe HRESULT Invoke(int p0, Guid* p1, uint p2, DISPATCH_FLAGS p3, DISPPARAMS* p4, VARIANT* p5, EXCEPINFO* p6, uint* p7) => ((delegate* unmanaged[Stdcall]<IAccessible*, int, Guid*, uint, DISPATCH_FLAGS, DISPPARAMS*, VARIANT*, EXCEPINFO*, uint*, HRESULT>)lpVtbl[6])((IAccessible*)Unsafe.AsPointer(ref this), p0, p1, p2, p3, p4, p5, p6, p7);

        internal unsafe HRESULT get_accParent(IDispatch** p0) => ((delegate* unmanaged[Stdcall]<IAccessible*, IDispatch**, HRESULT>)lpVtbl[7])((IAccessible*)Unsafe.AsPointer(ref this), p0);

        internal unsafe HRESULT get_accChildCount(int* p0) => ((delegate* unmanaged[Stdcall]<IAccessible*, int*, HRESULT>)lpVtbl[8])((IAccessible*)Unsafe.AsPointer(ref this), p0);

        internal unsafe HRESULT get_accChild(VARIANT p0, IDispatch** p1) => ((delegate* unmanaged[Stdcall]<IAccessible*, VARIANT, IDispatch**, HRESULT>)lpVtbl[9])((IAccessible*)Unsafe.AsPointer(ref this), p0, p1);

        internal unsafe HRESULT get_accName(VARIANT p0, BSTR* p1) => ((delegate* unmanaged[Stdcall]<IAccessible*, VARIANT, BSTR*, HRESULT>)lpVtbl[10])((IAccessible*)Unsafe.AsPointer(ref this), p0, p1);

        internal unsafe HRESULT get_accValue(VARIANT p0, BSTR* p1) => ((delegate* unmanaged[Stdcall]<IAccessible*, VARIANT, BSTR*, HRESULT>)lpVtbl[11])((IAccessible*)Unsafe.AsPointer(ref this), p0, p1);

        internal unsafe HRESULT get_accDescription(VARIANT p0, BSTR* p1) => ((delegate* unmanaged[Stdcall]<IAccessible*, VARIANT, BSTR*, HRESULT>)lpVtbl[12])((IAccessible*)Unsafe.AsPointer(ref this), p0, p1);

        internal unsafe HRESULT get_accRole(VARIANT p0, VARIANT* p1) => ((delegate* unmanaged[Stdcall]<IAccessible*, VARIANT, VARIANT*, HRESULT>)lpVtbl[13])((IAccessible*)Unsafe.AsPointer(ref this), p0, p1);

        internal unsafe HRESULT get_accState(VARIANT p0, VARIANT* p1) => ((delegate* unmanaged[Stdcall]<IAccessible*, VARIANT, VARIANT*, HRESULT>)lpVtbl[14])((IAccessible*)Unsafe.AsPointer(ref this), p0, p1);

        internal unsafe HRESULT get_accHelp(VARIANT p0, BSTR* p1) => ((delegate* unmanaged[Stdcall]<IAccessible*, VARIANT, BSTR*, HRESULT>)lpVtbl[15])((IAccessible*)Unsafe.AsPointer(ref this), p0, p1);

        internal unsafe HRESULT get_accHelpTopic(BSTR* p0, VARIANT p1, int* p2) => ((delegate* unmanaged[Stdcall]<IAccessible*, BSTR*, VARIANT, int*, HRESULT>)lpVtbl[16])((IAccessible*)Unsafe.AsPointer(ref this), p0, p1, p2);

        internal unsafe HRESULT get_accKeyboardShortcut(VARIANT p0, BSTR* p1) => ((delegate* unmanaged[Stdcall]<IAccessible*, VARIANT, BSTR*, HRESULT>)lpVtbl[17])((IAccessible*)Unsafe.AsPointer(ref this), p0, p1);

        internal unsafe HRESULT get_accFocus(VARIANT* p0) => ((delegate* unmanaged[Stdcall]<IAccessible*, VARIANT*, HRESULT>)lpVtbl[18])((IAccessible*)Unsafe.AsPointer(ref this), p0);

        internal unsafe HRESULT get_accSelection(VARIANT* p0) => ((delegate* unmanaged[Stdcall]<IAccessible*, VARIANT*, HRESULT>)lpVtbl[19])((IAccessible*)Unsafe.AsPointer(ref this), p0);

        internal unsafe HRESULT get_accDefaultAction(VARIANT p0, BSTR* p1) => ((delegate* unmanaged[Stdcall]<IAccessible*, VARIANT, BSTR*, HRESULT>)lpVtbl[20])((IAccessible*)Unsafe.AsPointer(ref this), p0, p1);

        internal unsafe HRESULT accSelect(int p0, VARIANT p1) => ((delegate* unmanaged[Stdcall]<IAccessible*, int, VARIANT, HRESULT>)lpVtbl[21])((IAccessible*)Unsafe.AsPointer(ref this), p0, p1);

        internal unsafe HRESULT accLocation(int* p0, int* p1, int* p2, int* p3, VARIANT p4) => ((delegate* unmanaged[Stdcall]<IAccessible*, int*, int*, int*, int*, VARIANT, HRESULT>)lpVtbl[22])((IAccessible*)Unsafe.AsPointer(ref this), p0, p1, p2, p3, p4);

        internal unsafe HRESULT accNavigate(int p0, VARIANT p1, VARIANT* p2) => ((delegate* unmanaged[Stdcall]<IAccessible*, int, VARIANT, VARIANT*, HRESULT>)lpVtbl[23])((IAccessible*)Unsafe.AsPointer(ref this), p0, p1, p2);

        internal unsafe HRESULT accHitTest(int p0, int p1, VARIANT* p2) => ((delegate* unmanaged[Stdcall]<IAccessible*, int, int, VARIANT*, HRESULT>)lpVtbl[24])((IAccessible*)Unsafe.AsPointer(ref this), p0, p1, p2);

        internal unsafe HRESULT accDoDefaultAction(VARIANT p0) => ((delegate* unmanaged[Stdcall]<IAccessible*, VARIANT, HRESULT>)lpVtbl[25])((IAccessible*)Unsafe.AsPointer(ref this), p0);

        internal unsafe HRESULT put_accName(VARIANT p0, BSTR p1) => ((delegate* unmanaged[Stdcall]<IAccessible*, VARIANT, BSTR, HRESULT>)lpVtbl[26])((IAccessible*)Unsafe.AsPointer(ref this), p0, p1);

        internal unsafe HRESULT put_accValue(VARIANT p0, BSTR p1) => ((delegate* unmanaged[Stdcall]<IAccessible*, VARIANT, BSTR, HRESULT>)lpVtbl[27])((IAccessible*)Unsafe.AsPointer(ref this), p0, p1);
    }
}

namespace Windows.Win32.UI.Accessibility
{
    internal unsafe partial struct IUIAutomationElementArray
    {
        internal unsafe HRESULT QueryInterface(Guid* p0, void** p1) => ((delegate* unmanaged[Stdcall]<IUIAutomationElementArray*, Guid*, void**, HRESULT>)lpVtbl[0])((IUIAutomationElementArray*)Unsafe.AsPointer(ref this), p0, p1);

        internal unsafe uint AddRef() => ((delegate* unmanaged[Stdcall]<IUIAutomationElementArray*, uint>)lpVtbl[1])((IUIAutomationElementArray*)Unsafe.AsPointer(ref this));

        internal unsafe uint Release() => ((delegate* unmanaged[Stdcall]<IUIAutomationElementArray*, uint>)lpVtbl[2])((IUIAutomationElementArray*)Unsafe.AsPointer(ref this));

        internal unsafe HRESULT get_Length(int* length) => ((delegate* unmanaged[Stdcall]<IUIAutomationElementArray*, int*, HRESULT>)lpVtbl[3])((IUIAutomationElementArray*)Unsafe.AsPointer(ref this), length);

        internal unsafe HRESULT GetElement(int index, IUIAutomationElement** element) => ((delegate* unmanaged[Stdcall]<IUIAutomationElementArray*, int, IUIAutomationElement**, HRESULT>)lpVtbl[4])((IUIAutomationElementArray*)Unsafe.AsPointer(ref this), index, element);
    }
}

namespace Windows.Win32.UI.Accessibility
{
    internal unsafe partial struct IUIAutomationFocusChangedEventHandler
    {
        internal unsafe HRESULT QueryInterface(Guid* p0, void** p1) => ((delegate* unmanaged[Stdcall]<IUIAutomationFocusChangedEventHandler*, Guid*, void**, HRESULT>)lpVtbl[0])((IUIAutomationFocusChangedEventHandler*)Unsafe.AsPointer(ref this), p0, p1);

        internal unsafe uint AddRef() => ((delegate* unmanaged[Stdcall]<IUIAutomationFocusChangedEventHandler*, uint>)lpVtbl[1])((IUIAutomationFocusChangedEventHandler*)Unsafe.AsPointer(ref this));

        internal unsafe uint Release() => ((delegate* unmanaged[Stdcall]<IUIAutomationFocusChangedEventHandler*, uint>)lpVtbl[2])((IUIAutomationFocusChangedEventHandler*)Unsafe.AsPointer(ref this));

        internal unsafe HRESULT HandleFocusChangedEvent(IUIAutomationElement* p0) => ((delegate* unmanaged[Stdcall]<IUIAutomationFocusChangedEventHandler*, IUIAutomationElement*, HRESULT>)lpVtbl[3])((IUIAutomationFocusChangedEventHandler*)Unsafe.AsPointer(ref this), p0);
    }
}

namespace Windows.Win32.UI.Accessibility
{
    internal unsafe partial struct IUIAutomationCondition
    {
        internal unsafe HRESULT QueryInterface(Guid* p0, void** p1) => ((delegate* unmanaged[Stdcall]<IUIAutomationCondition*, Guid*, void**, HRESULT>)lpVtbl[0])((IUIAutomationCondition*)Unsafe.AsPointer(ref this), p0, p1);

        internal unsafe uint AddRef() => ((delegate* unmanaged[Stdcall]<IUIAutomationCondition*, uint>)lpVtbl[1])((IUIAutomationCondition*)Unsafe.AsPointer(ref this));

        internal unsafe uint Release() => ((delegate* unmanaged[Stdcall]<IUIAutomationCondition*, uint>)lpVtbl[2])((IUIAutomationCondition*)Unsafe.AsPointer(ref this));
    }
}

namespace Windows.Win32.UI.Accessibility
{
    internal unsafe partial struct IUIAutomationCacheRequest
    {
        internal unsafe HRESULT QueryInterface(Guid* p0, void** p1) => ((delegate* unmanaged[Stdcall]<IUIAutomationCacheRequest*, Guid*, void**, HRESULT>)lpVtbl[0])((IUIAutomationCacheRequest*)Unsafe.AsPointer(ref this), p0, p1);

        internal unsafe uint AddRef() => ((delegate* unmanaged[Stdcall]<IUIAutomationCacheRequest*, uint>)lpVtbl[1])((IUIAutomationCacheRequest*)Unsafe.AsPointer(ref this));

        internal unsafe uint Release() => ((delegate* unmanaged[Stdcall]<IUIAutomationCacheRequest*, uint>)lpVtbl[2])((IUIAutomationCacheRequest*)Unsafe.AsPointer(ref this));

        internal unsafe HRESULT AddProperty(UIA_PROPERTY_ID propertyId) => ((delegate* unmanaged[Stdcall]<IUIAutomationCacheRequest*, UIA_PROPERTY_ID, HRESULT>)lpVtbl[3])((IUIAutomationCacheRequest*)Unsafe.AsPointer(ref this), propertyId);

        internal unsafe HRESULT AddPattern(UIA_PATTERN_ID patternId) => ((delegate* unmanaged[Stdcall]<IUIAutomationCacheRequest*, UIA_PATTERN_ID, HRESULT>)lpVtbl[4])((IUIAutomationCacheRequest*)Unsafe.AsPointer(ref this), patternId);

        internal unsafe HRESULT Clone(IUIAutomationCacheRequest** clonedRequest) => ((delegate* unmanaged[Stdcall]<IUIAutomationCacheRequest*, IUIAutomationCacheRequest**, HRESULT>)lpVtbl[5])((IUIAutomationCacheRequest*)Unsafe.AsPointer(ref this), clonedRequest);

        internal unsafe HRESULT get_TreeScope(TreeScope* scope) => ((delegate* unmanaged[Stdcall]<IUIAutomationCacheRequest*, TreeScope*, HRESULT>)lpVtbl[6])((IUIAutomationCacheRequest*)Unsafe.AsPointer(ref this), scope);

        internal unsafe HRESULT put_TreeScope(TreeScope scope) => ((delegate* unmanaged[Stdcall]<IUIAutomationCacheRequest*, TreeScope, HRESULT>)lpVtbl[7])((IUIAutomationCacheRequest*)Unsafe.AsPointer(ref this), scope);

        internal unsafe HRESULT get_TreeFilter(IUIAutomationCondition** filter) => ((delegate* unmanaged[Stdcall]<IUIAutomationCacheRequest*, IUIAutomationCondition**, HRESULT>)lpVtbl[8])((IUIAutomationCacheRequest*)Unsafe.AsPointer(ref this), filter);

        internal unsafe HRESULT put_TreeFilter(IUIAutomationCondition* filter) => ((delegate* unmanaged[Stdcall]<IUIAutomationCacheRequest*, IUIAutomationCondition*, HRESULT>)lpVtbl[9])((IUIAutomationCacheRequest*)Unsafe.AsPointer(ref this), filter);

        internal unsafe HRESULT get_AutomationElementMode(AutomationElementMode* mode) => ((delegate* unmanaged[Stdcall]<IUIAutomationCacheRequest*, AutomationElementMode*, HRESULT>)lpVtbl[10])((IUIAutomationCacheRequest*)Unsafe.AsPointer(ref this), mode);

        internal unsafe HRESULT put_AutomationElementMode(AutomationElementMode mode) => ((delegate* unmanaged[Stdcall]<IUIAutomationCacheRequest*, AutomationElementMode, HRESULT>)lpVtbl[11])((IUIAutomationCacheRequest*)Unsafe.AsPointer(ref this), mode);
    }
}

namespace Windows.Win32.UI.Accessibility
{
    internal unsafe partial struct IUIAutomationElement
    {
        internal unsafe HRESULT QueryInterface(Guid* p0, void** p1) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, Guid*, void**, HRESULT>)lpVtbl[0])((IUIAutomationElement*)Unsafe.AsPointer(ref this), p0, p1);

        internal unsafe uint AddRef() => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, uint>)lpVtbl[1])((IUIAutomationElement*)Unsafe.AsPointer(ref this));

        internal unsafe uint Release() => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, uint>)lpVtbl[2])((IUIAutomationElement*)Unsafe.AsPointer(ref this));

        internal unsafe HRESULT SetFocus() => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, HRESULT>)lpVtbl[3])((IUIAutomationElement*)Unsafe.AsPointer(ref this));

        internal unsafe HRESULT GetRuntimeId(SAFEARRAY** runtimeId) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, SAFEARRAY**, HRESULT>)lpVtbl[4])((IUIAutomationElement*)Unsafe.AsPointer(ref this), runtimeId);

        internal unsafe HRESULT FindFirst(TreeScope scope, IUIAutomationCondition* condition, IUIAutomationElement** found) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, TreeScope, IUIAutomationCondition*, IUIAutomationElement**, HRESULT>)lpVtbl[5])((IUIAutomationElement*)Unsafe.AsPointer(ref this), scope, condition, found);

        internal unsafe HRESULT FindAll(TreeScope scope, IUIAutomationCondition* condition, IUIAutomationElementArray** found) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, TreeScope, IUIAutomationCondition*, IUIAutomationElementArray**, HRESULT>)lpVtbl[6])((IUIAutomationElement*)Unsafe.AsPointer(ref this), scope, condition, found);

        internal unsafe HRESULT FindFirstBuildCache(TreeScope scope, IUIAutomationCondition* condition, IUIAutomationCacheRequest* cacheRequest, IUIAutomationElement** found) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, TreeScope, IUIAutomationCondition*, IUIAutomationCacheRequest*, IUIAutomationElement**, HRESULT>)lpVtbl[7])((IUIAutomationElement*)Unsafe.AsPointer(ref this), scope, condition, cacheRequest, found);

        internal unsafe HRESULT FindAllBuildCache(TreeScope scope, IUIAutomationCondition* condition, IUIAutomationCacheRequest* cacheRequest, IUIAutomationElementArray** found) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, TreeScope, IUIAutomationCondition*, IUIAutomationCacheRequest*, IUIAutomationElementArray**, HRESULT>)lpVtbl[8])((IUIAutomationElement*)Unsafe.AsPointer(ref this), scope, condition, cacheRequest, found);

        internal unsafe HRESULT BuildUpdatedCache(IUIAutomationCacheRequest* cacheRequest, IUIAutomationElement** updatedElement) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, IUIAutomationCacheRequest*, IUIAutomationElement**, HRESULT>)lpVtbl[9])((IUIAutomationElement*)Unsafe.AsPointer(ref this), cacheRequest, updatedElement);

        internal unsafe HRESULT GetCurrentPropertyValue(UIA_PROPERTY_ID propertyId, VARIANT* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, UIA_PROPERTY_ID, VARIANT*, HRESULT>)lpVtbl[10])((IUIAutomationElement*)Unsafe.AsPointer(ref this), propertyId, retVal);

        internal unsafe HRESULT GetCurrentPropertyValueEx(UIA_PROPERTY_ID propertyId, BOOL ignoreDefaultValue, VARIANT* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, UIA_PROPERTY_ID, BOOL, VARIANT*, HRESULT>)lpVtbl[11])((IUIAutomationElement*)Unsafe.AsPointer(ref this), propertyId, ignoreDefaultValue, retVal);

        internal unsafe HRESULT GetCachedPropertyValue(UIA_PROPERTY_ID propertyId, VARIANT* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, UIA_PROPERTY_ID, VARIANT*, HRESULT>)lpVtbl[12])((IUIAutomationElement*)Unsafe.AsPointer(ref this), propertyId, retVal);

        internal unsafe HRESULT GetCachedPropertyValueEx(UIA_PROPERTY_ID propertyId, BOOL ignoreDefaultValue, VARIANT* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, UIA_PROPERTY_ID, BOOL, VARIANT*, HRESULT>)lpVtbl[13])((IUIAutomationElement*)Unsafe.AsPointer(ref this), propertyId, ignoreDefaultValue, retVal);

        internal unsafe HRESULT GetCurrentPatternAs(UIA_PATTERN_ID patternId, Guid* riid, void** patternObject) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, UIA_PATTERN_ID, Guid*, void**, HRESULT>)lpVtbl[14])((IUIAutomationElement*)Unsafe.AsPointer(ref this), patternId, riid, patternObject);

        internal unsafe HRESULT GetCachedPatternAs(UIA_PATTERN_ID patternId, Guid* riid, void** patternObject) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, UIA_PATTERN_ID, Guid*, void**, HRESULT>)lpVtbl[15])((IUIAutomationElement*)Unsafe.AsPointer(ref this), patternId, riid, patternObject);

        internal unsafe HRESULT GetCurrentPattern(UIA_PATTERN_ID patternId, IUnknown** patternObject) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, UIA_PATTERN_ID, IUnknown**, HRESULT>)lpVtbl[16])((IUIAutomationElement*)Unsafe.AsPointer(ref this), patternId, patternObject);

        internal unsafe HRESULT GetCachedPattern(UIA_PATTERN_ID patternId, IUnknown** patternObject) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, UIA_PATTERN_ID, IUnknown**, HRESULT>)lpVtbl[17])((IUIAutomationElement*)Unsafe.AsPointer(ref this), patternId, patternObject);

        internal unsafe HRESULT GetCachedParent(IUIAutomationElement** parent) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, IUIAutomationElement**, HRESULT>)lpVtbl[18])((IUIAutomationElement*)Unsafe.AsPointer(ref this), parent);

        internal unsafe HRESULT GetCachedChildren(IUIAutomationElementArray** children) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, IUIAutomationElementArray**, HRESULT>)lpVtbl[19])((IUIAutomationElement*)Unsafe.AsPointer(ref this), children);

        internal unsafe HRESULT get_CurrentProcessId(int* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, int*, HRESULT>)lpVtbl[20])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentControlType(UIA_CONTROLTYPE_ID* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, UIA_CONTROLTYPE_ID*, HRESULT>)lpVtbl[21])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentLocalizedControlType(BSTR* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT>)lpVtbl[22])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentName(BSTR* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT>)lpVtbl[23])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentAcceleratorKey(BSTR* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT>)lpVtbl[24])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentAccessKey(BSTR* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT>)lpVtbl[25])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentHasKeyboardFocus(BOOL* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT>)lpVtbl[26])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentIsKeyboardFocusable(BOOL* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT>)lpVtbl[27])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentIsEnabled(BOOL* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT>)lpVtbl[28])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentAutomationId(BSTR* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT>)lpVtbl[29])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentClassName(BSTR* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT>)lpVtbl[30])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentHelpText(BSTR* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT>)lpVtbl[31])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentCulture(int* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, int*, HRESULT>)lpVtbl[32])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentIsControlElement(BOOL* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT>)lpVtbl[33])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentIsContentElement(BOOL* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT>)lpVtbl[34])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentIsPassword(BOOL* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT>)lpVtbl[35])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentNativeWindowHandle(HWND* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, HWND*, HRESULT>)lpVtbl[36])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentItemType(BSTR* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT>)lpVtbl[37])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentIsOffscreen(BOOL* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT>)lpVtbl[38])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentOrientation(OrientationType* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, OrientationType*, HRESULT>)lpVtbl[39])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentFrameworkId(BSTR* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT>)lpVtbl[40])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentIsRequiredForForm(BOOL* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT>)lpVtbl[41])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentItemStatus(BSTR* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT>)lpVtbl[42])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentBoundingRectangle(RECT* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, RECT*, HRESULT>)lpVtbl[43])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentLabeledBy(IUIAutomationElement** retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, IUIAutomationElement**, HRESULT>)lpVtbl[44])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentAriaRole(BSTR* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT>)lpVtbl[45])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentAriaProperties(BSTR* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT>)lpVtbl[46])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentIsDataValidForForm(BOOL* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT>)lpVtbl[47])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentControllerFor(IUIAutomationElementArray** retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, IUIAutomationElementArray**, HRESULT>)lpVtbl[48])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentDescribedBy(IUIAutomationElementArray** retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, IUIAutomationElementArray**, HRESULT>)lpVtbl[49])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentFlowsTo(IUIAutomationElementArray** retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, IUIAutomationElementArray**, HRESULT>)lpVtbl[50])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CurrentProviderDescription(BSTR* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT>)lpVtbl[51])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedProcessId(int* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, int*, HRESULT>)lpVtbl[52])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedControlType(UIA_CONTROLTYPE_ID* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, UIA_CONTROLTYPE_ID*, HRESULT>)lpVtbl[53])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedLocalizedControlType(BSTR* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT>)lpVtbl[54])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedName(BSTR* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT>)lpVtbl[55])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedAcceleratorKey(BSTR* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT>)lpVtbl[56])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedAccessKey(BSTR* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT>)lpVtbl[57])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedHasKeyboardFocus(BOOL* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT>)lpVtbl[58])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedIsKeyboardFocusable(BOOL* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT>)lpVtbl[59])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedIsEnabled(BOOL* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT>)lpVtbl[60])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedAutomationId(BSTR* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT>)lpVtbl[61])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedClassName(BSTR* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT>)lpVtbl[62])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedHelpText(BSTR* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT>)lpVtbl[63])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedCulture(int* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, int*, HRESULT>)lpVtbl[64])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedIsControlElement(BOOL* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT>)lpVtbl[65])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedIsContentElement(BOOL* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT>)lpVtbl[66])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedIsPassword(BOOL* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT>)lpVtbl[67])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedNativeWindowHandle(HWND* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, HWND*, HRESULT>)lpVtbl[68])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedItemType(BSTR* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT>)lpVtbl[69])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedIsOffscreen(BOOL* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT>)lpVtbl[70])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedOrientation(OrientationType* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, OrientationType*, HRESULT>)lpVtbl[71])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedFrameworkId(BSTR* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT>)lpVtbl[72])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedIsRequiredForForm(BOOL* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT>)lpVtbl[73])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedItemStatus(BSTR* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT>)lpVtbl[74])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedBoundingRectangle(RECT* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, RECT*, HRESULT>)lpVtbl[75])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedLabeledBy(IUIAutomationElement** retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, IUIAutomationElement**, HRESULT>)lpVtbl[76])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedAriaRole(BSTR* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT>)lpVtbl[77])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedAriaProperties(BSTR* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT>)lpVtbl[78])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedIsDataValidForForm(BOOL* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BOOL*, HRESULT>)lpVtbl[79])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedControllerFor(IUIAutomationElementArray** retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, IUIAutomationElementArray**, HRESULT>)lpVtbl[80])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedDescribedBy(IUIAutomationElementArray** retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, IUIAutomationElementArray**, HRESULT>)lpVtbl[81])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedFlowsTo(IUIAutomationElementArray** retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, IUIAutomationElementArray**, HRESULT>)lpVtbl[82])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT get_CachedProviderDescription(BSTR* retVal) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, BSTR*, HRESULT>)lpVtbl[83])((IUIAutomationElement*)Unsafe.AsPointer(ref this), retVal);

        internal unsafe HRESULT GetClickablePoint(Point* clickable, BOOL* gotClickable) => ((delegate* unmanaged[Stdcall]<IUIAutomationElement*, Point*, BOOL*, HRESULT>)lpVtbl[84])((IUIAutomationElement*)Unsafe.AsPointer(ref this), clickable, gotClickable);
    }
}

namespace Windows.Win32.UI.Accessibility
{
    internal unsafe partial struct IUIAutomationStructureChangedEventHandler
    {
        internal unsafe HRESULT QueryInterface(Guid* p0, void** p1) => ((delegate* unmanaged[Stdcall]<IUIAutomationStructureChangedEventHandler*, Guid*, void**, HRESULT>)lpVtbl[0])((IUIAutomationStructureChangedEventHandler*)Unsafe.AsPointer(ref this), p0, p1);

        internal unsafe uint AddRef() => ((delegate* unmanaged[Stdcall]<IUIAutomationStructureChangedEventHandler*, uint>)lpVtbl[1])((IUIAutomationStructureChangedEventHandler*)Unsafe.AsPointer(ref this));

        internal unsafe uint Release() => ((delegate* unmanaged[Stdcall]<IUIAutomationStructureChangedEventHandler*, uint>)lpVtbl[2])((IUIAutomationStructureChangedEventHandler*)Unsafe.AsPointer(ref this));

        internal unsafe HRESULT HandleStructureChangedEvent(IUIAutomationElement* p0, StructureChangeType p1, SAFEARRAY* p2) => ((delegate* unmanaged[Stdcall]<IUIAutomationStructureChangedEventHandler*, IUIAutomationElement*, StructureChangeType, SAFEARRAY*, HRESULT>)lpVtbl[3])((IUIAutomationStructureChangedEventHandler*)Unsafe.AsPointer(ref this), p0, p1, p2);
    }
}

namespace Windows.Win32.UI.Accessibility
{
    internal unsafe partial struct IRawElementProviderSimple
    {
        internal unsafe HRESULT QueryInterface(Guid* p0, void** p1) => ((delegate* unmanaged[Stdcall]<IRawElementProviderSimple*, Guid*, void**, HRESULT>)lpVtbl[0])((IRawElementProviderSimple*)Unsafe.AsPointer(ref this), p0, p1);

        internal unsafe uint AddRef() => ((delegate* unmanaged[Stdcall]<IRawElementProviderSimple*, uint>)lpVtbl[1])((IRawElementProviderSimple*)Unsafe.AsPointer(ref this));

        internal unsafe uint Release() => ((delegate* unmanaged[Stdcall]<IRawElementProviderSimple*, uint>)lpVtbl[2])((IRawElementProviderSimple*)Unsafe.AsPointer(ref this));

        internal unsafe HRESULT get_ProviderOptions(ProviderOptions* p0) => ((delegate* unmanaged[Stdcall]<IRawElementProviderSimple*, ProviderOptions*, HRESULT>)lpVtbl[3])((IRawElementProviderSimple*)Unsafe.AsPointer(ref this), p0);

        internal unsafe HRESULT GetPatternProvider(UIA_PATTERN_ID p0, IUnknown** p1) => ((delegate* unmanaged[Stdcall]<IRawElementProviderSimple*, UIA_PATTERN_ID, IUnknown**, HRESULT>)lpVtbl[4])((IRawElementProviderSimple*)Unsafe.AsPointer(ref this), p0, p1);

        internal unsafe HRESULT GetPropertyValue(UIA_PROPERTY_ID p0, VARIANT* p1) => ((delegate* unmanaged[Stdcall]<IRawElementProviderSimple*, UIA_PROPERTY_ID, VARIANT*, HRESULT>)lpVtbl[5])((IRawElementProviderSimple*)Unsafe.AsPointer(ref this), p0, p1);

        internal unsafe HRESULT get_HostRawElementProvider(IRawElementProviderSimple** p0) => ((delegate* unmanaged[Stdcall]<IRawElementProviderSimple*, IRawElementProviderSimple**, HRESULT>)lpVtbl[6])((IRawElementProviderSimple*)Unsafe.AsPointer(ref this), p0);
    }
}

namespace Windows.Win32.UI.Accessibility
{
    internal unsafe partial struct IUIAutomation
    {
        internal unsafe Windows.Win32.Foundation.HRESULT QueryInterface(global::System.Guid* p0, void** p1) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, global::System.Guid*, void**, Windows.Win32.Foundation.HRESULT>)lpVtbl[0])((IUIAutomation*)Unsafe.AsPointer(ref this), p0, p1);

        internal unsafe uint AddRef() => ((delegate* unmanaged[Stdcall]<IUIAutomation*, uint>)lpVtbl[1])((IUIAutomation*)Unsafe.AsPointer(ref this));

        internal unsafe uint Release() => ((delegate* unmanaged[Stdcall]<IUIAutomation*, uint>)lpVtbl[2])((IUIAutomation*)Unsafe.AsPointer(ref this));

        internal unsafe Windows.Win32.Foundation.HRESULT CompareElements(IUIAutomationElement* el1, IUIAutomationElement* el2, Windows.Win32.Foundation.BOOL* areSame) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationElement*, IUIAutomationElement*, Windows.Win32.Foundation.BOOL*, Windows.Win32.Foundation.HRESULT>)lpVtbl[3])((IUIAutomation*)Unsafe.AsPointer(ref this), el1, el2, areSame);

        internal unsafe Windows.Win32.Foundation.HRESULT CompareRuntimeIds(Windows.Win32.System.Com.SAFEARRAY* runtimeId1, Windows.Win32.System.Com.SAFEARRAY* runtimeId2, Windows.Win32.Foundation.BOOL* areSame) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, Windows.Win32.System.Com.SAFEARRAY*, Windows.Win32.System.Com.SAFEARRAY*, Windows.Win32.Foundation.BOOL*, Windows.Win32.Foundation.HRESULT>)lpVtbl[4])((IUIAutomation*)Unsafe.AsPointer(ref this), runtimeId1, runtimeId2, areSame);

        internal unsafe Windows.Win32.Foundation.HRESULT GetRootElement(IUIAutomationElement** root) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationElement**, Windows.Win32.Foundation.HRESULT>)lpVtbl[5])((IUIAutomation*)Unsafe.AsPointer(ref this), root);

        internal unsafe Windows.Win32.Foundation.HRESULT ElementFromHandle(Windows.Win32.Foundation.HWND hwnd, IUIAutomationElement** element) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, Windows.Win32.Foundation.HWND, IUIAutomationElement**, Windows.Win32.Foundation.HRESULT>)lpVtbl[6])((IUIAutomation*)Unsafe.AsPointer(ref this), hwnd, element);

        internal unsafe Windows.Win32.Foundation.HRESULT ElementFromPoint(global::System.Drawing.Point pt, IUIAutomationElement** element) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, global::System.Drawing.Point, IUIAutomationElement**, Windows.Win32.Foundation.HRESULT>)lpVtbl[7])((IUIAutomation*)Unsafe.AsPointer(ref this), pt, element);

        internal unsafe Windows.Win32.Foundation.HRESULT GetFocusedElement(IUIAutomationElement** element) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationElement**, Windows.Win32.Foundation.HRESULT>)lpVtbl[8])((IUIAutomation*)Unsafe.AsPointer(ref this), element);

        internal unsafe Windows.Win32.Foundation.HRESULT GetRootElementBuildCache(IUIAutomationCacheRequest* cacheRequest, IUIAutomationElement** root) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationCacheRequest*, IUIAutomationElement**, Windows.Win32.Foundation.HRESULT>)lpVtbl[9])((IUIAutomation*)Unsafe.AsPointer(ref this), cacheRequest, root);

        internal unsafe Windows.Win32.Foundation.HRESULT ElementFromHandleBuildCache(Windows.Win32.Foundation.HWND hwnd, IUIAutomationCacheRequest* cacheRequest, IUIAutomationElement** element) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, Windows.Win32.Foundation.HWND, IUIAutomationCacheRequest*, IUIAutomationElement**, Windows.Win32.Foundation.HRESULT>)lpVtbl[10])((IUIAutomation*)Unsafe.AsPointer(ref this), hwnd, cacheRequest, element);

        internal unsafe Windows.Win32.Foundation.HRESULT ElementFromPointBuildCache(global::System.Drawing.Point pt, IUIAutomationCacheRequest* cacheRequest, IUIAutomationElement** element) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, global::System.Drawing.Point, IUIAutomationCacheRequest*, IUIAutomationElement**, Windows.Win32.Foundation.HRESULT>)lpVtbl[11])((IUIAutomation*)Unsafe.AsPointer(ref this), pt, cacheRequest, element);

        internal unsafe Windows.Win32.Foundation.HRESULT GetFocusedElementBuildCache(IUIAutomationCacheRequest* cacheRequest, IUIAutomationElement** element) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationCacheRequest*, IUIAutomationElement**, Windows.Win32.Foundation.HRESULT>)lpVtbl[12])((IUIAutomation*)Unsafe.AsPointer(ref this), cacheRequest, element);

        internal unsafe Windows.Win32.Foundation.HRESULT CreateTreeWalker(IUIAutomationCondition* pCondition, IUIAutomationTreeWalker** walker) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationCondition*, IUIAutomationTreeWalker**, Windows.Win32.Foundation.HRESULT>)lpVtbl[13])((IUIAutomation*)Unsafe.AsPointer(ref this), pCondition, walker);

        internal unsafe Windows.Win32.Foundation.HRESULT get_ControlViewWalker(IUIAutomationTreeWalker** walker) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationTreeWalker**, Windows.Win32.Foundation.HRESULT>)lpVtbl[14])((IUIAutomation*)Unsafe.AsPointer(ref this), walker);

        internal unsafe Windows.Win32.Foundation.HRESULT get_ContentViewWalker(IUIAutomationTreeWalker** walker) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationTreeWalker**, Windows.Win32.Foundation.HRESULT>)lpVtbl[15])((IUIAutomation*)Unsafe.AsPointer(ref this), walker);

        internal unsafe Windows.Win32.Foundation.HRESULT get_RawViewWalker(IUIAutomationTreeWalker** walker) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationTreeWalker**, Windows.Win32.Foundation.HRESULT>)lpVtbl[16])((IUIAutomation*)Unsafe.AsPointer(ref this), walker);

        internal unsafe Windows.Win32.Foundation.HRESULT get_RawViewCondition(IUIAutomationCondition** condition) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationCondition**, Windows.Win32.Foundation.HRESULT>)lpVtbl[17])((IUIAutomation*)Unsafe.AsPointer(ref this), condition);

        internal unsafe Windows.Win32.Foundation.HRESULT get_ControlViewCondition(IUIAutomationCondition** condition) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationCondition**, Windows.Win32.Foundation.HRESULT>)lpVtbl[18])((IUIAutomation*)Unsafe.AsPointer(ref this), condition);

        internal unsafe Windows.Win32.Foundation.HRESULT get_ContentViewCondition(IUIAutomationCondition** condition) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationCondition**, Windows.Win32.Foundation.HRESULT>)lpVtbl[19])((IUIAutomation*)Unsafe.AsPointer(ref this), condition);

        internal unsafe Windows.Win32.Foundation.HRESULT CreateCacheRequest(IUIAutomationCacheRequest** cacheRequest) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationCacheRequest**, Windows.Win32.Foundation.HRESULT>)lpVtbl[20])((IUIAutomation*)Unsafe.AsPointer(ref this), cacheRequest);

        internal unsafe Windows.Win32.Foundation.HRESULT CreateTrueCondition(IUIAutomationCondition** newCondition) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationCondition**, Windows.Win32.Foundation.HRESULT>)lpVtbl[21])((IUIAutomation*)Unsafe.AsPointer(ref this), newCondition);

        internal unsafe Windows.Win32.Foundation.HRESULT CreateFalseCondition(IUIAutomationCondition** newCondition) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationCondition**, Windows.Win32.Foundation.HRESULT>)lpVtbl[22])((IUIAutomation*)Unsafe.AsPointer(ref this), newCondition);

        internal unsafe Windows.Win32.Foundation.HRESULT CreatePropertyCondition(UIA_PROPERTY_ID propertyId, Windows.Win32.System.Variant.VARIANT value, IUIAutomationCondition** newCondition) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, UIA_PROPERTY_ID, Windows.Win32.System.Variant.VARIANT, IUIAutomationCondition**, Windows.Win32.Foundation.HRESULT>)lpVtbl[23])((IUIAutomation*)Unsafe.AsPointer(ref this), propertyId, value, newCondition);

        internal unsafe Windows.Win32.Foundation.HRESULT CreatePropertyConditionEx(UIA_PROPERTY_ID propertyId, Windows.Win32.System.Variant.VARIANT value, PropertyConditionFlags flags, IUIAutomationCondition** newCondition) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, UIA_PROPERTY_ID, Windows.Win32.System.Variant.VARIANT, PropertyConditionFlags, IUIAutomationCondition**, Windows.Win32.Foundation.HRESULT>)lpVtbl[24])((IUIAutomation*)Unsafe.AsPointer(ref this), propertyId, value, flags, newCondition);

        internal unsafe Windows.Win32.Foundation.HRESULT CreateAndCondition(IUIAutomationCondition* condition1, IUIAutomationCondition* condition2, IUIAutomationCondition** newCondition) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationCondition*, IUIAutomationCondition*, IUIAutomationCondition**, Windows.Win32.Foundation.HRESULT>)lpVtbl[25])((IUIAutomation*)Unsafe.AsPointer(ref this), condition1, condition2, newCondition);

        internal unsafe Windows.Win32.Foundation.HRESULT CreateAndConditionFromArray(Windows.Win32.System.Com.SAFEARRAY* conditions, IUIAutomationCondition** newCondition) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, Windows.Win32.System.Com.SAFEARRAY*, IUIAutomationCondition**, Windows.Win32.Foundation.HRESULT>)lpVtbl[26])((IUIAutomation*)Unsafe.AsPointer(ref this), conditions, newCondition);

        internal unsafe Windows.Win32.Foundation.HRESULT CreateAndConditionFromNativeArray(IUIAutomationCondition** conditions, int conditionCount, IUIAutomationCondition** newCondition) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationCondition**, int, IUIAutomationCondition**, Windows.Win32.Foundation.HRESULT>)lpVtbl[27])((IUIAutomation*)Unsafe.AsPointer(ref this), conditions, conditionCount, newCondition);

        internal unsafe Windows.Win32.Foundation.HRESULT CreateOrCondition(IUIAutomationCondition* condition1, IUIAutomationCondition* condition2, IUIAutomationCondition** newCondition) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationCondition*, IUIAutomationCondition*, IUIAutomationCondition**, Windows.Win32.Foundation.HRESULT>)lpVtbl[28])((IUIAutomation*)Unsafe.AsPointer(ref this), condition1, condition2, newCondition);

        internal unsafe Windows.Win32.Foundation.HRESULT CreateOrConditionFromArray(Windows.Win32.System.Com.SAFEARRAY* conditions, IUIAutomationCondition** newCondition) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, Windows.Win32.System.Com.SAFEARRAY*, IUIAutomationCondition**, Windows.Win32.Foundation.HRESULT>)lpVtbl[29])((IUIAutomation*)Unsafe.AsPointer(ref this), conditions, newCondition);

        internal unsafe Windows.Win32.Foundation.HRESULT CreateOrConditionFromNativeArray(IUIAutomationCondition** conditions, int conditionCount, IUIAutomationCondition** newCondition) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationCondition**, int, IUIAutomationCondition**, Windows.Win32.Foundation.HRESULT>)lpVtbl[30])((IUIAutomation*)Unsafe.AsPointer(ref this), conditions, conditionCount, newCondition);

        internal unsafe Windows.Win32.Foundation.HRESULT CreateNotCondition(IUIAutomationCondition* condition, IUIAutomationCondition** newCondition) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationCondition*, IUIAutomationCondition**, Windows.Win32.Foundation.HRESULT>)lpVtbl[31])((IUIAutomation*)Unsafe.AsPointer(ref this), condition, newCondition);

        internal unsafe Windows.Win32.Foundation.HRESULT AddAutomationEventHandler(UIA_EVENT_ID eventId, IUIAutomationElement* element, TreeScope scope, IUIAutomationCacheRequest* cacheRequest, IUIAutomationEventHandler* handler) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, UIA_EVENT_ID, IUIAutomationElement*, TreeScope, IUIAutomationCacheRequest*, IUIAutomationEventHandler*, Windows.Win32.Foundation.HRESULT>)lpVtbl[32])((IUIAutomation*)Unsafe.AsPointer(ref this), eventId, element, scope, cacheRequest, handler);

        internal unsafe Windows.Win32.Foundation.HRESULT RemoveAutomationEventHandler(UIA_EVENT_ID eventId, IUIAutomationElement* element, IUIAutomationEventHandler* handler) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, UIA_EVENT_ID, IUIAutomationElement*, IUIAutomationEventHandler*, Windows.Win32.Foundation.HRESULT>)lpVtbl[33])((IUIAutomation*)Unsafe.AsPointer(ref this), eventId, element, handler);

        internal unsafe Windows.Win32.Foundation.HRESULT AddPropertyChangedEventHandlerNativeArray(IUIAutomationElement* element, TreeScope scope, IUIAutomationCacheRequest* cacheRequest, IUIAutomationPropertyChangedEventHandler* handler, UIA_PROPERTY_ID* propertyArray, int propertyCount) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationElement*, TreeScope, IUIAutomationCacheRequest*, IUIAutomationPropertyChangedEventHandler*, UIA_PROPERTY_ID*, int, Windows.Win32.Foundation.HRESULT>)lpVtbl[34])((IUIAutomation*)Unsafe.AsPointer(ref this), element, scope, cacheRequest, handler, propertyArray, propertyCount);

        internal unsafe Windows.Win32.Foundation.HRESULT AddPropertyChangedEventHandler(IUIAutomationElement* element, TreeScope scope, IUIAutomationCacheRequest* cacheRequest, IUIAutomationPropertyChangedEventHandler* handler, Windows.Win32.System.Com.SAFEARRAY* propertyArray) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationElement*, TreeScope, IUIAutomationCacheRequest*, IUIAutomationPropertyChangedEventHandler*, Windows.Win32.System.Com.SAFEARRAY*, Windows.Win32.Foundation.HRESULT>)lpVtbl[35])((IUIAutomation*)Unsafe.AsPointer(ref this), element, scope, cacheRequest, handler, propertyArray);

        internal unsafe Windows.Win32.Foundation.HRESULT RemovePropertyChangedEventHandler(IUIAutomationElement* element, IUIAutomationPropertyChangedEventHandler* handler) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationElement*, IUIAutomationPropertyChangedEventHandler*, Windows.Win32.Foundation.HRESULT>)lpVtbl[36])((IUIAutomation*)Unsafe.AsPointer(ref this), element, handler);

        internal unsafe Windows.Win32.Foundation.HRESULT AddStructureChangedEventHandler(IUIAutomationElement* element, TreeScope scope, IUIAutomationCacheRequest* cacheRequest, IUIAutomationStructureChangedEventHandler* handler) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationElement*, TreeScope, IUIAutomationCacheRequest*, IUIAutomationStructureChangedEventHandler*, Windows.Win32.Foundation.HRESULT>)lpVtbl[37])((IUIAutomation*)Unsafe.AsPointer(ref this), element, scope, cacheRequest, handler);

        internal unsafe Windows.Win32.Foundation.HRESULT RemoveStructureChangedEventHandler(IUIAutomationElement* element, IUIAutomationStructureChangedEventHandler* handler) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationElement*, IUIAutomationStructureChangedEventHandler*, Windows.Win32.Foundation.HRESULT>)lpVtbl[38])((IUIAutomation*)Unsafe.AsPointer(ref this), element, handler);

        internal unsafe Windows.Win32.Foundation.HRESULT AddFocusChangedEventHandler(IUIAutomationCacheRequest* cacheRequest, IUIAutomationFocusChangedEventHandler* handler) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationCacheRequest*, IUIAutomationFocusChangedEventHandler*, Windows.Win32.Foundation.HRESULT>)lpVtbl[39])((IUIAutomation*)Unsafe.AsPointer(ref this), cacheRequest, handler);

        internal unsafe Windows.Win32.Foundation.HRESULT RemoveFocusChangedEventHandler(IUIAutomationFocusChangedEventHandler* handler) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationFocusChangedEventHandler*, Windows.Win32.Foundation.HRESULT>)lpVtbl[40])((IUIAutomation*)Unsafe.AsPointer(ref this), handler);

        internal unsafe Windows.Win32.Foundation.HRESULT RemoveAllEventHandlers() => ((delegate* unmanaged[Stdcall]<IUIAutomation*, Windows.Win32.Foundation.HRESULT>)lpVtbl[41])((IUIAutomation*)Unsafe.AsPointer(ref this));

        internal unsafe Windows.Win32.Foundation.HRESULT IntNativeArrayToSafeArray(int* array, int arrayCount, Windows.Win32.System.Com.SAFEARRAY** safeArray) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, int*, int, Windows.Win32.System.Com.SAFEARRAY**, Windows.Win32.Foundation.HRESULT>)lpVtbl[42])((IUIAutomation*)Unsafe.AsPointer(ref this), array, arrayCount, safeArray);

        internal unsafe Windows.Win32.Foundation.HRESULT IntSafeArrayToNativeArray(Windows.Win32.System.Com.SAFEARRAY* intArray, int** array, int* arrayCount) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, Windows.Win32.System.Com.SAFEARRAY*, int**, int*, Windows.Win32.Foundation.HRESULT>)lpVtbl[43])((IUIAutomation*)Unsafe.AsPointer(ref this), intArray, array, arrayCount);

        internal unsafe Windows.Win32.Foundation.HRESULT RectToVariant(Windows.Win32.Foundation.RECT rc, Windows.Win32.System.Variant.VARIANT* var) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, Windows.Win32.Foundation.RECT, Windows.Win32.System.Variant.VARIANT*, Windows.Win32.Foundation.HRESULT>)lpVtbl[44])((IUIAutomation*)Unsafe.AsPointer(ref this), rc, var);

        internal unsafe Windows.Win32.Foundation.HRESULT VariantToRect(Windows.Win32.System.Variant.VARIANT var, Windows.Win32.Foundation.RECT* rc) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, Windows.Win32.System.Variant.VARIANT, Windows.Win32.Foundation.RECT*, Windows.Win32.Foundation.HRESULT>)lpVtbl[45])((IUIAutomation*)Unsafe.AsPointer(ref this), var, rc);

        internal unsafe Windows.Win32.Foundation.HRESULT SafeArrayToRectNativeArray(Windows.Win32.System.Com.SAFEARRAY* rects, Windows.Win32.Foundation.RECT** rectArray, int* rectArrayCount) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, Windows.Win32.System.Com.SAFEARRAY*, Windows.Win32.Foundation.RECT**, int*, Windows.Win32.Foundation.HRESULT>)lpVtbl[46])((IUIAutomation*)Unsafe.AsPointer(ref this), rects, rectArray, rectArrayCount);

        internal unsafe Windows.Win32.Foundation.HRESULT CreateProxyFactoryEntry(IUIAutomationProxyFactory* factory, IUIAutomationProxyFactoryEntry** factoryEntry) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationProxyFactory*, IUIAutomationProxyFactoryEntry**, Windows.Win32.Foundation.HRESULT>)lpVtbl[47])((IUIAutomation*)Unsafe.AsPointer(ref this), factory, factoryEntry);

        internal unsafe Windows.Win32.Foundation.HRESULT get_ProxyFactoryMapping(IUIAutomationProxyFactoryMapping** factoryMapping) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationProxyFactoryMapping**, Windows.Win32.Foundation.HRESULT>)lpVtbl[48])((IUIAutomation*)Unsafe.AsPointer(ref this), factoryMapping);

        internal unsafe Windows.Win32.Foundation.HRESULT GetPropertyProgrammaticName(UIA_PROPERTY_ID property, Windows.Win32.Foundation.BSTR* name) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, UIA_PROPERTY_ID, Windows.Win32.Foundation.BSTR*, Windows.Win32.Foundation.HRESULT>)lpVtbl[49])((IUIAutomation*)Unsafe.AsPointer(ref this), property, name);

        internal unsafe Windows.Win32.Foundation.HRESULT GetPatternProgrammaticName(UIA_PATTERN_ID pattern, Windows.Win32.Foundation.BSTR* name) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, UIA_PATTERN_ID, Windows.Win32.Foundation.BSTR*, Windows.Win32.Foundation.HRESULT>)lpVtbl[50])((IUIAutomation*)Unsafe.AsPointer(ref this), pattern, name);

        internal unsafe Windows.Win32.Foundation.HRESULT PollForPotentialSupportedPatterns(IUIAutomationElement* pElement, Windows.Win32.System.Com.SAFEARRAY** patternIds, Windows.Win32.System.Com.SAFEARRAY** patternNames) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationElement*, Windows.Win32.System.Com.SAFEARRAY**, Windows.Win32.System.Com.SAFEARRAY**, Windows.Win32.Foundation.HRESULT>)lpVtbl[51])((IUIAutomation*)Unsafe.AsPointer(ref this), pElement, patternIds, patternNames);

        internal unsafe Windows.Win32.Foundation.HRESULT PollForPotentialSupportedProperties(IUIAutomationElement* pElement, Windows.Win32.System.Com.SAFEARRAY** propertyIds, Windows.Win32.System.Com.SAFEARRAY** propertyNames) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IUIAutomationElement*, Windows.Win32.System.Com.SAFEARRAY**, Windows.Win32.System.Com.SAFEARRAY**, Windows.Win32.Foundation.HRESULT>)lpVtbl[52])((IUIAutomation*)Unsafe.AsPointer(ref this), pElement, propertyIds, propertyNames);

        internal unsafe Windows.Win32.Foundation.HRESULT CheckNotSupported(Windows.Win32.System.Variant.VARIANT value, Windows.Win32.Foundation.BOOL* isNotSupported) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, Windows.Win32.System.Variant.VARIANT, Windows.Win32.Foundation.BOOL*, Windows.Win32.Foundation.HRESULT>)lpVtbl[53])((IUIAutomation*)Unsafe.AsPointer(ref this), value, isNotSupported);

        internal unsafe Windows.Win32.Foundation.HRESULT get_ReservedNotSupportedValue(Windows.Win32.System.Com.IUnknown** notSupportedValue) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, Windows.Win32.System.Com.IUnknown**, Windows.Win32.Foundation.HRESULT>)lpVtbl[54])((IUIAutomation*)Unsafe.AsPointer(ref this), notSupportedValue);

        internal unsafe Windows.Win32.Foundation.HRESULT get_ReservedMixedAttributeValue(Windows.Win32.System.Com.IUnknown** mixedAttributeValue) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, Windows.Win32.System.Com.IUnknown**, Windows.Win32.Foundation.HRESULT>)lpVtbl[55])((IUIAutomation*)Unsafe.AsPointer(ref this), mixedAttributeValue);

        internal unsafe Windows.Win32.Foundation.HRESULT ElementFromIAccessible(IAccessible* accessible, int childId, IUIAutomationElement** element) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IAccessible*, int, IUIAutomationElement**, Windows.Win32.Foundation.HRESULT>)lpVtbl[56])((IUIAutomation*)Unsafe.AsPointer(ref this), accessible, childId, element);

        internal unsafe Windows.Win32.Foundation.HRESULT ElementFromIAccessibleBuildCache(IAccessible* accessible, int childId, IUIAutomationCacheRequest* cacheRequest, IUIAutomationElement** element) => ((delegate* unmanaged[Stdcall]<IUIAutomation*, IAccessible*, int, IUIAutomationCacheRequest*, IUIAutomationElement**, Windows.Win32.Foundation.HRESULT>)lpVtbl[57])((IUIAutomation*)Unsafe.AsPointer(ref this), accessible, childId, cacheRequest, element);
    }
}

namespace Windows.Win32.UI.Accessibility
{
    internal unsafe partial struct IUIAutomationProxyFactory
    {
        internal unsafe HRESULT QueryInterface(Guid* p0, void** p1) => ((delegate* unmanaged[Stdcall]<IUIAutomationProxyFactory*, Guid*, void**, HRESULT>)lpVtbl[0])((IUIAutomationProxyFactory*)Unsafe.AsPointer(ref this), p0, p1);

        internal unsafe uint AddRef() => ((delegate* unmanaged[Stdcall]<IUIAutomationProxyFactory*, uint>)lpVtbl[1])((IUIAutomationProxyFactory*)Unsafe.AsPointer(ref this));

        internal unsafe uint Release() => ((delegate* unmanaged[Stdcall]<IUIAutomationProxyFactory*, uint>)lpVtbl[2])((IUIAutomationProxyFactory*)Unsafe.AsPointer(ref this));

        internal unsafe HRESULT CreateProvider(HWND p0, int p1, int p2, IRawElementProviderSimple** p3) => ((delegate* unmanaged[Stdcall]<IUIAutomationProxyFactory*, HWND, int, int, IRawElementProviderSimple**, HRESULT>)lpVtbl[3])((IUIAutomationProxyFactory*)Unsafe.AsPointer(ref this), p0, p1, p2, p3);

        internal unsafe HRESULT get_ProxyFactoryId(BSTR* p0) => ((delegate* unmanaged[Stdcall]<IUIAutomationProxyFactory*, BSTR*, HRESULT>)lpVtbl[4])((IUIAutomationProxyFactory*)Unsafe.AsPointer(ref this), p0);
    }
}

namespace Windows.Win32.System.Com
{
    internal unsafe partial struct IDispatch
    {
        internal unsafe HRESULT QueryInterface(Guid* p0, void** p1) => ((delegate* unmanaged[Stdcall]<IDispatch*, Guid*, void**, HRESULT>)lpVtbl[0])((IDispatch*)Unsafe.AsPointer(ref this), p0, p1);

        internal unsafe uint AddRef() => ((delegate* unmanaged[Stdcall]<IDispatch*, uint>)lpVtbl[1])((IDispatch*)Unsafe.AsPointer(ref this));

        internal unsafe uint Release() => ((delegate* unmanaged[Stdcall]<IDispatch*, uint>)lpVtbl[2])((IDispatch*)Unsafe.AsPointer(ref this));

        internal unsafe HRESULT GetTypeInfoCount(uint* p0) => ((delegate* unmanaged[Stdcall]<IDispatch*, uint*, HRESULT>)lpVtbl[3])((IDispatch*)Unsafe.AsPointer(ref this), p0);

        internal unsafe HRESULT GetTypeInfo(uint p0, uint p1, ITypeInfo** p2) => ((delegate* unmanaged[Stdcall]<IDispatch*, uint, uint, ITypeInfo**, HRESULT>)lpVtbl[4])((IDispatch*)Unsafe.AsPointer(ref this), p0, p1, p2);

        internal unsafe HRESULT GetIDsOfNames(Guid* p0, PWSTR* p1, uint p2, uint p3, int* p4) => ((delegate* unmanaged[Stdcall]<IDispatch*, Guid*, PWSTR*, uint, uint, int*, HRESULT>)lpVtbl[5])((IDispatch*)Unsafe.AsPointer(ref this), p0, p1, p2, p3, p4);

        internal unsafe HRESULT Invoke(int p0, Guid* p1, uint p2, DISPATCH_FLAGS p3, DISPPARAMS* p4, VARIANT* p5, EXCEPINFO* p6, uint* p7) => ((delegate* unmanaged[Stdcall]<IDispatch*, int, Guid*, uint, DISPATCH_FLAGS, DISPPARAMS*, VARIANT*, EXCEPINFO*, uint*, HRESULT>)lpVtbl[6])((IDispatch*)Unsafe.AsPointer(ref this), p0, p1, p2, p3, p4, p5, p6, p7);
    }
}
