#if WIN32
using UC.Camera;
using UC.Common;
using UC.Common.Logging;
using UC.Core;
using UC.InfoCollection;

namespace UC.Electron;

public partial class VideoDevice
{
   public async Task<object> SetCameraMirrorTypeAsync(dynamic input)
    {
        var traceId = TraceToken.Newest;
        try
        {
            string deviceId = input.deviceId;
            int mirrorType = input.mirrorType;
            
            Logger.Info($"[{traceId}]VideoDevice.SetCameraMirrorTypeAsync, device: {deviceId}, mirrorType: {mirrorType}");
            
            // 获取设备服务
            var device = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
            if (device == null)
            {
                throw new Exception($"This device(`{deviceId}`) is not a video device");
            }

            // 设置镜像类型
            await device.SetCameraMirrorTypeAsync(deviceId, mirrorType);
            
            Logger.Info($"[{traceId}]VideoDevice.SetCameraMirrorTypeAsync success");
            
            return true;
        }
        catch (Exception e)
        {
            Logger.Error($"[{traceId}]VideoDevice.SetCameraMirrorTypeAsync error: {e}");
            throw;
        }
    }

    public async Task<object> EnableAiSuperResolutionAsync(dynamic input)
    {
        var traceId = TraceToken.Newest;
        try
        {
            string deviceId = input.deviceId;
            bool enable = input.enable;
            
            Logger.Info($"[{traceId}]VideoDevice.EnableAiSuperResolutionAsync, device: {deviceId}, enable: {enable}");
            
            // 获取设备服务
            var device = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
            if (device == null)
            {
                throw new Exception($"This device(`{deviceId}`) is not a video device");
            }

            // 设置AI超分辨率 - 使用IVideoDeviceService接口
            await device.EnableAiSuperResolutionAsync(deviceId, enable);
            
            Logger.Info($"[{traceId}]VideoDevice.EnableAiSuperResolutionAsync success");
            
            return true;
        }
        catch (Exception e)
        {
            Logger.Error($"[{traceId}]VideoDevice.EnableAiSuperResolutionAsync error: {e}");
            throw;
        }
    }

    public async Task<object> IsAiSuperResolutionEnabledAsync(dynamic input)
    {
        var traceId = TraceToken.Newest;
        try
        {
            string deviceId = input.deviceId;
            
            Logger.Info($"[{traceId}]VideoDevice.IsAiSuperResolutionEnabledAsync, device: {deviceId}");
            
            // 获取设备服务
            var device = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
            if (device == null)
            {
                throw new Exception($"This device(`{deviceId}`) is not a video device");
            }

            bool isEnabled = await device.IsAiSuperResolutionEnabledAsync(deviceId);
            
            Logger.Info($"[{traceId}]VideoDevice.IsAiSuperResolutionEnabledAsync success, isEnabled: {isEnabled}");
            
            return isEnabled;
        }
        catch (Exception e)
        {
            Logger.Error($"[{traceId}]VideoDevice.IsAiSuperResolutionEnabledAsync error: {e}");
            throw;
        }
    }

    public async Task<object> EnablePtzAsync(dynamic input)
    {
        var traceId = TraceToken.Newest;
        try
        {
            string deviceId = input.deviceId;
            bool enable = input.enable;
            
            Logger.Info($"[{traceId}]VideoDevice.EnablePtzAsync, device: {deviceId}, enable: {enable}");
            
            // 获取设备服务
            var device = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
            if (device == null)
            {
                throw new Exception($"This device(`{deviceId}`) is not a video device");
            }

            // 设置PTZ状态 - 使用IVideoDeviceService接口
            await device.EnablePtzAsync(deviceId, enable);
            
            Logger.Info($"[{traceId}]VideoDevice.EnablePtzAsync success");
            
            return true;
        }
        catch (Exception e)
        {
            Logger.Error($"[{traceId}]VideoDevice.EnablePtzAsync error: {e}");
            throw;
        }
    }

    public async Task<object> IsPtzEnabledAsync(dynamic input)
    {
        var traceId = TraceToken.Newest;
        try
        {
            string deviceId = input.deviceId;
            
            Logger.Info($"[{traceId}]VideoDevice.IsPtzEnabledAsync, device: {deviceId}");
            
            // 获取设备服务
            var device = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
            if (device == null)
            {
                throw new Exception($"This device(`{deviceId}`) is not a video device");
            }

            bool isEnabled = await device.IsPtzEnabledAsync(deviceId);
            
            Logger.Info($"[{traceId}]VideoDevice.IsPtzEnabledAsync success, isEnabled: {isEnabled}");
            
            return isEnabled;
        }
        catch (Exception e)
        {
            Logger.Error($"[{traceId}]VideoDevice.IsPtzEnabledAsync error: {e}");
            throw;
        }
    }

    public async Task<object> IsPtzSupportedAsync(dynamic input)
    {
        var traceId = TraceToken.Newest;
        try
        {
            string deviceId = input.deviceId;
            
            Logger.Info($"[{traceId}]VideoDevice.IsPtzSupportedAsync, device: {deviceId}");
            
            // 获取设备服务
            var device = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
            if (device == null)
            {
                throw new Exception($"This device(`{deviceId}`) is not a video device");
            }

            bool isSupported = await device.IsPtzSupportedAsync(deviceId);
            
            Logger.Info($"[{traceId}]VideoDevice.IsPtzSupportedAsync success, isSupported: {isSupported}");
            
            return isSupported;
        }
        catch (Exception e)
        {
            Logger.Error($"[{traceId}]VideoDevice.IsPtzSupportedAsync error: {e}");
            throw;
        }
    }

    public async Task<object> EnableUacAsync(dynamic input)
    {
        var traceId = TraceToken.Newest;
        try
        {
            string deviceId = input.deviceId;
            bool enable = input.enable;
            
            Logger.Info($"[{traceId}]VideoDevice.EnableUacAsync, device: {deviceId}, enable: {enable}");
            
            // 获取设备服务
            var device = DeviceManager.GetDeviceService(deviceId) as IVideoDeviceService;
            if (device == null)
            {
                throw new Exception($"This device(`{deviceId}`) is not a video device");
            }

            // 设置UAC - 使用IVideoDeviceService接口
            await device.EnableUacAsync(deviceId, enable);
            
            Logger.Info($"[{traceId}]VideoDevice.EnableUacAsync success");
            
            return true;
        }
        catch (Exception e)
        {
            Logger.Error($"[{traceId}]VideoDevice.EnableUacAsync error: {e}");
            throw;
        }
    }
}
#endif
