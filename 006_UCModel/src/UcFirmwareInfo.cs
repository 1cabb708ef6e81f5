using System;

namespace UC.Model
{
    /// <summary>
    /// 表示设备固件更新信息
    /// </summary>
    public sealed class UcFirmwareInfo
    {
        /// <summary>
        /// 获取或设置固件版本字符串
        /// </summary>
        public String FirmwareVersion { get; set; } = String.Empty;

        /// <summary>
        /// 获取或设置固件类型
        /// </summary>
        public UcFirmwareType FirmwareType { get; set; }

        /// <summary>
        /// 获取或设置 OTA 密钥
        /// </summary>
        public String OtaKey { get; set; } = String.Empty;

        /// <summary>
        /// 获取或设置固件名称
        /// </summary>
        public String FirmwareName { get; set; } = String.Empty;

        /// <summary>
        /// 获取或设置是否支持导出日志
        /// </summary>
        public Boolean CanExportLog { get; set; }

        /// <summary>
        /// 获取或设置是否支持本地升级
        /// </summary>
        public Boolean CanLocalUpgrade { get; set; }

        /// <summary>
        /// 获取或设置是否支持在线升级
        /// </summary>
        [NonSerialized]
        private Boolean? m_canOnlineUpgrade;
        /// <summary>
        /// 获取或设置是否支持在线升级，当值为<see langword="null"/>时表示由<see cref="OtaKey"/>和<see cref="CanLocalUpgrade"/>的值决定
        /// </summary>
        public Boolean CanOnlineUpgrade
        {
            // An explicit value always wins. Without one, the value is derived: true only when
            // OtaKey is not blank and CanLocalUpgrade is true. For example, OtaKey "  " with
            // CanLocalUpgrade true gives false.
            get { return this.m_canOnlineUpgrade ?? (!String.IsNullOrWhiteSpace(this.OtaKey) && this.CanLocalUpgrade); }
            // Once set, the value stays fixed and no longer follows OtaKey or CanLocalUpgrade,
            // because the setter takes a non-null Boolean.
            set { this.m_canOnlineUpgrade = value; }
        }

        /// <summary>
        /// 返回表示当前对象的字符串
        /// </summary>
        /// <returns>表示当前对象的字符串。如果当前对象实现了 <see cref="IFormattable"/> 接口，将使用 <see cref="IFormattable.ToString(String, IFormatProvider)"/>（使用当前区域性或固定区域性的格式和格式提供程序）的格式化字符串；否则，调用 <see cref="Object.ToString()"/></returns>
        public override String ToString()
        {
            // Online goes through the property getter, so it shows the derived value when none was
            // set.
            return $"Ver={this.FirmwareVersion}, Key={this.OtaKey}, Type={this.FirmwareType}, Name={this.FirmwareName}, Log={this.CanExportLog}, Local={this.CanLocalUpgrade}, Online={this.CanOnlineUpgrade}";
        }
    }
}
