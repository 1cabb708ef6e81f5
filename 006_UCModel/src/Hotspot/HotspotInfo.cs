using System;

namespace UC.Model.Hotspot
{
    /// <summary>
    /// 热点信息模型
    /// </summary>
    public sealed class HotspotInfo
    {
        /// <summary>
        /// 是否可用
        /// </summary>
        public Boolean? IsAvailable { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public Boolean? IsEnabled { get; set; }

        /// <summary>
        /// 是否隐藏
        /// </summary>
        public Boolean? IsHidden { get; set; }

        /// <summary>
        /// 名称（SSID）
        /// </summary>
        public String? Ssid { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public String? Password { get; set; }

        /// <summary>
        /// 国家编码
        /// </summary>
        public String? Country { get; set; }

        /// <summary>
        /// 是否启用带宽分离（Critic）
        /// </summary>
        public Boolean? IsNat { get; set; }

        /// <summary>
        /// 信道
        /// </summary>
        public Int32? Channel { get; set; }

        /// <summary>
        /// 实际 2.4G 信道号
        /// </summary>
        public Int32? AutoChannelValue { get; set; }

        /// <summary>
        /// 信道模式
        /// </summary>
        public String? ChannelMode { get; set; }

        /// <summary>
        /// 设备名称
        /// </summary>
        public String? DeviceName { get; set; }

        /// <summary>
        /// 返回表示当前对象的字符串
        /// </summary>
        /// <returns>表示当前对象的字符串。如果当前对象实现了 <see cref="IFormattable"/> 接口，将使用 <see cref="IFormattable.ToString(String, IFormatProvider)"/>（使用当前区域性或固定区域性的格式和格式提供程序）的格式化字符串；否则，调用 <see cref="object.ToString()"/></returns>
        public override String ToString()
        {
            // Every member is nullable. Null prints as nothing after its equals sign, so an
            // unreported value and an empty string look the same here. Each member is printed in
            // declaration order.
            return $"IsAvailable={this.IsAvailable}, IsEnabled={this.IsEnabled}, IsHidden={this.IsHidden}, Ssid={this.Ssid}, Password={this.Password}, Country={this.Country}, IsNat={this.IsNat}, Channel={this.Channel}, AutoChannelValue={this.AutoChannelValue}, ChannelMode={this.ChannelMode}, DeviceName={this.DeviceName}";
        }
    }
}
