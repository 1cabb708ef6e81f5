using System;

namespace UC.Model
{
    /// <summary>
    /// 表示设备功能的枚举
    /// </summary>
    [Flags]
    public enum UcDeviceFeature : int
    {
        /// <summary>
        /// 无功能
        /// </summary>
        None = 0,

        /// <summary>
        /// 摄像头功能
        /// </summary>
        Camera = 1 << 0,

        /// <summary>
        /// 麦克风功能
        /// </summary>
        Microphone = 1 << 1,

        /// <summary>
        /// 扬声器功能
        /// </summary>
        Loudspeaker = 1 << 2,

        /// <summary>
        /// 音频功能
        /// </summary>
        Audio = Microphone | Loudspeaker,

        /// <summary>
        /// 控制台功能
        /// </summary>
        Console = 1 << 3,

        /// <summary>
        /// 显示功能
        /// </summary>
        Display = 1 << 4,

        /// <summary>
        /// 运动检测功能
        /// </summary>
        Motion = 1 << 5,

        /// <summary>
        /// 路由功能
        /// </summary>
        Router = 1 << 6,

        /// <summary>
        /// 触摸功能
        /// </summary>
        Touch = 1 << 7,

        /// <summary>
        /// XRoom 套件功能
        /// </summary>
        XRoomSuite = 1 << 8,

        /// <summary>
        /// 固件升级功能
        /// </summary>
        Firmware = 1 << 9,

        /// <summary>
        /// 处于升级模式
        /// </summary>
        UpgradeMode = 1 << 10,

        /// <summary>
        /// 设备日志导出功能
        /// </summary>
        DeviceLog = 1 << 11,

        /// <summary>
        /// 工厂功能
        /// </summary>
        Factory = 1 << 12
    }
}
