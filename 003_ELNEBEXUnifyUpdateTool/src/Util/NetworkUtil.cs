/*
 * Picks a MAC address to identify this machine. GetConnectedPhysicalInterfaces runs every adapter
 * through IsConnectedInterface. That check first requires IsPhysicalInterface to pass: the adapter
 * is up, has a valid six-byte MAC, is Ethernet or Wi-Fi, and matches none of the virtual-adapter
 * keywords. It then requires a non-link-local IPv4 address. GetPhysicalMacAddress prefers the
 * first Ethernet match, then the first Wi-Fi match, and uses the unfiltered adapter list only when
 * nothing passes. The address is returned colon-separated and lower-case, and every failure
 * returns an empty string instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using ELNEBEXUnifyUpdateTool.Logger;

namespace ELNEBEXUnifyUpdateTool.Util;

public static class NetworkUtil
{
    public static string GetPhysicalMacAddress()
    {
        try
        {
            var networkInterfaces = GetConnectedPhysicalInterfaces();
            // If no adapter passes the filter, the first entry of the unfiltered list is used as
            // is, whatever its type, status or address.
            if (networkInterfaces.Count == 0)
            {
                Logger.Logger.Info("No connected physical interfaces found, re-fetching all network interfaces");
                networkInterfaces = NetworkInterface.GetAllNetworkInterfaces().ToList();
                if (networkInterfaces.Count == 0)
                {
                    Logger.Logger.Error("No network interfaces found");
                    return string.Empty;
                }

                return FormatMac(networkInterfaces[0]);
            }

            // 优先获取以太网，如果没有则获取 Wi-Fi
            var networkInterface = networkInterfaces.FirstOrDefault(i => i.NetworkInterfaceType == NetworkInterfaceType.Ethernet);
            // Order follows GetAllNetworkInterfaces, so with two matching Ethernet adapters the
            // earlier one wins.
            if (networkInterface != null) return FormatMac(networkInterface);


            var wifi = networkInterfaces.FirstOrDefault(i => i.NetworkInterfaceType == NetworkInterfaceType.Wireless80211);
            if (wifi != null) return FormatMac(wifi);
            Logger.Logger.Error("No physical Ethernet or Wi-Fi interface found");
            return string.Empty;
        }
        catch (Exception ex)
        {
            // Any exception while querying adapters ends here, so callers only ever see an empty
            // string.
            Logger.Logger.Error($"Error getting MAC address: {ex.Message}");
            return string.Empty;
        }
    }

    private static string FormatMac(NetworkInterface ni)
    {
        // BitConverter.ToString gives upper-case hex joined by hyphens. For example, bytes 00 1A
        // 2B 3C 4D 5E become 00-1A-2B-3C-4D-5E, then 00:1A:2B:3C:4D:5E, and the returned value is
        // 00:1a:2b:3c:4d:5e. The log line shows the upper-case form.
        var mac =
            BitConverter
                .ToString(ni.GetPhysicalAddress().GetAddressBytes()).Replace("-", ":");
        Logger.Logger.Info($"Found MAC address: {mac}");
        return mac.ToLowerInvariant();
    }

    /// <summary>
    /// 判断是否为物理网卡（有线或无线）
    /// </summary>
    private static bool IsPhysicalInterface(NetworkInterface networkInterface)
    {
        // Description and name are lower-cased so the keyword checks below match regardless of
        // case.
        var description = networkInterface.Description.ToLowerInvariant();
        var name = networkInterface.Name.ToLowerInvariant();
        var macBytes = networkInterface.GetPhysicalAddress()?.GetAddressBytes();

        // 状态必须是启用
        if (networkInterface.OperationalStatus != OperationalStatus.Up)
            return false;

        // MAC 地址必须有效（非空、长度为6、非全0、非全FF）
        if (macBytes == null ||
            macBytes.Length != 6 ||
            macBytes.All(b => b == 0) ||
            macBytes.All(b => b == 255))
            return false;

        // 必须是 Ethernet 或 Wireless802.11
        if (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Ethernet &&
            networkInterface.NetworkInterfaceType != NetworkInterfaceType.Wireless80211)
            return false;

        // 排除虚拟网卡、蓝牙、TAP/TUN等
        if (description.Contains("virtual") ||
            description.Contains("vmware") ||
            description.Contains("hyper-v") ||
            description.Contains("bluetooth") ||
            description.Contains("tunnel") ||
            description.Contains("tap") ||
            description.Contains("tun") ||
            name.Contains("vethernet"))
            return false;

        return true;
    }

    /// <summary>
    /// 判断网卡是否为已连接的物理网卡（有线或无线）
    /// </summary>
    private static bool IsConnectedInterface(NetworkInterface networkInterface)
    {
        // The physical checks run first, so IP properties are read only for adapters that pass
        // them.
        if (!IsPhysicalInterface(networkInterface))
            return false;

        // 检查网络可达性（有IP且不是链路本地）
        var addresses = networkInterface.GetIPProperties().UnicastAddresses;
        foreach (var addr in addresses)
        {
            // Only IPv4 addresses count, so an adapter that has only IPv6 addresses is treated as
            // not connected.
            if (addr.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
            {
                var ipBytes = addr.Address.GetAddressBytes();
                // 非链路本地地址 (169.254.x.x)
                if (ipBytes[0] != 169 || ipBytes[1] != 254)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns a new list, possibly empty and never null, in the order GetAllNetworkInterfaces
    /// reports the adapters.
    /// </summary>
    public static List<NetworkInterface> GetConnectedPhysicalInterfaces()
    {
        var physicalInterfaces = new List<NetworkInterface>();

        foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
        {
            if (IsConnectedInterface(networkInterface))
            {
                physicalInterfaces.Add(networkInterface);
            }
        }

        return physicalInterfaces;
    }
}
