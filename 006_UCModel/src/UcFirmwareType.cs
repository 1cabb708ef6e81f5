namespace UC.Model
{
    /// <summary>
    /// 固件类型。
    /// </summary>
    public enum UcFirmwareType : int
    {
        /// <summary>
        /// 未知类型。
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Camera MCU。
        /// </summary>
        Camera = 1,

        /// <summary>
        /// MIC MCU。
        /// </summary>
        Audio = 2,

        /// <summary>
        /// Display MCU。
        /// </summary>
        Display = 3,

        /// <summary>
        /// Ultrasonic Wakeup MCU。
        /// </summary>
        UltrasonicMcu = 4,

        /// <summary>
        /// Router MCU。
        /// </summary>
        Router = 5,

        /// <summary>
        /// Touch MCU。
        /// </summary>
        Touch = 6,

        /// <summary>
        /// TypeC MCU。
        /// </summary>
        TypeC = 7,

        /// <summary>
        /// 主板 MCU。
        /// </summary>
        Mcu = 8,

        /// <summary>
        /// DSP Board MCU。
        /// </summary>
        DspBoard = 9,

        /// <summary>
        /// Front USB Board MCU。
        /// </summary>
        FrontUsbBoard = 10,

        /// <summary>
        /// 主板 USB HUB MCU。
        /// </summary>
        MainboardUsbHub = 11,

        /// <summary>
        /// 主板 BIOS。
        /// </summary>
        BIOS = 12,

        /// <summary>
        /// 主板 HDMI IN 芯片固件。
        /// </summary>
        HdmiIn = 13,

        /// <summary>
        /// 投屏芯片固件。
        /// </summary>
        ContentShare = 14,

        /// <summary>
        /// 主板 USB HUB 固件。
        /// </summary>
        UsbHub = 15,

        /// <summary>
        /// 4K Hdmi bridge 固件。
        /// </summary>
        HdmiBridge = 16,

        /// <summary>
        /// 会议操作台 RV1126 主控固件。
        /// </summary>
        Rv1126 = 17,

        /// <summary>
        /// SmartTool套装。
        /// </summary>
        XRoomSuite = 100,

        /// <summary>
        /// SollevoSuite 套件程序。
        /// </summary>
        MHSuite = 101,

        /// <summary>
        /// SC 整机固件。
        /// </summary>
        Product_SC = 102,

        /// <summary>
        /// SC Pro 整机固件。
        /// </summary>
        Product_SCPro = 103,
    }
}
