namespace UC.Common.Hotspot;

/// <summary>
/// Client isolation of the panel's hotspot: whether devices on the hotspot can reach each other.
/// The hotspot is the panel board's access point, configured over the UDI link (Align.Service
/// HotspotService), but no UDI path or field for isolation is known, so, like UC.Core's
/// INetworkSettings.EnableHotspotIsolationAsync default, it is not supported; HotspotService logs the failure.
/// </summary>
public static class IsolationHelper
{
    public static Task EnableIsolationAsync(bool enable) => throw new NotSupportedException("This device does not support hotspot isolation");
}
