using System.Text.Json.Nodes;
using UC.Common.Logging;
using Win.Communication.UDI;

namespace UC.Common.Hotspot;

/// <summary>
/// Client isolation of the panel's hotspot: whether devices on the hotspot can reach each other.
/// The hotspot is the panel board's access point, configured over the UDI link like its country
/// code (Align.Service HotspotService).
/// </summary>
public static class IsolationHelper
{
    private const string HotspotConfigPath = "/v1/network/hotspot/5g/config";

    public static async Task EnableIsolationAsync(bool enable)
    {
        var body = new JsonObject { ["isolation"] = enable }.ToJsonString();
        var reply = await UdiCommunication.GetInstance().PostReqeustAsync(HotspotConfigPath, body).ConfigureAwait(false);
        Logger.Info($"Hotspot isolation {(enable ? "on" : "off")}, reply: {reply}");
    }
}
