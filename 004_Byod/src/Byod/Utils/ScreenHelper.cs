/*
 * Builds the list of desktop displays by walking the Win32 display adapters with
 * EnumDisplayDevices. It keeps adapters attached to the desktop that are not mirroring drivers.
 * Each one is paired with the .NET Screen of the same GDI device name, and the DeviceID of its
 * first monitor is taken as the hardware ID. The entries are then renumbered so the primary screen
 * comes first as number 0 and the rest follow from 1 in enumeration order. Every entry also gets
 * the final screen count.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Windows.Win32;
using Windows.Win32.Graphics.Gdi;

namespace Byod.Utils;

/// <summary>
/// 扩展的屏幕信息类，包含HardwareId和从Win32 API获取的额外信息
/// </summary>
public class ExtendedScreenInfo
{
    /// <summary>
    /// 原始.NET Screen对象
    /// </summary>
    public Screen Screen { get; set; }
    
    /// <summary>
    /// GDI设备名称，如 \\.\DISPLAY1
    /// </summary>
    public string GdiDeviceName { get; set; } = string.Empty;
    
    /// <summary>
    /// 硬件ID（显示器的DeviceID）
    /// </summary>
    public string HardwareId { get; set; } = string.Empty;
    
    /// <summary>
    /// 是否为主屏幕
    /// </summary>
    public bool IsPrimary { get; set; }
    
    /// <summary>
    /// 屏幕编号（1-based，主屏幕为0）
    /// </summary>
    public int ScreenNumber { get; set; }
    
    /// <summary>
    /// 总屏幕数量
    /// </summary>
    public int TotalScreens { get; set; }
    
    /// <summary>
    /// 屏幕边界
    /// </summary>
    public System.Drawing.Rectangle Bounds => Screen?.Bounds ?? System.Drawing.Rectangle.Empty;
    
    /// <summary>
    /// 额外的自定义属性
    /// </summary>
    public Dictionary<string, object> CustomProperties { get; set; } = new();
}

internal class ScreenHelper
{
    public static async Task<List<ExtendedScreenInfo>> GetAllExtendedScreenInfoAsync()
    {
        // 首先获取所有屏幕的基本信息
        var allScreens = Screen.AllScreens;
        // Keys are GDI names such as \\.\DISPLAY1, compared ignoring case so an adapter name
        // matches its Screen regardless of casing.
        var screenDict = allScreens.ToDictionary(s => s.DeviceName, s => s, StringComparer.OrdinalIgnoreCase);
        
        var extendedInfoList = new List<ExtendedScreenInfo>();
        
        // 使用EnumDisplayDevices API获取详细的显示设备信息
        uint deviceIndex = 0;
        
        DISPLAY_DEVICEW displayDevice = new();
        // EnumDisplayDevices requires cb to hold the struct size before the call; the same struct
        // is reused for every adapter index.
        displayDevice.cb = (uint)Marshal.SizeOf(displayDevice);
        
        // 枚举显示适配器（GPU）
        while (PInvoke.EnumDisplayDevices(default(string), deviceIndex++, ref displayDevice, 0) != false)
        {
            // 只处理附加到桌面的显示设备
            if ((displayDevice.StateFlags & DISPLAY_DEVICE_STATE_FLAGS.DISPLAY_DEVICE_ATTACHED_TO_DESKTOP) != 0 &&
                (displayDevice.StateFlags & DISPLAY_DEVICE_STATE_FLAGS.DISPLAY_DEVICE_MIRRORING_DRIVER) == 0)
            {
                var gdiDeviceName = displayDevice.DeviceName.ToString();
                
                // 检查是否在.NET Screen.AllScreens中存在对应的设备
                screenDict.TryGetValue(gdiDeviceName, out var dotNetScreen);
                
                // 枚举该适配器下的显示器
                DISPLAY_DEVICEW monitor = new();
                monitor.cb = (uint)Marshal.SizeOf(monitor);
                
                // Passing the adapter name with index 0 asks for the first monitor on that
                // adapter; adapters with no monitor produce no entry.
                if (PInvoke.EnumDisplayDevices(gdiDeviceName, 0, ref monitor, 0) != false)
                {
                    // 获取HardwareId（在DeviceID字段中）
                    string hardwareId = monitor.DeviceID.ToString();
                    
                    var extendedInfo = new ExtendedScreenInfo
                    {
                        Screen = dotNetScreen,
                        GdiDeviceName = gdiDeviceName,
                        HardwareId = hardwareId,
                        IsPrimary = dotNetScreen?.Primary ?? false,
                        // 临时编号，稍后会重新分配
                        ScreenNumber = 0,
                        TotalScreens = 0
                    };
                    
                    extendedInfoList.Add(extendedInfo);
                }
            }
        }
        
        // 重新编号：主屏幕在第一个，然后是其他屏幕
        var primaryScreen = extendedInfoList.FirstOrDefault(s => s.IsPrimary);
        // Secondary screens keep the order in which their adapters were enumerated.
        var secondaryScreens = extendedInfoList.Where(s => !s.IsPrimary).ToList();
        
        var sortedScreens = new List<ExtendedScreenInfo>();
        
        // 主屏幕编号为0（当前主LED屏幕）
        if (primaryScreen != null)
        {
            // Example: adapters enumerated as DISPLAY1 (secondary), DISPLAY2 (primary), DISPLAY3
            // become DISPLAY2=0, DISPLAY1=1, DISPLAY3=2, each with TotalScreens 3.
            primaryScreen.ScreenNumber = 0;
            sortedScreens.Add(primaryScreen);
        }
        
        // 其他屏幕按原顺序编号（1-based）
        int screenNumber = 1;
        foreach (var screen in secondaryScreens)
        {
            screen.ScreenNumber = screenNumber++;
            sortedScreens.Add(screen);
        }
        
        // 设置总屏幕数量
        foreach (var screen in sortedScreens)
        {
            // The count is taken after sorting, so it equals the number of entries returned; with
            // no primary found, numbering starts at 1 and no entry has 0.
            screen.TotalScreens = sortedScreens.Count;
        }
        
        return sortedScreens;
    }
    
    /// <summary>
    /// 屏幕信息类，包含GDI设备名和HardwareId
    /// </summary>
    public class ScreenInfo
    {
        public string GdiDeviceName { get; set; } = string.Empty;
        public string HardwareId { get; set; } = string.Empty;
    }
}
