/*
 * Serves as one shared, Windows-only entry point for collecting system information. Each method
 * accepts an optional dynamic input, hands off to a static helper for one topic and returns that
 * helper's result as a task. The topics are power plans, tasks, applications, displays, devices,
 * network and processes. Most methods ignore the input; only the network quality query reads
 * values from it.
 */
using System.Runtime.Versioning;
using System.Diagnostics.CodeAnalysis;
using UC.InfoCollection.Models;
using UC.InfoCollection.InfoCollectionTools;

namespace UC.InfoCollection;

[SupportedOSPlatform("windows")]
public class InfoCollectionHandler
{
    public static readonly InfoCollectionHandler Instance = new InfoCollectionHandler();

    private InfoCollectionHandler() { }

    public Task<IReadOnlyList<PowerPlan>> GetPowerPlans(dynamic? input)
    {
        return PowerPlanHelper.GetPowerPlans();
    }

    public Task<IReadOnlyList<ScheduledTask>> GetScheduledTasks(dynamic? input)
    {
        return ScheduledTaskHelper.GetScheduledTasks();
    }

    public Task<IReadOnlyList<InstalledApplication>> GetInstalledApplications(dynamic? input)
    {
        // The helper runs synchronously on the calling thread, and the task is already complete
        // when returned; the same holds for the startup item and Wi-Fi queries.
        return Task.FromResult(InstalledApplicationHelper.GetInstalledApplications());
    }

    public Task<StartupItemInfo> GetStartupItems(dynamic? input)
    {
        return Task.FromResult(StartupItemHelper.GetStartupItems());
    }

    public Task<DisplayInfo> GetDisplayInfo(dynamic? input)
    {
        return DisplayHelper.GetDisplayInfo();
    }

    public Task<NetworkQualityStatus> GetNetworkQualityStatus(dynamic? input)
    {
        // Each setting falls back when input is null or the property holds null: a fixed default
        // host, 10 pings and an interval of 1000. A property missing from a non-null input fails
        // at run time through dynamic binding.
        return NetworkQualityHelper.GetNetworkQualityStatus(input?.TargetIp ?? "www.vendor.example", input?.PingCount ?? 10, input?.Interval ?? 1000);
    }

    public Task<WifiQualityStatus> GetWifiQualityStatus(dynamic? input)
    {
        return Task.FromResult(NetworkQualityHelper.GetWifiQualityStatus());
    }

    public Task<IReadOnlyList<DeviceInfo>> GetDevicesInfo(dynamic? input)
    {
        return DevicesHelper.GetDevicesInfo(true);
    }

    public Task<BiosInfo> GetBiosInfo(dynamic? input)
    {
        return DevicesHelper.GetBiosInfo();
    }

    public Task<IReadOnlyList<NetworkInterfaceInfo>> GetNetworkInterfaces(dynamic? input)
    {
        return NetworkInterfaceHelper.GetNetworkInterfaces();
    }

    public Task<IReadOnlyList<NetworkAdapterInfo>> GetNetworkAdapters(dynamic? input)
    {
        return NetworkInterfaceHelper.GetNetworkAdapters();
    }

    public Task<IReadOnlyList<ProcessInfo>> GetProcesses(dynamic? input)
    {
        return ProcessHelper.GetProcesses();
    }

    public Task<WindowSystemInfo> GetWindowSystemInfo(dynamic? input)
    {
        return WindowSystemInfoHelper.GetWindowSystemInfo();
    }

    public Task<SystemPerformanceInfo> GetSystemPerformanceInfo(dynamic? input)
    {
        return WindowSystemInfoHelper.GetSystemPerformanceInfo();
    }
}
