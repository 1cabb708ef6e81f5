/*
 * Wraps screen-share queries for one configured device and relays hotspot availability changes
 * from UDI notifications. Init stores the device id that each Get...Async call reads at call time;
 * each call looks the device service up, requires IScreenShareSettings and forwards the id,
 * returning null instead of throwing. EnableUdiMonitoring subscribes to UdiCommunication and asks
 * it to monitor the hotspot URL, and matching notifications are parsed into a bool and raised as
 * HotspotStatusChanged.
 */
using System;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using UC.Common.Logging;
using UC.Core;
using UC.Core.Sytazo;
using Win.Communication;
using Win.Communication.UDI;

namespace Byod.Services.Share;

/// <summary>
/// Screen share service connecting to IScreenShareSettings interface
/// </summary>
public class ShareService
{
    /// <summary>
    /// Used both as the monitored API path and as the EventName that identifies hotspot
    /// notifications, so the two uses must stay identical.
    /// </summary>
    private const string HotspotAvailableUrl = "/v1/network/hotspot/5g/available";

    /// <summary>
    /// Lazy&lt;T&gt; defaults to thread-safe initialization, so concurrent first reads of Instance
    /// still create a single ShareService.
    /// </summary>
    private static readonly Lazy<ShareService> _instance = new (() => new ShareService());
    public static ShareService Instance => _instance.Value;

    /// <summary>
    /// Null until Init runs; every query checks it and returns null while it is null or empty.
    /// </summary>
    private string _deviceId;
    /// <summary>
    /// Static rather than per instance; changed only through Interlocked.Exchange so Enable and
    /// Disable each act once per transition.
    /// </summary>
    private static int _udiMonitorFlag = 0; // 0: not monitoring, 1: monitoring

    /// <summary>
    /// Raised synchronously on whichever thread UdiCommunication delivers NotifyReceived on, so
    /// handlers that touch UI must marshal themselves.
    /// </summary>
    public event EventHandler<HotspotStatusChangedEventArgs> HotspotStatusChanged;

    private ShareService()
    {
        Logger.Info("ShareService initialized");
    }

    /// <summary>
    /// No validation; calling again switches the device for all later queries, and an empty id
    /// makes them return null.
    /// </summary>
    public void Init(string deviceId)
    {
        _deviceId = deviceId;
    }

    public string GetDeviceId()
    {
        return _deviceId;
    }

    /// <summary>
    /// Returns null for no device id, no service implementing IScreenShareSettings, a
    /// NotImplementedException or any other exception; callers cannot tell these apart from a null
    /// pin returned by the device.
    /// </summary>
    public async Task<string> GetPinCodeAsync()
    {
        try
        {
            Logger.Info($"Getting screen share pin code deviceId: {_deviceId}");
            // Ensure device ID is set
            if (string.IsNullOrEmpty(_deviceId))
            {
                Logger.Warn("Device ID is not set, cannot get pin code");
                return null;
            }

            // Get device service instance
            var deviceService = DeviceManager.GetDeviceService(_deviceId);
            // Cast to interface
            if (!(deviceService is IScreenShareSettings screenShareSettings))
            {
                Logger.Warn($"Failed to get device service for device ID: {_deviceId}");
                return null;
            }

            // The inner catch handles failures of the interface call itself; the outer one still
            // covers exceptions from DeviceManager.GetDeviceService.
            try
            {
                // Call the interface method to get pin code
                var pinCode = await screenShareSettings.GetPinCodeAsync(_deviceId);
                Logger.Info("Pin code retrieved successfully");
                return pinCode;
            }
            catch (NotImplementedException)
            {
                Logger.Warn("Pin code functionality not implemented on this device");
                return null;
            }
            catch (Exception ex)
            {
                Logger.Error($"Error getting pin code via IScreenShareSettings: {ex.Message}");
                return null;
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"Failed to get pin code: {ex.Message}");
            return null;
        }
    }

    /// <summary>
    /// Same lookup and null-on-failure pattern as GetPinCodeAsync, returning the device's
    /// ScreenShareStates.
    /// </summary>
    public async Task<ScreenShareStates> GetFunctionStatesAsync()
    {
        try
        {
            Logger.Info("Getting function states");
            // Ensure device ID is set
            if (string.IsNullOrEmpty(_deviceId))
            {
                Logger.Warn("Device ID is not set, cannot get function states");
                return null;
            }

            // Get device service instance
            var deviceService = DeviceManager.GetDeviceService(_deviceId);
            // Cast to interface
            if (!(deviceService is IScreenShareSettings screenShareSettings))
            {
                Logger.Warn($"Failed to get device service for device ID: {_deviceId}");
                return null;
            }

            try
            {
                // Call the interface method to get function states
                var functionStates = await screenShareSettings.GetFunctionStatesAsync(_deviceId);
                Logger.Info("Function states retrieved successfully");
                return functionStates;
            }
            catch (NotImplementedException)
            {
                Logger.Warn("Function states functionality not implemented on this device");
                return null;
            }
            catch (Exception ex)
            {
                Logger.Error($"Error getting function states via IScreenShareSettings: {ex.Message}");
                return null;
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"Failed to get function states: {ex.Message}");
            return null;
        }
    }

    /// <summary>
    /// Same pattern, returning the ScreenShareFunctions the device reports as supported.
    /// </summary>
    public async Task<ScreenShareFunctions> GetSupportFunctionsAsync()
    {
        try
        {
            Logger.Info("Getting support functions");
            // Ensure device ID is set
            if (string.IsNullOrEmpty(_deviceId))
            {
                Logger.Warn("Device ID is not set, cannot get support functions");
                return null;
            }

            // Get device service instance
            var deviceService = DeviceManager.GetDeviceService(_deviceId);
            // Cast to interface
            if (!(deviceService is IScreenShareSettings screenShareSettings))
            {
                Logger.Warn($"Failed to get device service for device ID: {_deviceId}");
                return null;
            }

            try
            {
                // Call the interface method to get support functions
                var supportFunctions = await screenShareSettings.GetSupportFunctionsAsync(_deviceId);
                Logger.Info("Support functions retrieved successfully");
                return supportFunctions;
            }
            catch (NotImplementedException)
            {
                Logger.Warn("Support functions functionality not implemented on this device");
                return null;
            }
            catch (Exception ex)
            {
                Logger.Error($"Error getting support functions via IScreenShareSettings: {ex.Message}");
                return null;
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"Failed to get support functions: {ex.Message}");
            return null;
        }
    }

    /// <summary>
    /// Interlocked.Exchange returns the old value, so only the call that flips 0 to 1 subscribes
    /// and adds the URL; with two concurrent calls, the first sees 0 and registers, the second sees
    /// 1 and only logs. If registration throws, the flag stays 1.
    /// </summary>
    public void EnableUdiMonitoring()
    {
        try
        {
            // Use atomic operation to ensure only one monitoring registration
            if (Interlocked.Exchange(ref _udiMonitorFlag, 1) == 0)
            {
                Logger.Info("Enabling UDI monitoring for hotspot status");

                // Register for UDI notifications
                UdiCommunication.GetInstance().NotifyReceived += ShareService_UdiNotifyReceived;

                // Monitor hotspot status changes
                UdiCommunication.GetInstance().AddMonitorApis([
                    HotspotAvailableUrl
                ]);

                Logger.Info("Added UDI monitoring for URL: " + HotspotAvailableUrl);
            }
            else
            {
                Logger.Debug("UDI monitoring already enabled");
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"Error enabling UDI monitoring: {ex.Message}");
        }
    }

    /// <summary>
    /// Only the call that flips the flag from 1 to 0 unsubscribes, so repeated Disable calls do
    /// nothing and a later Enable can register again.
    /// </summary>
    public void DisableUdiMonitoring()
    {
        try
        {
            // Use atomic operation to ensure only one monitoring removal
            if (Interlocked.Exchange(ref _udiMonitorFlag, 0) == 1)
            {
                UdiCommunication.GetInstance().NotifyReceived -= ShareService_UdiNotifyReceived;
                Logger.Info("UDI monitoring disabled");
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"Error disabling UDI monitoring: {ex.Message}");
        }
    }

    /// <summary>
    /// Ignores notifications whose EventName differs from HotspotAvailableUrl; any exception,
    /// including JSON parse errors, is logged here and no event is raised.
    /// </summary>
    private void ShareService_UdiNotifyReceived(object sender, NotifyInfo e)
    {
        try
        {
            Logger.Info($"UDI notification received: {e.EventName}, data: {e.Content}");

            if (e.EventName == HotspotAvailableUrl)
            {
                Logger.Info("Processing hotspot status change");
                // Expects JSON with a boolean "value": {"value":true} gives true, while {} or a
                // null "value" gives false; invalid JSON or a non-boolean value throws and is
                // caught below.
                var status = JsonNode.Parse(e.Content)?["value"]?.GetValue<bool>() ?? false;
                Logger.Info($"Parsed hotspot status: {status}");
                // The null-conditional invoke reads the delegate once, so an unsubscribe racing
                // with this call cannot cause a NullReferenceException.
                HotspotStatusChanged?.Invoke(this, new HotspotStatusChangedEventArgs(status));
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"Error processing UDI notification: {ex.Message}");
        }
    }
}
