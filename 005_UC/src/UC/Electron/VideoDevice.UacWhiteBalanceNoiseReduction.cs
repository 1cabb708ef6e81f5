/*
 * Exposes a camera's UAC status, white balance, image noise reduction and auto white balance mode
 * as async methods that take an untyped input object and return `Task<object>`. Every method
 * follows the same path. It reads its fields from the input through `dynamic`, asks
 * `DeviceManager` for the device's service, and requires that service to be an
 * `IVideoDeviceService`. It then forwards the call, logs the start and the success, and on any
 * failure logs the exception and rethrows it. Setters report `true`, and getters pass back the
 * service's result or a plain object built from it.
 */
using System;
using System.Threading.Tasks;
using System.Text.Json;
using UC.Camera;
using UC.Common;
using UC.Common.Logging;
using UC.Core;
using UC.Model;

namespace UC.Electron;

public partial class VideoDevice
{
    /// <summary>
    /// 获取UAC功能状态
    /// </summary>
    /// <param name="input">
    /// 输入数据, 类型为`object`, 数据结构如下:
    /// {
    ///     deviceId: string          // 设备ID, 长度大于0, 必填
    /// }
    /// </param>
    /// <returns>是否启用</returns>
    public async Task<object> IsUacEnabledAsync(object input)
    {
        // Captured once per call, so the start, success and error log lines of one call all carry
        // the same token.
        var trace = TraceToken.Newest;
        try
        {
            // The dynamic lookup fails at run time if the input has no `deviceId` member. That
            // failure is thrown inside the try, so it is logged and rethrown like any other error.
            string deviceId = (string)((dynamic)input).deviceId;
            Logger.Info($"[{trace}]VideoDevice.IsUacEnabledAsync, device: {deviceId}");
            // The `is not` pattern also fails when the lookup yields null, so an unrecognised
            // device and a non-video device both get this same exception.
            if (DeviceManager.GetDeviceService(deviceId) is not IVideoDeviceService service)
            {
                throw new Exception($"This device(`{deviceId}`) is not a video device");
            }
            var isEnabled = await service.IsUacEnabledAsync(deviceId);
            Logger.Info($"[{trace}]VideoDevice.IsUacEnabledAsync success, isEnabled: {isEnabled}");
            // The result is boxed into `object` to fit the common return type of these entry
            // points.
            return isEnabled;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]VideoDevice.IsUacEnabledAsync error: {ex}");
            // A bare `throw` rethrows the original exception with its stack trace, so the caller
            // sees the real cause rather than a wrapper.
            throw;
        }
    }

    /// <summary>
    /// 设置白平衡值
    /// </summary>
    /// <param name="input">输入数据，类型为`object`, 数据结构如下：
    /// {
    ///     deviceId: string       // 设备ID, 长度大于0, 必填
    ///     value: int            // 白平衡值, 必填
    /// }</param>
    /// <returns>是否成功</returns>
    public async Task<object> SetWhiteBalanceValueAsync(object input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string deviceId = (string)((dynamic)input).deviceId;
            // A dynamic explicit cast applies C# conversion rules at run time. A boxed double such
            // as 4.7 is truncated to 4, while a string value fails with a binder exception.
            int value = (int)((dynamic)input).value;
            Logger.Info($"[{trace}]VideoDevice.SetWhiteBalanceValueAsync, device: {deviceId}, value: {value}");
            if (DeviceManager.GetDeviceService(deviceId) is not IVideoDeviceService service)
            {
                throw new Exception($"This device(`{deviceId}`) is not a video device");
            }
            await service.SetWhiteBalanceValueAsync(deviceId, value);
            Logger.Info($"[{trace}]VideoDevice.SetWhiteBalanceValueAsync success");
            // Success is reported as a constant `true`, because failures never return false and
            // always surface as exceptions.
            return true;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]VideoDevice.SetWhiteBalanceValueAsync error: {ex}");
            throw;
        }
    }

    /// <summary>
    /// 获取白平衡值
    /// </summary>
    /// <param name="input">
    /// 输入数据，类型为`object`, 数据结构如下：
    /// {
    ///     deviceId: string       // 设备ID, 长度大于0, 必填
    ///     flags: UvcValueFlags   // 值类型, 必填
    /// }
    /// </param>
    /// <returns>
    /// UvcValues类型, 数据结构如下：
    /// {
    ///     maxValue: int          // 最大值
    ///     minValue: int          // 最小值
    ///     step: int              // 步长
    ///     currentValue: int      // 当前值
    ///     defaultValue: int      // 默认值
    /// }
    /// </returns>
    public async Task<object> GetWhiteBalanceValueAsync(object input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string deviceId = (string)((dynamic)input).deviceId;
            // The value is converted to `int` first and then to the enum. Enum casts do not
            // validate, so an int with no named `UvcValueFlags` member passes through to the
            // service unchanged.
            UvcValueFlags flags = (UvcValueFlags)(int)((dynamic)input).flags;
            Logger.Info($"[{trace}]VideoDevice.GetWhiteBalanceValueAsync, device: {deviceId}, flags: {flags}");
            if (DeviceManager.GetDeviceService(deviceId) is not IVideoDeviceService service)
            {
                throw new Exception($"This device(`{deviceId}`) is not a video device");
            }
            // The flags are handed to the service to choose which values to fetch. Whatever fields
            // the service leaves unset still appear in the returned object.
            var values = await service.GetWhiteBalanceValueAsync(deviceId, flags);
            Logger.Info($"[{trace}]VideoDevice.GetWhiteBalanceValueAsync success, values: ({values})");
            // The anonymous object copies the five fields under camelCase names, which are the
            // names callers read. Renaming a property here changes what callers receive.
            return new
            {
                maxValue = values.MaxValue,
                minValue = values.MinValue,
                step = values.Step,
                currentValue = values.CurrentValue,
                defaultValue = values.DefaultValue
            };
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]VideoDevice.GetWhiteBalanceValueAsync error: {ex}");
            throw;
        }
    }

    /// <summary>
    /// 获取图像降噪模式
    /// </summary>
    /// <param name="input">
    /// 输入数据, 类型为`object`, 数据结构如下:
    /// {
    ///     deviceId: string          // 设备ID, 长度大于0, 必填
    /// }
    /// </param>
    /// <returns>3D降噪模式</returns>
    public async Task<object> GetImageNoiseReductionAsync(object input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string deviceId = (string)((dynamic)input).deviceId;
            Logger.Info($"[{trace}]VideoDevice.GetImageNoiseReductionAsync, device: {deviceId}");
            if (DeviceManager.GetDeviceService(deviceId) is not IVideoDeviceService service)
            {
                throw new Exception($"This device(`{deviceId}`) is not a video device");
            }
            // The noise reduction mode is returned exactly as the service gives it, with no
            // mapping or range check here.
            var value = await service.GetImageNoiseReductionAsync(deviceId);
            Logger.Info($"[{trace}]VideoDevice.GetImageNoiseReductionAsync success, value: ({value})");
            return value;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]VideoDevice.GetImageNoiseReductionAsync error: {ex}");
            throw;
        }
    }

    /// <summary>
    /// 设置图像降噪模式
    /// </summary>
    /// <param name="input">输入数据，类型为`object`, 数据结构如下：
    /// {
    ///     deviceId: string       // 设备ID, 长度大于0, 必填
    ///     value: int            // 3D降噪模式, 必填
    /// }</param>
    /// <returns>是否成功</returns>
    public async Task<object> SetImageNoiseReductionAsync(object input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string deviceId = (string)((dynamic)input).deviceId;
            // This value is forwarded to the service without any range check here, so validating
            // the noise reduction mode is left to the service.
            int value = (int)((dynamic)input).value;
            Logger.Info($"[{trace}]VideoDevice.SetImageNoiseReductionAsync, device: {deviceId}, value: {value}");
            if (DeviceManager.GetDeviceService(deviceId) is not IVideoDeviceService service)
            {
                throw new Exception($"This device(`{deviceId}`) is not a video device");
            }
            // Awaited before the success log, so the success log and the `true` result only happen
            // once the service call completes without throwing.
            await service.SetImageNoiseReductionAsync(deviceId, value);
            Logger.Info($"[{trace}]VideoDevice.SetImageNoiseReductionAsync success");
            return true;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]VideoDevice.SetImageNoiseReductionAsync error: {ex}");
            throw;
        }
    }

    /// <summary>
    /// 设置自动白平衡模式
    /// </summary>
    /// <param name="input">输入数据，类型为`object`, 数据结构如下：
    /// {
    ///     deviceId: string       // 设备ID, 长度大于0, 必填
    ///     mode: int              // 自动白平衡模式, 必填
    /// }</param>
    /// <returns>是否成功</returns>
    public async Task<object> SetAutoWhiteBalanceModeAsync(object input)
    {
        var trace = TraceToken.Newest;
        try
        {
            string deviceId = (string)((dynamic)input).deviceId;
            // The field read here is `mode`, not `value` as in the other setters, so callers must
            // use that member name or the dynamic lookup fails.
            int mode = (int)((dynamic)input).mode;
            Logger.Info($"[{trace}]VideoDevice.SetAutoWhiteBalanceModeAsync, device: {deviceId}, mode: {mode}");
            if (DeviceManager.GetDeviceService(deviceId) is not IVideoDeviceService service)
            {
                throw new Exception($"This device(`{deviceId}`) is not a video device");
            }
            // The mode integer is passed straight through, so the meaning of each number is
            // decided by the service.
            await service.SetAutoWhiteBalanceModeAsync(deviceId, mode);
            Logger.Info($"[{trace}]VideoDevice.SetAutoWhiteBalanceModeAsync success");
            return true;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{trace}]VideoDevice.SetAutoWhiteBalanceModeAsync error: {ex}");
            throw;
        }
    }
}
