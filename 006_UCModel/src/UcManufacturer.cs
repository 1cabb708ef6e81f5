namespace UC.Model
{
    /// <summary>
    /// UC 设备制造商。
    /// </summary>
    public enum UcManufacturer : int
    {
        /// <summary>
        /// 未知制造商。
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// SOLLEVO。
        /// </summary>
        SOLLEVO = 1,

        /// <summary>
        /// The numeric values of these members are what get stored and compared, so renumbering
        /// changes meaning.
        /// </summary>
        SYTAZO = 2,

        /// <summary>
        /// Huddly。
        /// </summary>
        Huddly = 3,

        /// <summary>
        /// Jabra。
        /// </summary>
        Jabra = 4,

        /// <summary>
        /// Sennheiser。
        /// </summary>
        Sennheiser = 5,

        /// <summary>
        /// ViewSonic。
        /// </summary>
        ViewSonic = 6,

        /// <summary>
        /// Barco。
        /// </summary>
        Barco = 7,

        /// <summary>
        /// Shure。
        /// </summary>
        Shure = 8,

        /// <summary>
        /// QSC。
        /// </summary>
        QSC = 9,

        /// <summary>
        /// SyvoMex。
        /// </summary>
        SyvoMex = 10,

        /// <summary>
        /// Shenzhen South Wisdom Technology Co., Ltd.
        /// </summary>
        Shenzhen_South_Wisdom_Technology_Co_Ltd = 11,
    }
}
