// Hand-written in the shape the CsWin32 generator gives (the generator is not served here).

namespace Windows.Win32.NetworkManagement.WiFi;

internal struct WLAN_BSS_LIST
{
    internal uint dwTotalSize;
    internal uint dwNumberOfItems;
    internal VariableLengthInlineArray<WLAN_BSS_ENTRY> wlanBssEntries;
}
