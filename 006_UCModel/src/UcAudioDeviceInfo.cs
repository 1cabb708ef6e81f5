namespace UC.Model
{
    /// <summary>
    /// 表示 UC 音频设备信息。
    /// </summary>
    public sealed class UcAudioDeviceInfo
    {
        /// <summary>
        /// All path and endpoint members start as null, while InstanceId and DeviceName start
        /// empty.
        /// </summary>
        public UcAudioDeviceInfo() { }

        /// <summary>
        /// 获取或设置 USB 厂商 ID。
        /// </summary>
        public ushort VendorId { get; set; }

        /// <summary>
        /// 获取或设置 USB 产品 ID。
        /// </summary>
        public ushort ProductId { get; set; }

        /// <summary>
        /// 获取或设置 USB 设备实例 ID。
        /// </summary>
        public string InstanceId { get; set; } = string.Empty;

        /// <summary>
        /// 获取或设置音频设备路径。
        /// </summary>
        public string? AudioDevicePath { get; set; }

        /// <summary>
        /// 获取或设置采集设备路径。
        /// </summary>
        public string? CaptureDevicePath { get; set; }

        /// <summary>
        /// 获取或设置播放设备路径。
        /// </summary>
        public string? RenderDevicePath { get; set; }

        /// <summary>
        /// 获取或设置采集端点 ID。
        /// </summary>
        public string? EndpointCaptureId { get; set; }

        /// <summary>
        /// 获取或设置播放端点 ID。
        /// </summary>
        public string? EndpointRenderId { get; set; }

        /// <summary>
        /// 获取或设置设备名称。
        /// </summary>
        public string DeviceName { get; set; } = string.Empty;

        /// <summary>
        /// 获取对象的字符串表示形式。
        /// </summary>
        public override string ToString()
        {
            // The endpoint IDs may be null; interpolation then prints nothing after the equals
            // sign.
            return $"{DeviceName}({InstanceId}), Capture={EndpointCaptureId}, Render={EndpointRenderId}";
        }
    }
}
