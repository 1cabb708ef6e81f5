using Microsoft.Win32.SafeHandles;
using System;

#pragma warning disable IDE1006 // 命名样式

namespace UC.Core.Sytazo.Console;

/// <summary>
/// The values are explicit and may be used as plain ints, so do not renumber them.
/// </summary>
enum UVC_REPORT_PATH : int
{
    RW_FLASH_INDEX = 0,  // FLASH 数据通信
    RW_REG_INDEX = 1,  // REG 数据通信
}


/// <summary>UVC_AP 命令枚举</summary>
enum UVC_AP_CASE : int
{
    /// <summary>寄存器 - 写</summary>
    AP_REG_WRITE = 0x00,
    /// <summary>寄存器 - 读</summary>
    AP_REG_READ = 0x01,
    /// <summary>闪存   - 写</summary>
    AP_FLASH_WRITE = 0x10,
    /// <summary>闪存   - 读</summary>
    AP_FLASH_READ = 0x11,
    /// <summary>闪存   - 继续阅读</summary>
    AP_FLASH_BURST_LATER = 0x13,
};


/// <summary>UVC 命令枚举</summary>
enum UVC_REPORT_CASE : int
{
    /// <summary>寄存器 - 写</summary>
    REPORT_REG_WRITE = 0x00,
    /// <summary>寄存器 - 写地址</summary>
    REPORT_REG_WRITE_ADDR = 0x01,
    /// <summary>寄存器 - 读</summary>
    REPORT_REG_READ = 0x02,

    /// <summary>闪存   - 模式设置</summary>
    REPORT_FLASH_ACCESS_MODE = 0x03,
    /// <summary>闪存   - 数据长度</summary>
    REPORT_FLASH_SET_LEN = 0x05,

    /// <summary>闪存   - 写</summary>
    REPORT_FLASH_WRITE = 0x10,
    /// <summary>闪存   - 读</summary>
    REPORT_FLASH_READ = 0x11,

    /// <summary>未知（不写入报告头）</summary>
    REPORT_UNKNOWN = 0xFF,
};

/// <summary>UvcReportInfoArray 的下标</summary>
enum UVC_RW_CASE : int
{
    UVC_W = 0,
    UVC_W_REG_INDEX = 1,
    UVC_R = 2,
    UVC_W_FLASH_MODE = 3,
    UVC_W_FLASH_SET = 4,
    UVC_W_FLASH = 5,
    UVC_W_FLASH_BURST = 5,
    UVC_R_FLASG = 6,
    UVC_R_FLASH_BURST = 6,
};

struct UVC_REPORT_INFO
{
    /// <summary>
    /// Only input or output can be expressed here, because HIDP_REPORT_TYPE has no other member.
    /// </summary>
    public HIDP_REPORT_TYPE ReportType;
    public UVC_REPORT_PATH ReportPath;
    public UVC_REPORT_CASE ReportCase;
    /// <summary>
    /// This field is 16-bit, so one report length cannot exceed 65535.
    /// </summary>
    public UInt16 ReportLength;
}

#pragma warning restore IDE1006 // 命名样式
