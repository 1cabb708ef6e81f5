using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Text.Json.Serialization;

namespace UC.InfoCollection.Models;

/// <summary>
/// 網路介面資訊
/// </summary>
public record NetworkInterfaceInfo
{
    /// <summary>
    /// 介面名稱
    /// </summary>
    public string Name { get; init; } = string.Empty;

    /// <summary>
    /// 描述
    /// </summary>
    public string Description { get; init; } = string.Empty;

    /// <summary>
    /// ID
    /// </summary>
    public string Id { get; init; } = null!;

    /// <summary>
    /// 類型
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter<NetworkInterfaceType>))]
    public NetworkInterfaceType Type { get; init; }

    /// <summary>
    /// 狀態
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter<OperationalStatus>))]
    public OperationalStatus Status { get; init; }

    /// <summary>
    /// MAC 位址
    /// </summary>
    public string MacAddress { get; init; } = null!;

    /// <summary>
    /// DNS 位址
    /// </summary>
    public IReadOnlyList<string> DnsAddress { get; init; } = Array.Empty<string>();

    /// <summary>
    /// 閘道位址
    /// </summary>
    public IReadOnlyList<string> GatewayAddresses { get; init; } = Array.Empty<string>();

    /// <summary>
    /// IP 位址資訊
    /// </summary>
    public IReadOnlyList<IpAddressInfo> IpAddresses { get; init; } = Array.Empty<IpAddressInfo>();
}
