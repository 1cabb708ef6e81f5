using System.Text.Json.Serialization;

namespace IXRIRIX.InfoCollection.Models;

/// <summary>
/// 本地头显软件信息
/// </summary>
public partial class InfoCollects
{
    /// <summary>
    /// 初始化
    /// </summary>
    public InfoCollects()
    {
        // Every list starts empty so a fresh object serializes these as [] instead of null, and
        // collectors can call Add without a null check. The string properties get no default and
        // stay null until they are set.
        MonitorList = [];
        ScreenList = [];
        FirmwareInfo = [];
        PowerSetting = [];
        PowerPlan = [];
        UserStartupItems = [];
        MachineStartupItems = [];
    }

    /// <summary>
    /// 头显序列号
    /// </summary>
    [JsonPropertyName("SerialNumber")]
    public string SerialNumber { get; set; }

    /// <summary>
    /// 头显版本名
    /// </summary>
    [JsonPropertyName("Flavor")]
    public string Flavor { get; set; }

    /// <summary>
    /// Wifi mac地址
    /// </summary>
    [JsonPropertyName("Mac")]
    public string Mac { get; set; }

    /// <summary>
    /// Wifi名称
    /// </summary>
    [JsonPropertyName("Model")]
    public string Model { get; set; }

    /// <summary>
    /// android版本号
    /// </summary>
    [JsonPropertyName("AndroidVersion")]
    public string AndroidVersion { get; set; }

    /// <summary>
    /// adb版本号
    /// </summary>
    [JsonPropertyName("AndroidCommitVersion")]
    public string AndroidCommitVersion { get; set; }

    /// <summary>
    /// 固件版本
    /// </summary>
    [JsonPropertyName("FirmwareInfo")]
    public List<UdiFirmwareInfoData> FirmwareInfo { get; set; }

    /// <summary>
    /// 运行时长
    /// </summary>
    [JsonPropertyName("TotalRunTime")]
    public int TotalRunTime { get; set; }

    /// <summary>
    /// 激活状态
    /// </summary>
    [JsonPropertyName("ActivationStatus")]
    public int ActivationStatus { get; set; }

    /// <summary>
    /// 激活过期时间
    /// </summary>
    [JsonPropertyName("ActivationExpiration")]
    public ulong ActivationExpiration { get; set; }

    /// <summary>
    /// 显示器列表
    /// </summary>
    [JsonPropertyName("MonitorList")]
    public List<MonitorItem> MonitorList { get; set; }

    /// <summary>
    /// 屏幕列表
    /// </summary>
    [JsonPropertyName("ScreenList")]
    public List<ScreenItem> ScreenList { get; set; }
}

/// <summary>
/// 已安装应用信息
/// </summary>
public class InstalledApplication
{
    /// <summary>
    /// 应用名
    /// </summary>
    [JsonPropertyName("Name")]
    public string? Name { get; set; }

    /// <summary>
    /// 应用版本
    /// </summary>
    [JsonPropertyName("Version")]
    public string? Version { get; set; }

    /// <summary>
    /// 发行人
    /// </summary>
    [JsonPropertyName("Publisher")]
    public string? Publisher { get; set; }

    /// <summary>
    /// 应用可执行文件路径
    /// </summary>
    [JsonPropertyName("ExecutablePath")]
    public string? ExecutablePath { get; set; }

    [JsonPropertyName("X509S")]
    public string? X509S { get; set; }

    /// <summary>
    /// 是否为64位
    /// </summary>
    [JsonPropertyName("Is64Bit")]
    public bool Is64Bit { get; set; }

    /// <summary>
    /// 是否为系统组件
    /// </summary>
    [JsonPropertyName("IsSystemComponent")]
    public bool IsSystemComponent { get; set; }

    /// <summary>
    /// 是否为UWP应用
    /// </summary>
    [JsonPropertyName("IsUwp")]
    public bool IsUwp { get; set; }

    /// <summary>
    /// Authenticode 签名类型 (e.g. Valid, Untrusted, Missing)
    /// </summary>
    [JsonPropertyName("SignatureKind")]
    public string? SignatureKind { get; set; }
}

/// <summary>
/// 固件信息
/// </summary>
public struct UdiFirmwareInfoData
{
    /// <summary>
    /// Mcu主版本
    /// </summary>
    [JsonPropertyName("McuVersion")]
    public string McuVersion { get; set; }

    /// <summary>
    /// Mcu boot版本
    /// </summary>
    [JsonPropertyName("McuBootLoaderVersion")]
    public string McuBootLoaderVersion { get; set; }

    /// <summary>
    /// 6911芯片固件版本
    /// </summary>
    [JsonPropertyName("Firmware6911Version")]
    public string Firmware6911Version { get; set; }
}

/// <summary>
/// 头显屏幕（显示器）信息
/// </summary>
public struct MonitorItem
{
    /// <summary>
    /// 名称
    /// </summary>
    [JsonPropertyName("DeviceName")]
    public string DeviceName { get; set; }

    /// <summary>
    /// 接口名称
    /// </summary>
    [JsonPropertyName("InterfaceName")]
    public string InterfaceName { get; set; }

    /// <summary>
    /// 宽
    /// </summary>
    [JsonPropertyName("Width")]
    public uint Width { get; set; }

    /// <summary>
    /// 高
    /// </summary>
    [JsonPropertyName("Height")]
    public uint Height { get; set; }

    /// <summary>
    /// 刷新率
    /// </summary>
    [JsonPropertyName("Frequency")]
    public double Frequency { get; set; }

    /// <summary>
    /// Edid
    /// </summary>
    [JsonPropertyName("Edid")]
    public byte[] Edid { get; set; }
}

/// <summary>
/// 头显屏幕（每个屏幕详细属性）信息
/// </summary>
public struct ScreenItem
{
    /// <summary>
    /// 设备接口名称
    /// </summary>
    [JsonPropertyName("DeviceName")]
    public string DeviceName { get; set; }

    /// <summary>
    /// 宽
    /// </summary>
    [JsonPropertyName("PixelWidth")]
    public uint PixelWidth { get; set; }

    /// <summary>
    /// 高
    /// </summary>
    [JsonPropertyName("PixelHeight")]
    public uint PixelHeight { get; set; }

    /// <summary>
    /// dpi比例
    /// </summary>
    [JsonPropertyName("DpiScale")]
    public double DpiScale { get; set; }

    /// <summary>
    /// 刷新率
    /// </summary>
    [JsonPropertyName("Frequency")]
    public double Frequency { get; set; }
}

/// <summary>
/// This struct has the same three nullable members and JSON names as NetworkQualityStatus. A value
/// that was never measured stays null and is written as null, not 0.
/// </summary>
public struct BoardInfo
{
    [JsonPropertyName("RttMs")]
    public double? RttMs { get; set; }

    [JsonPropertyName("JitterMs")]
    public double? JitterMs { get; set; }

    [JsonPropertyName("PacketLossPercent")]
    public double? PacketLossPercent { get; set; }
}

public class DisplayInfo
{
    [JsonPropertyName("Index")]
    public int Index { get; set; }

    /// <summary>
    ///  显示器型号
    /// </summary>
    [JsonPropertyName("Name")]
    public string? Name { get; set; }

    /// <summary>
    /// 显示器名称
    /// </summary>
    [JsonPropertyName("DeviceName")]
    public string? DeviceName { get; set; }

    /// <summary>
    /// Width and Height are int here but uint in MonitorItem and ScreenItem. A negative value fits
    /// here but would fail when read into those structs.
    /// </summary>
    [JsonPropertyName("Width")]
    public int Width { get; set; }

    [JsonPropertyName("Height")]
    public int Height { get; set; }

    /// <summary>
    /// Excluded from JSON so that only the two-decimal string form is written under the
    /// "RefreshRateHz" key, which avoids a duplicate property.
    /// </summary>
    [JsonIgnore]
    public double RefreshRateHz { get; set; }

    /// <summary>
    /// 刷新率Hz
    /// </summary>
    [JsonPropertyName("RefreshRateHz")]
    public string RefreshRateHzString
    {
        // "F2" always gives two decimals, so 59.94 becomes "59.94" and 60 becomes "60.00". No
        // format provider is passed, so the current culture picks the decimal separator.
        get => RefreshRateHz.ToString("F2");
        // double.Parse throws if the filtered text is not a number. That exception stops
        // deserialization of the whole DisplayInfo.
        set => RefreshRateHz = double.Parse(value.MatchDigitFloat());
    }

    /// <summary>
    /// 显示器序列号
    /// </summary>
    [JsonPropertyName("SerialNumber")]
    public string? SerialNumber { get; set; }

    /// <summary>
    /// 显示器Edid信息
    /// </summary>
    [JsonPropertyName("Edid")]
    public byte[] Edid { get; set; }
}

/// <summary>
/// This struct uses the same JSON names as UdiFirmwareInfoData in a different member order.
/// Payloads from either type can be read into the other.
/// </summary>
public struct McuVersionInfo
{
    [JsonPropertyName("McuVersion")]
    public string McuVersion { get; set; }

    [JsonPropertyName("Firmware6911Version")]
    public string Firmware6911Version { get; set; }

    [JsonPropertyName("McuBootLoaderVersion")]
    public string McuBootLoaderVersion { get; set; }
}

/// <summary>
///  网络质量评估状态
/// </summary>
public struct NetworkQualityStatus
{
    /// <summary>
    /// 往返时延（Round-Trip Time），单位：毫秒
    /// </summary>
    [JsonPropertyName("RttMs")]
    public double? RttMs { get; set; }

    /// <summary>
    /// 网络抖动，指数平滑处理，单位：毫秒
    /// </summary>
    [JsonPropertyName("JitterMs")]
    public double? JitterMs { get; set; }

    /// <summary>
    /// 丢包率，百分比
    /// </summary>
    [JsonPropertyName("PacketLossPercent")]
    public double? PacketLossPercent { get; set; }
}

/// <summary>
/// 电源计划
/// </summary>
public record PowerPlan
{
    /// <summary>
    /// 电源计划ID
    /// </summary>
    [JsonPropertyName("Id")]
    public string? Id { get; set; }

    /// <summary>
    /// 电源计划名称
    /// </summary>
    [JsonPropertyName("Name")]
    public string? Name { get; set; }

    /// <summary>
    /// 电源计划描述
    /// </summary>
    [JsonPropertyName("Description")]
    public string? Description { get; set; }

    /// <summary>
    /// 电源计划是否启用
    /// </summary>
    [JsonPropertyName("IsActive")]
    public bool IsActive { get; set; } = false;
}

/// <summary>
/// 启动项
/// </summary>
public class StartupItem
{
    /// <summary>
    /// 启动项模块名
    /// </summary>
    [JsonPropertyName("Module")]
    public string? Module { get; set; } = "Registry";

    /// <summary>
    /// 启动项类型
    /// </summary>
    [JsonPropertyName("Type")]
    public string? Type { get; set; }

    /// <summary>
    /// 启动项名称
    /// </summary>
    [JsonPropertyName("Name")]
    public string? Name { get; set; }

    /// <summary>
    /// 启动项路径
    /// </summary>
    [JsonPropertyName("Path")]
    public string Path { get; set; }
}

/// <summary>
/// 电源设置数据
/// </summary>
public record PowerSettingData
{
    /// <summary>
    /// 设置项的可读标签（如“降低CPU频率”）
    /// </summary>
    [JsonPropertyName("ElementName")]
    public string? ElementName { get; set; }

    /// <summary>
    /// 详细描述（JSON 格式的说明或具体的 WMI 属性）
    /// </summary>
    [JsonPropertyName("Description")]
    public string? Description { get; set; }

    /// <summary>
    /// 设置值列表
    /// </summary>
    [JsonPropertyName("SettingData")]
    public List<PowerSettingItemData> SettingData { get; set; } = [];
}

/// <summary>
/// 电源设置详细项（用于属性JsonSource）
/// </summary>
public partial class PowerSettingItemData
{
    /// <summary>
    /// 实际存储的数值（如：0, 1000, 20）
    /// </summary>
    [JsonPropertyName("Value")]
    public uint Value { get; set; }

    [JsonPropertyName("EnumValue")]
    public string? EnumValue { get; set; }
}

/// <summary>
/// 已计划任务
/// </summary>
public class ScheduledTask
{
    /// <summary>
    /// 任务路径
    /// </summary>
    [JsonPropertyName("TaskPath")]
    public string? TaskPath { get; set; }

    /// <summary>
    /// 任务名称
    /// </summary>
    [JsonPropertyName("TaskName")]
    public string? TaskName { get; set; }

    /// <summary>
    /// 任务状态
    /// </summary>
    [JsonPropertyName("State")]
    public ScheduledTaskState State { get; set; }

    /// <summary>
    /// 任务描述
    /// </summary>
    [JsonPropertyName("Description")]
    public string? Description { get; set; }

    /// <summary>
    /// 任务注册者
    /// </summary>
    [JsonPropertyName("Author")]
    public string? Author { get; set; }

    /// <summary>
    /// 任务创建时间
    /// </summary>
    [JsonPropertyName("Date")]
    public string? Date { get; set; }

    /// <summary>
    /// 任务执行路径
    /// </summary>
    [JsonPropertyName("Path")]
    public string? Path { get; set; }
}

/// <summary>
/// No string enum converter is configured in the shown options, so State is written as its number.
/// Renumbering these members changes the JSON that gets produced.
/// </summary>
public enum ScheduledTaskState
{
    Unknown = 0,
    Disabled = 1,
    Queued = 2,
    Ready = 3,
    Running = 4,
}

/// <summary>
/// 启动项 info
/// </summary>
public class StartupItemInfo
{
    /// <summary>
    /// 自启动列表
    /// </summary>
    [JsonPropertyName("otakey")]
    public int otakey { get; set; }
    [JsonPropertyName("Reboot")]
    public int Reboot { get; set; }

    /// <summary>
    /// 霸屏应用数据
    /// </summary>
    [JsonPropertyName("Monopolize")]
    public string? Monopolize { get; set; }
}
