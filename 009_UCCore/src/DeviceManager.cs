/*
 * Finds device services in its own assembly by reflection and puts one front on them: a merged
 * device list, routing of ids by prefix, and one static change event. A single private instance
 * does the work. Its constructor tries to start the Udi link, loads the services in attribute
 * order, then subscribes to each one's event. Static members only read the service list after
 * that.
 */
using System.Reflection;
using UC.Common;
using UC.Common.Logging;
using UC.Model;
using Win.Communication.UDI;

namespace UC.Core;

/// <summary>
/// 外设管理器外设
/// </summary>
public class DeviceManager
{
    public static event EventHandler<DeviceChangedEventArgs>? DeviceChanged;

    private static readonly DeviceManager Instance = new();

    /// <summary>
    /// Kept in ascending Order, which decides which service wins a prefix match and the order of
    /// GetDeviceList results.
    /// </summary>
    private readonly List<IUcDeviceService> m_services = [];

    private DeviceManager()
    {
        // Udi start is attempted only on ELNEBEX-IFP7 hardware with a token set; otherwise it is
        // skipped with a warning and device loading still goes ahead.
        if (!SystemInformation.Current.IsElnebexIfp7)
        {
            Logger.Warn(
                "Udi is only supported on ELNEBEX-IFP7 devices."
            );
        }
        else if (!string.IsNullOrWhiteSpace(CoreSdk.UdiToken))
        {
            Logger.Info("Udi begin init");
            UdiCommunication.GetInstance().InitUnidirectionalLink(
                CoreSdk.UdiToken, []);
            UdiCommunication.GetInstance().Start();
        }
        else
        {
            Logger.Warn(
                $"Udi cannot be initialized because UdiToken is not set "
            );
        }

        LoadDeviceServicesByAttribute();

        foreach (var service in m_services)
            service.DeviceChanged += Service_DeviceChanged;
    }

    /// <summary>
    /// 通过特性加载设备服务
    /// </summary>
    private void LoadDeviceServicesByAttribute()
    {
        try
        {
            var assembly = typeof(DeviceManager).Assembly;

            // Interfaces are abstract, so only concrete implementations pass. The attribute must
            // be declared on the type itself, since inherit is false. OrderBy is stable, so
            // services with equal Order keep the order GetTypes returned them in.
            var services = assembly
                 .GetTypes()
                 .Where(t => !t.IsAbstract && typeof(IUcDeviceService).IsAssignableFrom(t))
                 .Select(t => new
                 {
                     t,
                     attr = t.GetCustomAttribute<UcDeviceServiceAttribute>(false)
                 })
                 .Where(a => a.attr != null)
                 .OrderBy(a => a.attr!.Order)
                 .Select(a => new { Type = a.t, Attr = a.attr! });

            // The query is lazy, so an exception while enumerating jumps to the catch, and any
            // services added before it stay loaded.
            foreach (var info in services)
            {
                var instance = CreateServiceInstance(info.Type);
                if (instance != null)
                {
                    m_services.Add(instance);
                    Logger.Info($"Device service loaded: {info.Type.FullName} (Order={info.Attr.Order})");
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"Load device services failed, ex: {ex}");
        }

        if (m_services.Count == 0)
            Logger.Warn("No IUcDeviceService instance was loaded.");
    }

    /// <summary>
    /// Tries a public static field named Instance that holds an IUcDeviceService, then a public
    /// parameterless constructor. A property named Instance is not found by GetField. Returns null
    /// when both fail or throw.
    /// </summary>
    private IUcDeviceService? CreateServiceInstance(Type type)
    {
        try
        {
            // 1. Check for singleton "Instance" static field.
            if (type.GetField(
                    "Instance",
                    System.Reflection.BindingFlags.Public |
                    System.Reflection.BindingFlags.Static
                )?.GetValue(null) is IUcDeviceService singleton)
                return singleton;

            // 2. Check for parameterless constructor.
            if (type.GetConstructor(Type.EmptyTypes) != null)
                if (Activator.CreateInstance(type) is IUcDeviceService svc)
                    return svc;

            Logger.Warn($"Cannot create instance of type " + type.FullName);
        }
        catch (Exception ex)
        {
            Logger.Error("Get device service instance failed, " + $"type: {type.FullName}, " + $"ex: {ex}");
        }

        return null;
    }

    private void Service_DeviceChanged(object? sender, DeviceChangedEventArgs e)
    {
        // Re-raised with a null sender, so subscribers cannot tell which service fired; the args
        // pass through unchanged.
        DeviceChanged?.Invoke(null, e);
    }

    /// <summary>
    /// 获取连接的外设列表
    /// </summary>
    /// <returns>外设对象列表</returns>
    public static IReadOnlyCollection<UcDeviceInfo> GetDeviceList()
    {
        // Each call builds a new collection, joining each service's devices in service order; an
        // exception from any service propagates.
        return
        [
            .. Instance.m_services
                .Select(service => service.GetDeviceInfos())
                .SelectMany(x => x)
        ];
    }

    /// <summary>
    /// 获取指定的外设对象
    /// </summary>
    /// <param name="deviceId">名称/路径/SerialNumber/DeviceInstanceId</param>
    /// <returns>外设对象</returns>
    /// <exception cref="NotSupportedException">指定的设备id不支持</exception>
    public static IUcDeviceService GetDeviceService(string deviceId)
    {
        foreach (var service in Instance.m_services)
        {
            // Uses culture-sensitive StartsWith, and the first match in Order wins. For example,
            // with prefixes A then AB, the id AB1 goes to the A service.
            if (deviceId.StartsWith(service.DeviceIdPrefix))
                return service;
        }

        throw new NotSupportedException("The `" + deviceId + "` format is not supported.");
    }
}
