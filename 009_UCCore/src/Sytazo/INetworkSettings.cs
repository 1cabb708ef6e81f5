using System.Collections.Generic;
using System.Threading.Tasks;
using UC.Model.Hotspot;

namespace UC.Core.Sytazo;

/// <summary>
/// Every member has a default body, so an implementer overrides only what its hardware supports.
/// The defaults throw NotSupportedException naming the device, except CanEnableHotspotHiddenAsync,
/// which reports true.
/// </summary>
public interface INetworkSettings
{
    /// <summary>
    /// Determine whether the hotspot interface is available
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <returns></returns>
    Task<bool> IsHotspotAvailableAsync(string deviceId) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Enable sharing device hotspot
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <param name="enable">Enable</param>
    /// <returns></returns>
    Task EnableHotspotAsync(string deviceId, bool enable) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Enable hotspot isolation
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <param name="enable">Enable</param>
    /// <returns></returns>
    Task EnableHotspotIsolationAsync(string deviceId, bool enable) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Enable hotspot hidden
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <param name="enable">Enable</param>
    /// <returns></returns>
    Task EnableHotspotHiddenAsync(string deviceId, bool enable) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Determine whether the hidden hotspot can be turned on. Some devices cannot enable the hidden ssid, so this interface is to determine whether the hidden ssid can be enabled.
    /// </summary>
    /// <param name="deviceId"></param>
    /// <returns></returns>
    Task<bool> CanEnableHotspotHiddenAsync(string deviceId) => Task.FromResult<bool>(true);

    /// <summary>
    /// Set share device hotspot config
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <param name="ssid">Hotspot SSID</param>
    /// <param name="password">Hotspot password</param>
    /// <returns></returns>
    Task SetHotspotConfigAsync(string deviceId, string ssid, string password) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Get share device hotspot config
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <returns></returns>
    Task<HotspotInfo> GetHotspotConfigAsync(string deviceId) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Get share device P2P hotspot info
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <returns></returns>
    Task<HotspotInfo> GetHotspotP2pConfigAsync(string deviceId) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Reset hotspot
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <returns></returns>
    Task ResetHotspotAsync(string deviceId) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Set the channel of the hotspot
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <param name="channel">Hotspot channel</param>
    /// <returns></returns>
    Task SetHotspotChannelAsync(string deviceId, int channel) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");

    /// <summary>
    /// Get the list of hotspot channels
    /// </summary>
    /// <param name="deviceId">Device ID</param>
    /// <param name="includeDfs">Whether to include DFS channel</param>
    /// <returns></returns>
    Task<IReadOnlyCollection<int>> GetHotspotChannelListAsync(string deviceId, bool includeDfs) => throw new NotSupportedException($"This device(`{deviceId}`) does not support this feature");
}
