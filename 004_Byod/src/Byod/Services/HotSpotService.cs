/*
 * Queries hotspot state on the device picked by DeviceService, which passes that device's ID in
 * through Init. Each of the three async queries follows the same path. It rejects a null or empty
 * stored ID and resolves the device's service through DeviceManager.GetDeviceService. It uses that
 * service only if it implements INetworkSettings, then forwards the call with the same ID. An
 * inner catch separates NotImplementedException from other errors for logging, and an outer catch
 * covers the lookup itself, so failures reach callers as false or null rather than as exceptions.
 */
using System;
using System.Threading.Tasks;
using UC.Core;
using UC.Core.Sytazo;
using UC.Common.Logging;
using UC.Model.Hotspot;

namespace Byod.Services
{
    public class HotSpotService
    {
        /// <summary>
        /// Single shared instance created on first access; the device ID it holds persists across
        /// calls until Init overwrites it.
        /// </summary>
        private static readonly Lazy<HotSpotService> _instance = new Lazy<HotSpotService>(() => new HotSpotService());
        public static HotSpotService Instance => _instance.Value;

        /// <summary>
        /// ID of the target device; null until Init runs, and every query below checks it before
        /// doing anything else.
        /// </summary>
        private string _deviceId;

        private HotSpotService()
        {
            Logger.Info("HotSpotService initialized");
        }

        /// <summary>
        /// 初始化服务，设置设备ID
        /// </summary>
        /// <param name="deviceId">设备ID</param>
        public void Init(string deviceId)
        {
            // Stores the ID as given, without checks: a null or empty ID is accepted here and
            // rejected only when a query runs, and each new call replaces the ID for all later
            // queries.
            _deviceId = deviceId;
        }

        /// <summary>
        /// 获取设备ID
        /// </summary>
        /// <returns>设备ID</returns>
        public string GetDeviceId()
        {
            // Returns the stored ID, which is null before the first Init.
            return _deviceId;
        }

        /// <summary>
        /// 检查热点功能是否可用
        /// </summary>
        /// <returns>如果可用返回true，否则返回false</returns>
        public async Task<bool> IsHotspotAvailableAsync()
        {
            try
            {
                Logger.Info("Checking hotspot availability");

                // 检查是否有可用的设备ID
                if (string.IsNullOrEmpty(_deviceId))
                {
                    Logger.Warn("Device ID is not set, cannot check hotspot availability");
                    return false;
                }

                // The as-cast turns both a null result and a service without INetworkSettings into
                // null, so such a device is reported as unavailable rather than failing with a
                // cast exception.
                var deviceService = DeviceManager.GetDeviceService(_deviceId) as INetworkSettings;
                if (deviceService == null)
                {
                    Logger.Warn($"Failed to get device service for device ID: {_deviceId}");
                    return false;
                }

                try
                {
                    // The device ID is passed again to the device service call, and the boolean it
                    // reports is returned unchanged.
                    var result = await deviceService.IsHotspotAvailableAsync(_deviceId);
                    Logger.Info($"deviceService IsHotspotAvailableAsync result: {result}");
                    return result;
                }
                catch (NotImplementedException)
                {
                    // 如果INetworkSettings接口不支持，返回false表示不可用
                    Logger.Warn("Hotspot functionality not implemented on this device");
                    // A device whose INetworkSettings throws NotImplementedException counts as
                    // having no hotspot, logged as a warning rather than as an error.
                    return false;
                }
                catch (Exception ex)
                {
                    // Other errors from the device call are logged with their message only and
                    // also map to false, so callers cannot tell an unavailable hotspot from a
                    // failed check.
                    Logger.Error($"Error checking hotspot availability via INetworkSettings: {ex.Message}");
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Reached when something outside the inner block throws, such as the DeviceManager
                // lookup; the result is again false.
                Logger.Error($"Failed to check hotspot availability: {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// 获取热点配置
        /// </summary>
        /// <returns>热点配置信息</returns>
        public async Task<HotspotInfo> GetHotspotConfigAsync()
        {
            try
            {
                Logger.Info("Getting hotspot configuration");

                // 检查是否有可用的设备ID
                if (string.IsNullOrEmpty(_deviceId))
                {
                    Logger.Warn("Device ID is not set, cannot get hotspot configuration");
                    return null;
                }

                // Same lookup as in IsHotspotAvailableAsync: a missing service, or one without
                // INetworkSettings, gives null instead of a configuration.
                var deviceService = DeviceManager.GetDeviceService(_deviceId) as INetworkSettings;
                if (deviceService == null)
                {
                    Logger.Warn($"Failed to get device service for device ID: {_deviceId}");
                    return null;
                }

                try
                {
                    var hotspotInfo = await deviceService.GetHotspotConfigAsync(_deviceId);
                    // A null answer from the device is returned as null, the same value used for a
                    // missing ID, a missing service or an error, so null alone does not say which
                    // of these happened.
                    if (hotspotInfo == null)
                    {
                        Logger.Warn("Failed to retrieve hotspot configuration from device");
                        return null;
                    }
                    
                    // Only IsEnabled and Ssid are logged; the rest of HotspotInfo is returned
                    // without being written to the log.
                    Logger.Info($"Hotspot configuration retrieved successfully: IsEnabled={hotspotInfo.IsEnabled}, SSID={hotspotInfo.Ssid}");
                    return hotspotInfo;
                }
                catch (NotImplementedException)
                {
                    // 如果INetworkSettings接口不支持，返回null
                    Logger.Warn("Hotspot configuration retrieval not implemented on this device");
                    // Devices whose INetworkSettings throws NotImplementedException report no
                    // configuration rather than an error.
                    return null;
                }
                catch (Exception ex)
                {
                    Logger.Error($"Error getting hotspot configuration via INetworkSettings: {ex.Message}");
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Exceptions outside the device call, for example from GetDeviceService, also end
                // as null.
                Logger.Error($"Failed to get hotspot configuration: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// 获取热点P2P配置
        /// </summary>
        /// <returns>热点P2P配置信息</returns>
        public async Task<HotspotInfo> GetHotspotP2pConfigAsync()
        {
            // Mirrors GetHotspotConfigAsync step for step but calls GetHotspotP2pConfigAsync on
            // the device service, returning the same HotspotInfo type with its own log messages.
            try
            {
                Logger.Info("Getting hotspot P2P configuration");

                // 检查是否有可用的设备ID
                if (string.IsNullOrEmpty(_deviceId))
                {
                    Logger.Warn("Device ID is not set, cannot get hotspot P2P configuration");
                    return null;
                }

                var deviceService = DeviceManager.GetDeviceService(_deviceId) as INetworkSettings;
                if (deviceService == null)
                {
                    Logger.Warn($"Failed to get device service for device ID: {_deviceId}");
                    return null;
                }

                try
                {
                    // This is a separate INetworkSettings call with its own catch, so a
                    // NotImplementedException here does not affect GetHotspotConfigAsync, and the
                    // reverse holds too.
                    var hotspotInfo = await deviceService.GetHotspotP2pConfigAsync(_deviceId);
                    if (hotspotInfo == null)
                    {
                        Logger.Warn("Failed to retrieve hotspot P2P configuration from device");
                        return null;
                    }
                    
                    Logger.Info($"Hotspot P2P configuration retrieved successfully: IsEnabled={hotspotInfo.IsEnabled}, SSID={hotspotInfo.Ssid}");
                    return hotspotInfo;
                }
                catch (NotImplementedException)
                {
                    // 如果INetworkSettings接口不支持，返回null
                    Logger.Warn("Hotspot P2P configuration retrieval not implemented on this device");
                    return null;
                }
                catch (Exception ex)
                {
                    Logger.Error($"Error getting hotspot P2P configuration via INetworkSettings: {ex.Message}");
                    return null;
                }
            }
            catch (Exception ex)
            {
                // As in the other two queries, any failure outside the device call gives null.
                Logger.Error($"Failed to get hotspot P2P configuration: {ex.Message}");
                return null;
            }
        }
    }
}
