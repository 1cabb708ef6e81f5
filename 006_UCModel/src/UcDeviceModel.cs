namespace UC.Model
{
    /// <summary>
    /// UC 设备型号。
    /// </summary>
    public enum UcDeviceModel : int
    {
        /// <summary>
        /// 未知设备型号。
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// PanaCast 50 摄像头。
        /// </summary>
        PanaCast50 = 1,

        /// <summary>
        /// Huddly L1 智能摄像头。
        /// </summary>
        HuddlyL1 = 2,

        /// <summary>
        /// Huddly Crew 智能摄像头。
        /// </summary>
        HuddlyCrew = 3,

        /// <summary>
        /// MU55A 全向麦克风。
        /// </summary>
        MU55A = 4,

        /// <summary>
        /// MU08A 全向麦克风。
        /// </summary>
        MU08A = 24,

        /// <summary>
        /// MS07A 扬声器。
        /// </summary>
        MS07A = 22,

        /// <summary>
        /// MS75A 扬声器。
        /// </summary>
        MS75A = 5,

        /// <summary>
        /// MS10E 扬声器。
        /// </summary>
        MS10E = 23,

        /// <summary>
        /// MS76A 扬声器。
        /// </summary>
        MS76A = 26,

        /// <summary>
        /// XBoardV7 会议平板。
        /// </summary>
        XBoardV7 = 12,

        /// <summary>
        /// DT10PB 会议操作台。
        /// </summary>
        DT10PB = 6,

        /// <summary>
        /// DT10PC 会议操作台。
        /// </summary>
        DT10PC = 25,

        /// <summary>
        /// DT12PA 会议操作台。
        /// </summary>
        DT12PA = 7,

        /// <summary>
        /// DT12PB 会议操作台。
        /// </summary>
        DT12PB = 8,

        /// <summary>
        /// DT12PC 会议操作台。
        /// </summary>
        DT12PC = 9,

        /// <summary>
        /// DT12PD 会议操作台。
        /// </summary>
        DT12PD = 10,

        /// <summary>
        /// DT12PE 会议操作台。
        /// </summary>
        DT12PE = 11,

        /// <summary>
        /// XBoard BYOD 会议平板。
        /// </summary>
        XBoardV7_BYOD = 13,

        /// <summary>
        /// SC802A 无线路由器。
        /// </summary>
        SC802A = 14,

        /// <summary>
        /// SC805B 无线路由器。
        /// </summary>
        SC805B = 15,

        /// <summary>
        /// BM32 电子白板。
        /// </summary>
        BM32 = 16,

        /// <summary>
        /// BM51D 电子白板。
        /// </summary>
        BM51D = 17,

        /// <summary>
        /// BM52C 电子白板。
        /// </summary>
        BM52C = 27,

        /// <summary>
        /// SC26A 网络摄像头。
        /// </summary>
        SC26A = 18,

        /// <summary>
        /// SC26B 网络摄像头。
        /// </summary>
        SC26B = 19,

        /// <summary>
        /// SC29A 网络摄像头。
        /// </summary>
        SC29A = 20,

        /// <summary>
        /// SC25A 网络摄像头。
        /// </summary>
        SC25A = 21,

        /// <summary>
        /// AC21B 摄像头控制器。
        /// </summary>
        AC21B = 28,

        /// <summary>
        /// MC33C 摄像头控制器。
        /// </summary>
        MC33C = 29,

        /// <summary>
        /// XBoardV7 会议平板的摄像头（恢复模式）。
        /// </summary>
        XBoardV7Camera = 30,
    }
}
