// Hand-written in the shape the CsWin32 generator gives (the generator is not served here).

namespace Windows.Win32.NetworkManagement.WiFi;

internal struct WLAN_INTERFACE_INFO_LIST
{
    internal uint dwNumberOfItems;
    internal uint dwIndex;
    internal VariableLengthInlineArray<WLAN_INTERFACE_INFO> InterfaceInfo;
}
