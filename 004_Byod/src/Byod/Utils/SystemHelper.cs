using UC.Common;
using UC.Common.Logging;
using SystemInformation = UC.Common.SystemInformation;

namespace Byod.Utils;

/// <summary>
/// 设备类型枚举
/// </summary>
public enum DeviceType
{
    /// <summary>
    /// IFP设备
    /// </summary>
    Ifp,
    
    /// <summary>
    /// Bar设备
    /// </summary>
    Bar
}

/// <summary>
/// 系统Helper类，用于获取系统信息和设备布局解析
/// </summary>
public static class SystemHelper
{
    /// <summary>
    /// 是否为Debug模式
    /// </summary>
    public static bool IsDebugMode
    {
        get
        {
#if DEBUG
            return true;
#else
            return false;
#endif
        }
    }

    /// <summary>
    /// 缓存的设备类型
    /// </summary>
    private static DeviceType? _cachedDeviceType;

    /// <summary>
    /// 当前设备类型
    /// </summary>
    public static DeviceType CurrentDeviceType
    {
        get
        {
            if (_cachedDeviceType.HasValue)
            {
                return _cachedDeviceType.Value;
            }

            _cachedDeviceType = DetectDeviceType();
            Logger.Info($"Device type detected: {_cachedDeviceType}");
            return _cachedDeviceType.Value;
        }
    }

    /// <summary>
    /// IFP设备检测
    /// </summary>
    public static bool IsIfpDevice => CurrentDeviceType == DeviceType.Ifp;

    /// <summary>
    /// Bar设备检测
    /// </summary>
    public static bool IsBarDevice => CurrentDeviceType == DeviceType.Bar;

    /// <summary>
    /// 检测设备类型
    /// </summary>
    /// <returns>设备类型</returns>
    private static DeviceType DetectDeviceType()
    {
        try
        {
            var sysInfo = SystemInformation.Current;
            
            // IFP设备: IsElnebexIfp7
            if (sysInfo.IsElnebexIfp7)
            {
                return DeviceType.Ifp;
            }
            
            // Bar设备: IsElnebexBar75
            if (sysInfo.IsElnebexBar75)
            {
                return DeviceType.Bar;
            }
            
            // 默认返回Bar设备
            return DeviceType.Bar;
        }
        catch (Exception ex)
        {
            Logger.Error("Error detecting device type: " + ex.Message);
            // 发生错误时默认返回Bar设备
            return DeviceType.Bar;
        }
    }

    /// <summary>
    /// 判断是否为ConsoleLayout的屏幕
    /// </summary>
    /// <param name="hardwareId">硬件ID</param>
    /// <param name="isPrimary">是否为主屏幕</param>
    /// <returns>是否为ConsoleLayout的屏幕</returns>
    public static bool IsConsoleLayoutScreen(string hardwareId, bool isPrimary)
    {
        // Bar设备：显示在主LED屏（Primary屏幕）
        if (IsBarDevice)
        {
            return isPrimary;
        }

        // IFP设备：显示在次LED屏（CVTD12A）
        if (string.IsNullOrEmpty(hardwareId))
        {
            return false;
        }

        return hardwareId.Contains(IfpSecondaryScreenHardwareId, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// IFP次LED显示器的硬件ID标识
    /// </summary>
    public const string IfpSecondaryScreenHardwareId = "CVTD12A";

    /// <summary>
    /// 检查是否存在IFP的次LED显示器（HARDWARE_ID包含CVTD12A）
    /// </summary>
    /// <returns>是否存在次LED显示器</returns>
    public static async Task<bool> HasIfPConsoleScreenAsync()
    {
        try
        {
            var extendedScreens = await ScreenHelper.GetAllExtendedScreenInfoAsync();
            var result = extendedScreens.Any(s => !string.IsNullOrEmpty(s.HardwareId) &&
                                                  s.HardwareId.Contains(IfpSecondaryScreenHardwareId, StringComparison.OrdinalIgnoreCase));

            Logger.Info($"HasIfPConsoleScreen: {result}, checking for {IfpSecondaryScreenHardwareId}");
            return result;
        }
        catch (Exception ex)
        {
            Logger.Error("Error checking for IFP secondary screen: " + ex.Message);
            return false;
        }
    }
    
    /// <summary>
    /// 获取IFP的次LED显示器（HARDWARE_ID包含CVTD12A）
    /// </summary>
    /// <returns>IFP次LED显示器信息，如果不存在则返回null</returns>
    public static async Task<ExtendedScreenInfo> GetIfPConsoleScreenAsync()
    {
        try
        {
            var extendedScreens = await ScreenHelper.GetAllExtendedScreenInfoAsync();
            var result = extendedScreens.FirstOrDefault(s => !string.IsNullOrEmpty(s.HardwareId) &&
                                                            s.HardwareId.Contains(IfpSecondaryScreenHardwareId, StringComparison.OrdinalIgnoreCase));

            Logger.Info("GetIfPConsoleScreen: " + (result != null ? "found" : "not found") + $", checking for {IfpSecondaryScreenHardwareId}");
            return result;
        }
        catch (Exception ex)
        {
            Logger.Error("Error getting IFP Console screen: " + ex.Message);
            return null;
        }
    }
    
    /// <summary>
    /// 判断是否在IFP7环境
    /// </summary>
    public static bool IsIfp7Environment()
    {
        try
        {
            return SystemInformation.Current?.IsElnebexIfp7 ?? false;
        }
        catch (Exception ex)
        {
            Logger.Error("Error checking IsIfp7Environment: " + ex.Message);
            return false;
        }
    }

    /// <summary>
    /// 判断是否在Console环境（包括Box5和Bar75）
    /// </summary>
    public static bool IsConsoleEnvironment()
    {
        try
        {
            var sysInfo = SystemInformation.Current;
            return sysInfo != null && (sysInfo.IsElnebexBox5 || sysInfo.IsElnebexBar75);
        }
        catch (Exception ex)
        {
            Logger.Error("Error checking IsConsoleEnvironment: " + ex.Message);
            return false;
        }
    }

    /// <summary>
    /// 获取环境类型（用于日志）
    /// </summary>
    public static string GetEnvironmentType()
    {
        try
        {
            var sysInfo = SystemInformation.Current;
            if (sysInfo == null)
            {
                return "Unknown";
            }

            if (sysInfo.IsElnebexIfp7)
            {
                return "IsElnebexIfp7";
            }
            if (sysInfo.IsElnebexBox5)
            {
                return "IsElnebexBox5";
            }
            if (sysInfo.IsElnebexBar75)
            {
                return "IsElnebexBar75";
            }
            return "Unsupported";
        }
        catch (Exception ex)
        {
            Logger.Error("Error getting environment type: " + ex.Message);
            return "Unknown";
        }
    }

    /// <summary>
    /// 判断是否为支持的机型
    /// </summary>
    public static bool IsSupportedEnvironment()
    {
        try
        {
            var sysInfo = SystemInformation.Current;
            return sysInfo != null &&
                   (sysInfo.IsElnebexIfp7 || sysInfo.IsElnebexBox5 || sysInfo.IsElnebexBar75);
        }
        catch (Exception ex)
        {
            Logger.Error("Error checking IsSupportedEnvironment: " + ex.Message);
            return false;
        }
    }

    /// <summary>
    /// 获取Skype国家信息
    /// </summary>
    public static string GetSkypeCountry()
    {
        try
        {
            var skypeCountry = SkypeUtility.GetSkypeCountry();
            Logger.Info("Skype country: " + skypeCountry);
            return skypeCountry;
        }
        catch (Exception ex)
        {
            Logger.Error("Failed to get Skype country: " + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// 检查是否支持Dongle功能
    /// </summary>
    /// <returns>是否支持Dongle功能</returns>
    public static bool IsDongleSupported()
    {
        var skypeCountry = GetSkypeCountry();
        if (string.IsNullOrEmpty(skypeCountry))
        {
            // 如果无法获取Skype国家信息，默认支持Dongle
            Logger.Warn("Skype country is not available, assuming Dongle is supported");
            return true;
        }

        var isNotSupportedRegion = skypeCountry.Equals("US", StringComparison.OrdinalIgnoreCase) ||
                                   skypeCountry.Equals("CA", StringComparison.OrdinalIgnoreCase);
        
        if (isNotSupportedRegion)
        {
            Logger.Info("Dongle not supported in region: " + skypeCountry);
            return false;
        }

        return true;
    }
}
