namespace UC.Model
{
    /// <summary>
    /// 表示 UC 摄像头设备信息。
    /// </summary>
    public sealed class UcCameraDeviceInfo
    {
        /// <summary>
        /// The path members start as null, while InstanceId and DeviceName start empty.
        /// </summary>
        public UcCameraDeviceInfo() { }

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
        /// 获取或设置视频设备路径。
        /// </summary>
        public string? VideoDevicePath { get; set; }

        /// <summary>
        /// 获取或设置采集设备路径。
        /// </summary>
        public string? CaptureDevicePath { get; set; }

        /// <summary>
        /// 获取或设置摄像头设备路径。
        /// </summary>
        public string? CameraDevicePath { get; set; }

        /// <summary>
        /// 获取或设置设备名称。
        /// </summary>
        public string DeviceName { get; set; } = string.Empty;

        /// <summary>
        /// 获取对象的字符串表示形式。
        /// </summary>
        public override string ToString()
        {
            // Only the capture path is printed; the video and camera paths are left out.
            return $"{DeviceName}({InstanceId}), Capture={CaptureDevicePath}";
        }
    }
}
