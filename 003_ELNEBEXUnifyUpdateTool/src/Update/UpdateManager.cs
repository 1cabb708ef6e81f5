/*
 * Runs one update command end to end. For any module other than App, it hooks the device SDK's log
 * event, sets the SDK token and loads the device list into the static m_deviceInfos, then logs
 * each device's firmware. It then turns the command into a list of UpdateBase services: one per
 * firmware entry of a device, and one per app key. Each service is either printed or checked and
 * updated, with a JSON UpdateResult written to the console for most outcomes. The firmware lookups
 * read m_deviceInfos, so they see only what was loaded earlier in ExecuteCommandAsync. A restart
 * is scheduled only for module All.
 */
using ELNEBEXUnifyUpdateTool.Dto;
using ELNEBEXUnifyUpdateTool.Logger;
using ELNEBEXUnifyUpdateTool.Util;
using UC.Common.Logging;
using UC.Core;
using UC.Model;
using System.Diagnostics;
using Log = ELNEBEXUnifyUpdateTool.Logger.Logger;

namespace ELNEBEXUnifyUpdateTool.Update;

/// <summary>
/// 更新管理器类
/// 负责处理命令行更新指令的解析和执行
/// </summary>
public class UpdateManager
{
    /// <summary>
    /// 设备信息
    /// </summary>
    private static IReadOnlyCollection<UcDeviceInfo> m_deviceInfos = new List<UcDeviceInfo>();

    /// <summary>
    /// 日志轮询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private static void Logger_Logging(object? sender, LoggingEventArgs e)
    {
        // Every SDK log event arrives here and is written at Poll level; the SDK's own level
        // survives only as text inside the message.
        Log.Poll($"UC SDK Log - Level: {e.Level}, Message: {e.Message}");
    }

    /// <summary>
    /// 执行统一更新命令，根据解析后的UpdateCommand参数处理所有更新流程
    /// </summary>
    /// <param name="command">解析后的更新命令</param>
    /// <returns>操作是否成功</returns>
    public static async Task<bool> ExecuteCommandAsync(UpdateCommand command)
    {
        try
        {
            // A null command is reported as a failure before any SDK setup runs.
            if (command is null)
            {
                Log.Error("ExecuteUpdateCommandAsync: command is null");
                return false;
            }

            // UC固件更新前需要存在SDK
            if (command.Module != UpdateCommand.ModuleType.App)
            {
                // 设置SDK日志回调
                UC.Common.Logging.Logger.Logging += Logger_Logging;
                // 初始化UC SDK
                try
                {
                    // A failure here is only logged, and device enumeration still runs afterwards.
                    CoreSdk.SetUdiToken("YOUR_APP_ID", "YOUR_UDI_TOKEN");
                }
                catch (Exception ex)
                {
                    Log.Error($"Error setting UDI token: {ex.Message}");
                }

                // 获取设备信息
                for (int i = 0; i < 5; i++)
                {
                    // The list is fetched five times. Each successful fetch replaces m_deviceInfos
                    // and waits 2 seconds, while a failed fetch keeps the previous list and skips
                    // the wait, so the last successful result is the one used.
                    try
                    {
                        m_deviceInfos = DeviceManager.GetDeviceList();
                        await Task.Delay(2000);
                    }
                    catch (Exception ex)
                    {
                        Log.Error($"Error getting device infos: {ex.Message}");
                    }
                }
                // The count is 0 if every fetch failed; module All then builds no firmware
                // services, and firmware configs find no device.
                Log.Info($"Device infos: {m_deviceInfos.Count}");
                await PrintDeviceInfos();
                
            }


            Log.Info($"Starting update execution for module: {command.Module}");


            // 执行更新
            List<UpdateBase> services = await GetUpdateServicesByUpdateCommand(command);
            
            // An empty list ends the command as a failure. Examples are an unsupported module
            // type, CustomConfig with no configs or no matching firmware, or module All with no
            // devices and an empty app-key map.
            if (services.Count == 0)
            {
                Log.Error("No update services found");
                return false;
            }

            var allSuccess = true;
            var needRebootAfterUpdate = false;
            // 使用异步方式执行配置更新
            foreach (var service in services)
            {
                // In print mode each service only prints its info. Nothing is checked or updated,
                // so allSuccess stays true and no restart is scheduled.
                if (command.Print)
                {
                    service.PrintInfo(true);
                    continue;
                }
                // A failed service does not stop the loop. Later services still run, and a single
                // failure makes the overall result false.
                var (success, needReboot) = await ExecuteSingleConfigUpdateAsync(service, command.Update);
                if (!success)
                {
                    allSuccess = false;
                }
                if (needReboot)
                {
                    needRebootAfterUpdate = true;
                }
            }

            // if is not all
            if (command.Module != UpdateCommand.ModuleType.All)
            {
                // Restart requests from CustomConfig or App runs are dropped here, so only module
                // All can schedule a restart.
                needRebootAfterUpdate = false;
            }
            Log.Info("=== All modules update execution summary ===");
            Log.Info($"Overall result: {allSuccess}");

            // 所有更新执行完成后统一处理重启
            if (needRebootAfterUpdate)
            {
                Log.Info("All updates executed, reboot system after 180 seconds");
                // The Windows shutdown command with /r /t 180 schedules a restart 180 seconds
                // later. The started process is not awaited, and the method returns right after.
                Process.Start("shutdown", "/r /t 180");
            }
            else
            {
                Log.Info("No reboot required after updates");
            }

            return allSuccess;
        }
        catch (Exception ex)
        {
            // Any exception escaping the steps above is logged and reported as a failure, and no
            // restart is scheduled. This includes a firmware query failing while services are
            // being built.
            Log.Error($"Error executing update command: {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// 根据更新命令获取需要更新的服务
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    private static async Task<List<UpdateBase>> GetUpdateServicesByUpdateCommand(UpdateCommand command)
    {
        var services = new List<UpdateBase>();
        // An unknown module value falls to default and leaves the list empty, which the caller
        // treats as failure.
        switch (command.Module)
        {
            case UpdateCommand.ModuleType.All:
                services = await GetAllUpdateServicesByUpdateCommand(command);
                break;
            case UpdateCommand.ModuleType.CustomConfig:
                services = await GetCustomConfigUpdateServicesByUpdateCommand(command);
                break;
            case UpdateCommand.ModuleType.App:
                services = GetAppUpdateServicesByUpdateCommand(command);
                break;
            default:
                Log.Error($"Unsupported module type: {command.Module}");
                break;
        }
        return services;
    }

    /// <summary>
    /// 获取所有更新服务
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    private static async Task<List<UpdateBase>> GetAllUpdateServicesByUpdateCommand(UpdateCommand command)
    {
        var services = new List<UpdateBase>();
        // 固件更新
        foreach (UcDeviceInfo deviceInfo in m_deviceInfos)
        {
            // This call has no try block of its own, so one device failing here aborts the whole
            // command through the outer catch in ExecuteCommandAsync.
            IReadOnlyCollection<UcFirmwareInfo> firmwareInfos = await DeviceManager.GetDeviceService(deviceInfo.DeviceId).GetFirmwareInfosAsync(deviceInfo.DeviceId);
            foreach (UcFirmwareInfo info in firmwareInfos)
            {
                // Each firmware entry of every cached device becomes its own service. Its config
                // carries only the entry's OTA key, version and type, so Force, FilePath and
                // TargetFirmwareVersion keep the CustomConfig defaults.
                FirmwareUpdateService fService = new FirmwareUpdateService(new CustomConfig()
                {
                    Type = CustomConfig.UpdateType.Firmware,
                    OtaKey = info.OtaKey ?? string.Empty,
                    Version = info.FirmwareVersion ?? string.Empty,
                    FirmwareType = info.FirmwareType
                }, info, deviceInfo);
                services.Add(fService);
            }
        }
        // 应用更新
        foreach (var item in CommonDefine.AppKeyToOtaKeyMap)
        {
            // Every map entry yields one app service with no version, so
            // GetAppUpdateServiceByCustomConfig takes the version from the locally found app.
            UpdateBase service = GetAppUpdateServiceByCustomConfig(new CustomConfig() { Type = CustomConfig.UpdateType.App, AppKey = item.Key, OtaKey = item.Value });
            services.Add(service);
        }
        return services;
    }

    /// <summary>
    /// 获取自定义配置更新服务
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    private static async Task<List<UpdateBase>> GetCustomConfigUpdateServicesByUpdateCommand(UpdateCommand command)
    {
        var services = new List<UpdateBase>();

        // 遍历每个自定义配置
        foreach (var config in command.Configs)
        {
            // Any config not marked Firmware is handled as an app config.
            if (config.Type == CustomConfig.UpdateType.Firmware)
            {
                // 固件更新
                var firmwareServices = await GetFirmwareUpdateServiceByCustomConfig(config);
                // For an unmatched device or missing firmware the helper returns an empty list, so
                // that config simply adds no services.
                if (firmwareServices is not null)
                {
                    services.AddRange(firmwareServices);
                }
            }
            else
            {
                // 应用更新
                UpdateBase service = GetAppUpdateServiceByCustomConfig(config);
                services.Add(service);
            }
        }

        return services;
    }

    /// <summary>
    /// 获取应用更新服务
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    private static List<UpdateBase> GetAppUpdateServicesByUpdateCommand(UpdateCommand command)
    {
        var services = new List<UpdateBase>();
        // 应用更新，包含appKey、version、otaKey
        UpdateBase service = GetAppUpdateServiceByCustomConfig(new CustomConfig()
        {
            Type = CustomConfig.UpdateType.App,
            AppKey = command.AppKey ?? string.Empty,
            OtaKey = command.OtaKey ?? string.Empty,
            Version = command.Version ?? string.Empty,
            Args = command.Args ?? string.Empty
        });
        services.Add(service);
        return services;
    }

    /// <summary>
    /// 获取固件更新服务
    /// </summary>
    /// <param name="config"></param>
    /// <returns></returns>
    private static async Task<List<UpdateBase>?> GetFirmwareUpdateServiceByCustomConfig(CustomConfig config)
    {
        var services = new List<UpdateBase>();
        // 固件更新
        var deviceAndFirmwareInfos = await GetUcDeviceAndFirmwareInfosByCustomConfig(config);
        // The lookup returns null both for a non-firmware config and when no cached device matches
        // the model.
        if (deviceAndFirmwareInfos is null || !deviceAndFirmwareInfos.HasValue)
        {
            Log.Error($"Device not found for custom config: {config}");
            return services;
        }
        // 固件更新，包含deviceModel、firmwareType
        var (deviceInfo, firmwareInfos) = deviceAndFirmwareInfos.Value;

        // An empty list means the matched device has no firmware of the requested type.
        if (firmwareInfos.Count == 0)
        {
            Log.Error($"No firmware infos found for custom config: {config}");
            return services;
        }
        foreach (UcFirmwareInfo firmwareInfo in firmwareInfos)
        {
            // The OTA key, version and firmware type come from the device's firmware entry, while
            // Force, FilePath and TargetFirmwareVersion come from the caller's config.
            FirmwareUpdateService fService = new FirmwareUpdateService(new CustomConfig()
            {
                Type = CustomConfig.UpdateType.Firmware,
                OtaKey = firmwareInfo.OtaKey ?? string.Empty,
                Version = firmwareInfo.FirmwareVersion ?? string.Empty,
                Force = config.Force,
                FilePath = config.FilePath ?? string.Empty,
                FirmwareType = firmwareInfo.FirmwareType,
                TargetFirmwareVersion = config.TargetFirmwareVersion ?? string.Empty
            }, firmwareInfo, deviceInfo);
            services.Add(fService);
        }
        return services;
    }

    /// <summary>
    /// 获取应用更新服务
    /// </summary>
    /// <param name="config"></param>
    /// <returns></returns>
    private static UpdateBase GetAppUpdateServiceByCustomConfig(CustomConfig config)
    {
        // 应用更新
        AppUtil.AppInfo? localAppInfo = AppUtil.FindAppByKey(config.AppKey);
        // Type is forced to App. A null, empty or whitespace version falls back to the installed
        // app's version, or to an empty string if no local app is found. For example, Version ""
        // with a local app at 1.2.0 gives 1.2.0. The local info, possibly null, is passed to
        // AppUpdateService.
        CustomConfig newConfig = new CustomConfig()
        {
            Type = CustomConfig.UpdateType.App,
            AppKey = config.AppKey ?? string.Empty,
            Version = string.IsNullOrWhiteSpace(config.Version) ? (localAppInfo?.Version ?? string.Empty) : config.Version,
            OtaKey = config.OtaKey ?? string.Empty,
            Args = config.Args ?? string.Empty
        };
        return new AppUpdateService(newConfig, localAppInfo);
    }

    /// <summary>
    /// 执行单个配置的更新
    /// </summary>
    /// <param name="updateService">更新服务</param>
    /// <param name="update">是否执行更新</param>
    /// <returns>(操作是否成功, 是否需要重启)</returns>
    private static async Task<(bool Success, bool NeedReboot)> ExecuteSingleConfigUpdateAsync(UpdateBase updateService, bool update)
    {
        try
        {
            Log.Info("----------Executing update for service: " + updateService?.GetType().Name + "----------");
            // A null service prints a failure result with UnknownError and asks for no restart.
            if (updateService is null)
            {
                Log.Error("ExecuteSingleConfigUpdateAsync: updateService is null");
                Console.WriteLine(new UpdateResult(false, string.Empty, 0, false, ErrorCode.UnknownError, "Update service is null", false, "").ToJson());
                return (false, false);
            }
            updateService.PrintInfo(false);

            // 检查更新
            UpdateInfo? updateInfo = await updateService.CheckUpdateAsync();
            // A null check result is reported on the console as NetworkError, and this service
            // counts as failed.
            if (updateInfo is null)
            {
                Log.Error("Failed to check update");
                Console.WriteLine(new UpdateResult(false, "", 0, true, ErrorCode.NetworkError, "Failed to check update", false, "").ToJson());
                return (false, false);
            }

            // 如果不要求更新，直接输出检查结果
            if (!update)
            {
                // Check-only mode reports HasUpdate, the version code and the update description.
                // It counts as success whether or not an update exists.
                Log.Info($"Update check completed: HasUpdate={updateInfo.HasUpdate}");
                Console.WriteLine(new UpdateResult(updateInfo.HasUpdate, updateInfo.VersionCode, 0, true, ErrorCode.Success, updateInfo.ToString(), false, updateInfo.UpdateDesc).ToJson());
                // 查询操作不需要重启
                return (true, false);
            }

            // 如果没有可用更新，直接输出结果并返回
            if (!updateInfo.HasUpdate)
            {
                // With nothing to install, the service counts as successful and asks for no
                // restart.
                Log.Info("No update available");
                Console.WriteLine(new UpdateResult(false, string.Empty, 0, true, ErrorCode.Success, "No update available", false, "").ToJson());
                // 无可用更新，不需要重启
                return (true, false);
            }

            // The restart flag is returned as true after any attempted update, even a failed one;
            // ExecuteCommandAsync decides whether to act on it.
            var isSuccess = await updateService.UpdateAsync();
            Console.WriteLine(new UpdateResult(updateInfo.HasUpdate, updateInfo.VersionCode, 0, true, isSuccess ? ErrorCode.Success : ErrorCode.UpdateFailed, updateInfo.ToString(), false, "").ToJson());
            Log.Info($"Update completed: Success={isSuccess}");
            // 成功执行更新后返回需要重启的标记
            return (isSuccess, true);
        }
        catch (Exception ex)
        {
            // An exception here writes no console result line, only a log entry, and counts as a
            // failure without restart.
            Log.Error($"Error executing update: {ex.Message}");
            return (false, false);
        }
    }

    /// <summary>
    /// 验证配置是否有效
    /// </summary>
    /// <param name="configs">自定义配置列表</param>
    /// <returns>有效配置数量</returns>
    public static int ValidateConfigurations(List<CustomConfig?>? configs)
    {
        // Returns how many entries are non-null and pass IsValid; null entries count as invalid,
        // and log numbering starts at 1. Example: [valid, null, invalid] returns 1 and logs "1/3".
        if (configs is null || configs.Count == 0)
        {
            Log.Error("No configurations to validate");
            return 0;
        }

        var validCount = 0;
        for (var i = 0; i < configs.Count; i++)
        {
            var config = configs[i];
            if (config is not null && config.IsValid())
            {
                validCount++;
                Log.Info($"Configuration #{i + 1} is valid: {config}");
            }
            else
            {
                Log.Error($"Configuration #{i + 1} is invalid: {config}");
            }
        }

        Log.Info($"Validation completed: {validCount}/{configs.Count} configurations are valid");
        return validCount;
    }


    /// <summary>
    /// 获取UC设备信息和固件信息
    /// </summary>
    /// <param name="customConfig">自定义配置</param>
    /// <returns>UC设备信息和固件信息</returns>
    private static async Task<(UcDeviceInfo, List<UcFirmwareInfo>)?> GetUcDeviceAndFirmwareInfosByCustomConfig(CustomConfig customConfig)
    {
        // Returns null for a non-firmware config, and also when no cached device matches.
        if (customConfig.Type != CustomConfig.UpdateType.Firmware)
        {
            return null; // 不是固件更新类型
        }
        var deviceInfos = m_deviceInfos;
        foreach (UcDeviceInfo deviceInfo in deviceInfos)
        {
            // Unknown matches any device. Only the first matching device in list order is
            // used, and later devices with the same model are ignored.
            if (customConfig.DeviceModel == UcDeviceModel.Unknown || deviceInfo.DeviceModel == customConfig.DeviceModel)
            {
                // Firmware is queried only for the first matching device. Its result is returned
                // even when no entry has the wanted type, so later devices are never tried.
                IReadOnlyCollection<UcFirmwareInfo> infos = await DeviceManager.GetDeviceService(deviceInfo.DeviceId).GetFirmwareInfosAsync(deviceInfo.DeviceId);
                if (customConfig.FirmwareType == UcFirmwareType.Unknown)
                {
                    // 返回所有固件信息
                    return (deviceInfo, [.. infos]);
                }
                else
                {
                    // 筛选出符合条件的固件信息
                    var filteredFirmwareInfos = new List<UcFirmwareInfo>();
                    foreach (var firmwareInfo in infos)
                    {
                        if (customConfig.FirmwareType == UcFirmwareType.Unknown ||
                            firmwareInfo.FirmwareType == customConfig.FirmwareType)
                        {
                            filteredFirmwareInfos.Add(firmwareInfo);
                        }
                    }
                    // This list may be empty; the caller then logs an error and adds no services.
                    return (deviceInfo, filteredFirmwareInfos);
                }
            }
        }
        return null; // 未找到匹配的固件信息
    }


    /// <summary>
    /// 打印设备信息
    /// </summary>
    private static async Task PrintDeviceInfos()
    {
        // Reads the cached list loaded by ExecuteCommandAsync, so it prints nothing if that list
        // is empty.
        Log.Info("========== PrintDeviceInfos ==========");
        var deviceInfos = m_deviceInfos;
        foreach (UcDeviceInfo deviceInfo in deviceInfos)
        {
            Log.Info($"========== DeviceInfo: {deviceInfo.DeviceId}, {deviceInfo.DeviceModel}, {deviceInfo.DeviceName}, {deviceInfo.DeviceType} ==========");
            try
            {
                IReadOnlyCollection<UcFirmwareInfo> infos = await DeviceManager.GetDeviceService(deviceInfo.DeviceId).GetFirmwareInfosAsync(deviceInfo.DeviceId);
                foreach (UcFirmwareInfo info in infos)
                {
                    Log.Info($"FirmwareInfo: {info.FirmwareType}, {info.FirmwareVersion}, {info.OtaKey}");
                }
            }
            catch (Exception ex)
            {
                // A failure on one device is only logged, and the remaining devices are still
                // printed.
                Log.Error($"Error getting firmware infos: {ex.Message}");
            }
        }
        Log.Info("========== PrintDeviceInfos End ==========");
    }
}
