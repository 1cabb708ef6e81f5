using System;

#pragma warning disable IDE1006 // 命名样式

namespace UC.Core.Sytazo.Console;

/// <summary>UC 升级步骤.</summary>
public enum McuUpdateStep
{
    /// <summary>设备进入 BOOT 模式</summary>
    SetDeviceToBootMode,

    /// <summary>与 BOOT 模式设备进行握手</summary>
    HandshakeWithBootDevice,

    /// <summary>准备固件数据下载</summary>        
    PrepareForDownload,

    /// <summary>UC 固件数据下载</summary>
    DownloadFirmware,

    /// <summary>UC 固件升级完成</summary>
    CompleteFirmwareUpdate,

    /// <summary>最大阶段枚举</summary>     
    MaxStep,
};


/// <summary>升级步骤详细信息</summary>
internal enum McuUsbStep
{
    /// <summary> 发送</summary>
    McuUsbStepSend,

    /// <summary> 接收</summary>
    McuUsbStepRead,

    /// <summary> 完成</summary>
    McuUsbStepSuccess,

    /// <summary> 失败</summary>
    McuUsbStepFailure,

    /// <summary> 最大步骤</summary>
    McuUsbStepMax,
};


/// <summary>升级核心数据</summary>
internal struct McuUpdateCore
{
    /// <summary> 固件升级总包数量</summary>
    public UInt32 PktTotal;

    /// <summary> 固件升级包量</summary>
    public UInt32 PktIdx;

    /// <summary> 时间间隔</summary>
    public UInt32 TickDelay;

    /// <summary> 升级阶段</summary>
    public McuUpdateStep Step;

    /// <summary> 固件数据 BIN</summary>
    public Byte[] BinData;
};

#pragma warning restore IDE1006 // 命名样式        
