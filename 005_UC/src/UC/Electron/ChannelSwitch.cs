/*
 * Exposes three async entry points that each take a dynamic input carrying a deviceId, look up
 * that device's service through DeviceManager and forward the call to it when it implements
 * IChannelSwitchSettings. Each call takes a trace token first, so its start, success and error log
 * lines carry the same tag. Results come back boxed as object, and any failure is logged with the
 * full exception and then rethrown to the caller. The methods share no state and need no call
 * order.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Logging;
using UC.Core;
using UC.Core.Sytazo;

namespace UC.Electron
{
    public class ChannelSwitch
    {
        /// <summary>
        /// 获取设备是否支持自动HDMI开关机
        /// </summary>
        /// <param name="input">设备标识</param>
        /// <returns>是否支持自动HDMI开关机</returns>
        public async Task<object> CanConfigureAutoHdmiSwitchAsync(dynamic input)
        {
            // The token is read before the try block so the catch handler can tag the error line
            // with it too.
            uint trace = TraceToken.Newest;
            try
            {
                // If input has no deviceId member or it cannot be cast to string, the runtime
                // binder throws here, inside the try, so it is still logged and rethrown.
                string deviceId = (string)input.deviceId;
                Logger.Info($"[{trace}]{nameof(ChannelSwitch)}.{nameof(CanConfigureAutoHdmiSwitchAsync)}, device: {deviceId}");

                // The "as" cast turns a service that lacks IChannelSwitchSettings into null, so
                // such a device gets the not-supported exception below rather than an invalid cast
                // error.
                IChannelSwitchSettings deviceService = DeviceManager.GetDeviceService(deviceId) as IChannelSwitchSettings;
                if (deviceService == null)
                {
                    throw new Exception("This device(`" + deviceId + "`) does not support channel switch settings");
                }

                bool canConfigure = await deviceService.CanConfigureAutoHdmiSwitchAsync(deviceId);
                Logger.Info($"[{trace}]{nameof(ChannelSwitch)}.{nameof(CanConfigureAutoHdmiSwitchAsync)} success, canConfigure: {canConfigure}");
                // The bool is boxed to object to match the Task<object> signature shared by all
                // three methods.
                return canConfigure;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]{nameof(ChannelSwitch)}.{nameof(CanConfigureAutoHdmiSwitchAsync)} error: {ex}");
                // A bare throw rethrows the same exception with its original stack trace after
                // logging.
                throw;
            }
        }

        /// <summary>
        /// 获取设备是否已开启自动HDMI开关机
        /// </summary>
        /// <param name="input">设备标识</param>
        /// <returns>是否已开启自动HDMI开关机</returns>
        public async Task<object> IsAutoHdmiSwitchEnabledAsync(dynamic input)
        {
            uint trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                Logger.Info($"[{trace}]{nameof(ChannelSwitch)}.{nameof(IsAutoHdmiSwitchEnabledAsync)}, device: {deviceId}");

                IChannelSwitchSettings deviceService = DeviceManager.GetDeviceService(deviceId) as IChannelSwitchSettings;
                if (deviceService == null)
                {
                    throw new Exception("This device(`" + deviceId + "`) does not support channel switch settings");
                }

                bool enabled = await deviceService.IsAutoHdmiSwitchEnabledAsync(deviceId);
                Logger.Info($"[{trace}]{nameof(ChannelSwitch)}.{nameof(IsAutoHdmiSwitchEnabledAsync)} success, enabled: {enabled}");
                return enabled;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]{nameof(ChannelSwitch)}.{nameof(IsAutoHdmiSwitchEnabledAsync)} error: {ex}");
                throw;
            }
        }

        /// <summary>
        /// 设置设备是否启用自动HDMI开关机
        /// </summary>
        /// <param name="input">设备标识, `{enable}`</param>
        /// <returns>设置成功</returns>
        public async Task<object> EnableAutoHdmiSwitchAsync(dynamic input)
        {
            uint trace = TraceToken.Newest;
            try
            {
                string deviceId = (string)input.deviceId;
                // The enable flag is cast before the service lookup, so a missing or non-boolean
                // value fails without touching the device.
                bool enable = (bool)input.enable;
                Logger.Info($"[{trace}]{nameof(ChannelSwitch)}.{nameof(EnableAutoHdmiSwitchAsync)}, device: {deviceId}, enable: {enable}");

                IChannelSwitchSettings deviceService = DeviceManager.GetDeviceService(deviceId) as IChannelSwitchSettings;
                if (deviceService == null)
                {
                    throw new Exception("This device(`" + deviceId + "`) does not support channel switch settings");
                }

                await deviceService.EnableAutoHdmiSwitchAsync(deviceId, enable);
                Logger.Info($"[{trace}]{nameof(ChannelSwitch)}.{nameof(EnableAutoHdmiSwitchAsync)} success");
                // True is returned only once the awaited call completes; a failed setting surfaces
                // as an exception, never as false.
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]{nameof(ChannelSwitch)}.{nameof(EnableAutoHdmiSwitchAsync)} error: {ex}");
                throw;
            }
        }
    }
}
