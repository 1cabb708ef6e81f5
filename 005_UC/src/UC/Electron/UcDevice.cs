/*
 * Exposes device operations to a caller that passes loosely typed input objects and callbacks, and
 * returns anonymous objects, strings or booleans. A static constructor subscribes to
 * DeviceManager.DeviceChanged once, and each change event is sent to every callback registered
 * through DeviceChanged. Each callback is keyed by a GUID token, which UnDeviceChanged takes to
 * remove it. Other methods read input members by name, get the device's service from
 * DeviceManager.GetDeviceService, and flatten the results into camelCase anonymous objects. Log
 * export and firmware upgrade forward progress to a caller callback and turn cancellation by their
 * timeout into TimeoutException.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Logging;
using UC.Core;
using UC.Model;

namespace UC.Electron;

public class UcDevice
{
    /// <summary>
    /// Static, so all instances share one subscriber set. ConcurrentDictionary enumeration does not
    /// throw when changed concurrently, so a token added or removed during dispatch may or may not
    /// be notified.
    /// </summary>
    private static readonly ConcurrentDictionary<string, Func<object, Task<object>>> DeviceChangedSubscribers = new();
    /// <summary>
    /// A static constructor runs once per type, so the event handler is attached once however many
    /// instances are created.
    /// </summary>
    static UcDevice()
    {
        Logger.Info($"{nameof(UcDevice)} static constructor: registering device event handlers");
        DeviceManager.DeviceChanged += DeviceManager_DeviceChanged;
    }
    private static void DeviceManager_DeviceChanged(object sender, DeviceChangedEventArgs e)
    {
        Logger.Info($"{nameof(UcDevice)}.{nameof(DeviceManager_DeviceChanged)}, deviceId: {e.DeviceToken}, action: {e.ChangeType}");
        foreach (var subscriber in DeviceChangedSubscribers)
        {
            // Each subscriber gets its own thread-pool task, so a slow callback does not hold up
            // the event source or the other subscribers. The handler returns without waiting for
            // these tasks.
            Task.Run(() =>
            {
                try
                {
                    Logger.Debug($"{nameof(UcDevice)}.{nameof(DeviceManager_DeviceChanged)} notify device change to subscriber: {subscriber.Key}");
                    // The change type is sent as its enum name string, not as a number.
                    subscriber.Value.Invoke(new
                    {
                        token = e.DeviceToken,
                        model = e.DeviceModel,
                        change = e.ChangeType.ToString()
                    });
                }
                catch (Exception ex)
                {
                    Logger.Error($"{nameof(UcDevice)}.{nameof(DeviceManager_DeviceChanged)} notify error, token: {subscriber.Key}, {ex}");
                }
            });
        }
    }
    /// <summary>
    /// DeviceFeature is cast to int, so it reaches the caller as a number.
    /// </summary>
    private static object BuildDeviceInfo(UcDeviceInfo info)
    {
        return new
        {
            deviceId = info.DeviceId,
            deviceName = info.DeviceName,
            deviceType = info.DeviceType,
            deviceModel = info.DeviceModel,
            deviceFeature = (int)info.DeviceFeature,
            firmwareVersion = info.FirmwareVersion,
            manufacturer = info.Manufacturer,
            canLog = info.CanLog
        };
    }
    public async Task<object> GetDeviceListAsync(object? a)
    {
        Logger.Info($"{nameof(UcDevice)}.{nameof(GetDeviceListAsync)}");
        // Yielding returns control to the caller before the synchronous
        // DeviceManager.GetDeviceList call runs.
        await Task.Yield();
        var devices = DeviceManager.GetDeviceList();
        Logger.Info($"{nameof(UcDevice)}.{nameof(GetDeviceListAsync)}, count: {devices.Count}");
        var deviceList = new List<object>();
        foreach (var device in devices)
        {
            Logger.Info($"Device={device.DeviceName}({device.DeviceId}), type={device.DeviceType}, model={device.DeviceModel}, feat.={device.DeviceFeature}, fw.={device.FirmwareVersion}, mfr.={device.Manufacturer}, log={device.CanLog}");
            deviceList.Add(BuildDeviceInfo(device));
        }
        return deviceList;
    }
    public async Task<object> DeviceChanged(dynamic input)
    {
        // The input must have a callback member convertible to Func<object, Task<object>>.
        // Otherwise the dynamic conversion throws at runtime.
        Func<object, Task<object>> callback = input.callback;
        var token = Guid.NewGuid().ToString();
        Logger.Info($"{nameof(UcDevice)}.{nameof(DeviceChanged)}, token: {token}");
        var result = DeviceChangedSubscribers.TryAdd(token, callback);
        Logger.Info($"{nameof(UcDevice)}.{nameof(DeviceChanged)} success, token: {token}, result: {result}");
        // A fresh GUID makes TryAdd fail only on a collision. An empty string tells the caller
        // that nothing was registered.
        return await Task.FromResult(result ? token : string.Empty);
    }
    public async Task<object> UnDeviceChanged(dynamic input)
    {
        string token = input.token;
        Logger.Info($"{nameof(UcDevice)}.{nameof(UnDeviceChanged)}, token {token}");
        // Returns false for an unknown or already removed token. Notification tasks already
        // started still run.
        var result = DeviceChangedSubscribers.TryRemove(token, out _);
        Logger.Info($"{nameof(UcDevice)}.{nameof(UnDeviceChanged)}, token: {token}, result: {result}");
        return await Task.FromResult(result);
    }
    public async Task<object> ExportDeviceLogAsync(dynamic input)
    {
        string deviceId = input.deviceId;
        string logPath = input.logPath;
        Func<object, Task<object>> progressCallback = input.progressCallback;
        // The timeout is in milliseconds. -1 means no timeout, and values below -1 make the
        // CancellationTokenSource constructor throw ArgumentOutOfRangeException.
        int timeout = (int)input.timeout;
        var trace = TraceToken.Newest;
        Logger.Info($"[{trace}]{nameof(UcDevice)}.{nameof(ExportDeviceLogAsync)}, device: {deviceId}, file: {logPath}, timeout: {timeout}");
        // Progress<T> posts reports to the SynchronizationContext captured here, or to the thread
        // pool if there is none. Reports can then arrive out of order or after the export has
        // returned.
        IProgress<double> progressHandler = new Progress<double>((double progess) =>
        {
            Logger.Debug($"[{trace}]{nameof(UcDevice)}.{nameof(ExportDeviceLogAsync)}, Progress {progess:P2}");
            progressCallback(progess);
        });
        var stopwatch = Stopwatch.StartNew();
        // Disposed when the method exits, after the awaited operation has finished or failed.
        using var cts = new CancellationTokenSource(timeout);
        try
        {
            await DeviceManager.GetDeviceService(deviceId).ExportDeviceLogAsync(deviceId, logPath, progressHandler, cts.Token);
            Logger.Info($"[{trace}]{nameof(UcDevice)}.{nameof(ExportDeviceLogAsync)} success, duration: {stopwatch.ElapsedMilliseconds}ms");
        }
        catch (OperationCanceledException)
        {
            // Every OperationCanceledException is reported as a timeout, including one the service
            // raises for its own reasons. The original exception is not attached.
            throw new TimeoutException($"[{trace}]{nameof(UcDevice)}.{nameof(ExportDeviceLogAsync)} timeout, duration: {stopwatch.ElapsedMilliseconds}ms");
        }
        catch (Exception ex)
        {
            Logger.Info($"[{trace}]{nameof(UcDevice)}.{nameof(ExportDeviceLogAsync)} error, duration: {stopwatch.ElapsedMilliseconds}ms, ex: {ex}");
            // A bare throw rethrows with the original stack trace kept.
            throw;
        }
        finally
        {
            stopwatch.Stop();
        }
        // Reached only when the service call completed without throwing.
        return true;
    }
    public async Task<object> GetSerialNumberAsync(dynamic input)
    {
        string deviceId = input.deviceId;
        var trace = TraceToken.Newest;
        Logger.Info($"[{trace}]{nameof(UcDevice)}.{nameof(GetSerialNumberAsync)}, device: {deviceId}");
        var sn = await DeviceManager.GetDeviceService(deviceId).GetSerialNumberAsync(deviceId);
        Logger.Info($"[{trace}]{nameof(UcDevice)}.{nameof(GetSerialNumberAsync)}, sn: {sn}");
        // The null-forgiving operator only silences the compiler; a null serial number is still
        // returned as null.
        return sn!;
    }
    public async Task<object> GetFirmwareInfosAsync(dynamic input)
    {
        string deviceId = input.deviceId;
        var trace = TraceToken.Newest;
        Logger.Info($"[{trace}]{nameof(UcDevice)}.{nameof(GetFirmwareInfosAsync)}, device: {deviceId}");
        // The service result is flattened into anonymous objects, and an empty sequence yields an
        // empty list.
        var firmware = await DeviceManager.GetDeviceService(deviceId).GetFirmwareInfosAsync(deviceId);
        var fwList = new List<object>();
        foreach (var info in firmware)
        {
            Logger.Info($"[{trace}]Fw.={info.FirmwareVersion}, type={info.FirmwareType}, ota={info.OtaKey}, log={info.CanExportLog}, lu={info.CanLocalUpgrade}, ou={info.CanOnlineUpgrade}");
            fwList.Add(new
            {
                firmwareVersion = info.FirmwareVersion,
                firmwareType = (int)info.FirmwareType,
                otaKey = info.OtaKey,
                canExportLog = info.CanExportLog,
                canLocalUpgrade = info.CanLocalUpgrade,
                canOnlineUpgrade = info.CanOnlineUpgrade
            });
        }
        return fwList;
    }
    public async Task<object> UpgradeFirmwareAsync(dynamic input)
    {
        string deviceId = input.deviceId;
        // The dynamic value is first converted to int, then cast to the enum. There is no range
        // check, so an undefined number passes through unchanged.
        UcFirmwareType firmwareType = (UcFirmwareType)(int)input.firmwareType;
        string filePath = input.filePath;
        Func<object, Task<object>> progressCallback = input.progressCallback;
        int timeout = (int)input.timeout;
        var trace = TraceToken.Newest;
        Logger.Info($"[{trace}]{nameof(UcDevice)}.{nameof(UpgradeFirmwareAsync)}, device: {deviceId}, type: {firmwareType}, file: {filePath}, timeout: {timeout}ms");
        IProgress<double> progressHandler = new Progress<double>((double progess) =>
        {
            Logger.Debug($"[{trace}]{nameof(UcDevice)}.{nameof(UpgradeFirmwareAsync)} progress: {progess:P2}");
            progressCallback(progess);
        });
        var stopwatch = Stopwatch.StartNew();
        // The timeout works as in ExportDeviceLogAsync: -1 disables it, and once it elapses the
        // token is cancelled.
        using var cts = new CancellationTokenSource(timeout);
        try
        {
            // Cancellation or failure here ends in the same TimeoutException or logged rethrow
            // paths as the log export.
            await DeviceManager.GetDeviceService(deviceId).UpgradeFirmwareAsync(deviceId, firmwareType, filePath, progressHandler, cts.Token);
            Logger.Info($"[{trace}]{nameof(UcDevice)}.{nameof(UpgradeFirmwareAsync)} success, duration: {stopwatch.ElapsedMilliseconds}ms");
        }
        catch (OperationCanceledException)
        {
            throw new TimeoutException($"[{trace}]{nameof(UcDevice)}.{nameof(UpgradeFirmwareAsync)} timeout, duration: {stopwatch.ElapsedMilliseconds}ms");
        }
        catch (Exception ex)
        {
            Logger.Info($"[{trace}]{nameof(UcDevice)}.{nameof(UpgradeFirmwareAsync)} error, duration: {stopwatch.ElapsedMilliseconds}ms, ex: {ex}");
            throw;
        }
        finally
        {
            stopwatch.Stop();
        }
        // Boxed true is returned only after the upgrade call completed.
        return true;
    }
}
