/*
 * Describes network adapters in two ways. GetNetworkInterfaces maps every .NET NetworkInterface to
 * its name, status, MAC, DNS, gateway and unicast addresses. GetNetworkAdapters lists enabled
 * adapters from WMI Win32_NetworkAdapter and attaches a driver version by matching each
 * PNPDeviceID against device info from DevicesHelper.
 */
using System.Net.NetworkInformation;
using UC.InfoCollection.Models;

namespace UC.InfoCollection.InfoCollectionTools;

internal static class NetworkInterfaceHelper
{
    public static Task<IReadOnlyList<NetworkInterfaceInfo?>?> GetNetworkInterfaces()
    {
        // Enumeration runs synchronously, and the list is only wrapped in an already completed
        // Task.
        var interfaces = NetworkInterface.GetAllNetworkInterfaces();
        return Task.FromResult<IReadOnlyList<NetworkInterfaceInfo?>?>(interfaces.Select(x =>
        {
            var properties = x.GetIPProperties();
            // BitConverter.ToString gives hyphen-separated hex pairs such as "00-1A-2B-3C-4D-5E",
            // and an interface with no hardware address gives an empty string.
            var result = new NetworkInterfaceInfo
            {
                Name = x.Name,
                Description = x.Description,
                Id = x.Id,
                Type = x.NetworkInterfaceType,
                Status = x.OperationalStatus,
                MacAddress = BitConverter.ToString(x.GetPhysicalAddress().GetAddressBytes()),
                DnsAddress = new NetworkInterfaceOptional<string>([
                    ..properties.DnsAddresses.Select(h => h.ToString())
                ]),
                GatewayAddresses = new NetworkInterfaceArray<string>(properties.GatewayAddresses
                    .Select(m => m.Address.ToString()).ToArray()),
                IpAddresses = new NetworkInterfaceOptional<IpAddressInfo>([
                    ..properties.UnicastAddresses.Select(n => new IpAddressInfo
                    {
                        Address = n.Address.ToString(),
                        SubnetMask = n.IPv4Mask.ToString()
                    })
                ]),
            };
            return result;
        }).ToList());
    }

    public static async Task<IReadOnlyList<NetworkAdapterInfo>?> GetNetworkAdapters()
    {
        // Keyed by device Id so each WMI row can be matched directly. If device info is
        // unavailable the map is null and every DriverVersion stays null.
        var devicesInfo = (await DevicesHelper.GetDevicesInfo(true))?.ToDictionary(x => x.Id);

        return await WmiSearcherHelper.QueryAsync("root\\CIMV2",
                "SELECT * FROM Win32_NetworkAdapter WHERE NetEnabled = TRUE")
            .Select(x =>
            {
                var deviceId = x["PNPDeviceID"].TryGetString();
                // A row without a PNPDeviceID, or with no matching device, still produces an entry
                // but with no driver version.
                var deviceInfo = devicesInfo != null &&
                                 deviceId != null &&
                                 devicesInfo.TryGetValue(deviceId, out var deviceInfo1)
                    ? deviceInfo1
                    : null;

                var result = new NetworkAdapterInfo
                {
                    Name = x["Name"].GetString(),
                    Guid = x["GUID"].TryGetString(),
                    NetConnectionId = x["NetConnectionID"].TryGetString(),
                    DeviceId = deviceId,
                    DriverVersion = deviceInfo?.DriverVersion,
                };
                return result;
            })
            .ToListAsync();
    }
}
