/*
 * Gathers Plug and Play device and firmware details from WMI. GetDevicesInfo returns a device list
 * that is cached for five minutes. A one-slot semaphore makes concurrent callers take turns, so
 * only one device query runs at a time. GetDevicesInfoCore joins each Win32_PnPEntity with its
 * Win32_PnPSignedDriver record by DeviceID. GetBiosInfo is not cached and does not take the
 * semaphore; it reads the first BIOS and base board instances.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UC.Common.Logging;
using UC.InfoCollection.Models;

namespace UC.InfoCollection.InfoCollectionTools;

internal static class DevicesHelper
{
    /// <summary>
    /// One permit lets the cache check and the refresh run as one unit, so a caller that waits can
    /// then reuse the list the previous caller just built.
    /// </summary>
    private static readonly SemaphoreSlim SemaphoreSlim = new SemaphoreSlim(1, 1);
    /// <summary>
    /// MinValue makes the first call with useCache see the cache as expired.
    /// </summary>
    private static DateTime _lastUpdateTime = DateTime.MinValue;
    private static readonly TimeSpan ExpirationTime = TimeSpan.FromMinutes(5);
    private static IReadOnlyList<DeviceInfo>? _deviceInfos;
    
    public static async Task<IReadOnlyList<DeviceInfo>> GetDevicesInfo(bool useCache)
    {
        await SemaphoreSlim.WaitAsync();

        try
        {
            // All three conditions are needed for a cache hit. Example: refreshed at 10:00, a call
            // at 10:04 gets the cached list, and a call at 10:05 refreshes it. useCache false
            // always queries, but it still updates the cache for later callers.
            if (useCache && _deviceInfos is not null && DateTime.Now - _lastUpdateTime < ExpirationTime)
            {
                return _deviceInfos;
            }

            // If the query throws, the previous list and timestamp are kept and the finally block
            // still releases the semaphore.
            _deviceInfos = await GetDevicesInfoCore();
            _lastUpdateTime = DateTime.Now;
            return _deviceInfos;
        }
        finally
        {
            SemaphoreSlim.Release();
        }
    }

    private static async Task<IReadOnlyList<DeviceInfo>> GetDevicesInfoCore()
    {
        var pnpEntities = 
            await WmiSearcherHelper.GetClassInstancesAsync(@"root\CIMV2", "Win32_PnPEntity").ToListAsync();
        // The drivers are keyed by DeviceID for lookup per entity; a DeviceID repeated among the
        // driver records makes building the dictionary fail.
        var driversInfo = await WmiSearcherHelper.GetClassInstancesAsync(@"root\CIMV2", "Win32_PnPSignedDriver")
            .ToDictionaryAsync(x => x["DeviceID"].GetString());
        
        var deviceInfos = new List<DeviceInfo>();
        foreach (var pnpEntity in pnpEntities)
        {
            var deviceId = pnpEntity["DeviceID"].GetString();
            // An entity with no matching driver record is still listed; its four driver fields
            // stay unset.
            if (driversInfo.TryGetValue(deviceId, out var driverInfo))
            {
                var deviceInfo = new DeviceInfo()
                {
                    Name = pnpEntity["Name"].TryGetString(),
                    Id = deviceId,
                    Status = pnpEntity["Status"].TryGetString(),
                    HardwareId = pnpEntity["HardwareID"].TryGetStringArray(),
                    CompatibleId = pnpEntity["CompatibleID"].TryGetStringArray(),
                    PnpClass = pnpEntity["PNPClass"].TryGetString(),
                    DriverVersion = driverInfo["DriverVersion"].TryGetString(),
                    DriverDate = driverInfo["DriverDate"].TryGetDateTime(),
                    DriverProvider = driverInfo["DriverProviderName"].TryGetString(),
                    Location = driverInfo["Location"].TryGetString(),
                };

                deviceInfos.Add(deviceInfo);
            }
            else
            {
                var deviceInfo = new DeviceInfo()
                {
                    Name = pnpEntity["Name"].TryGetString(),
                    Id = deviceId,
                    Status = pnpEntity["Status"].TryGetString(),
                    HardwareId = pnpEntity["HardwareID"].TryGetStringArray(),
                    CompatibleId = pnpEntity["CompatibleID"].TryGetStringArray(),
                    PnpClass = pnpEntity["PNPClass"].TryGetString(),
                };

                deviceInfos.Add(deviceInfo);
            }
        }
        
        return deviceInfos;
    }

    public static async Task<BiosInfo?> GetBiosInfo()
    {
        // Only the first instance of each class is read. If none exists, the null-conditional
        // access leaves those fields null, but the returned BiosInfo object itself is never null.
        var biosInfo = await WmiSearcherHelper.GetClassInstancesAsync(@"root\CIMV2", "Win32_BIOS").
            FirstOrDefaultAsync();
        var baseBoardInfo = await WmiSearcherHelper.GetClassInstancesAsync(@"root\CIMV2", "Win32_BaseBoard").
            FirstOrDefaultAsync();

        return new BiosInfo()
        {
            Version = biosInfo?["Version"].TryGetString(),
            ReleaseDate = biosInfo?["ReleaseDate"].TryGetDateTime(),
            BaseBoardSerialNumber = baseBoardInfo?["SerialNumber"].TryGetString()
        };
    }
}
