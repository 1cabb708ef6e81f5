namespace UC.Model.Ingest
{
    /// <summary>
    /// Type-C 输入状态快照。
    /// </summary>
    public sealed class IngestStatus
    {
        /// <summary>
        /// The snapshot is fixed once built. Both types are flags, so SupportedType may hold
        /// several sources combined, such as Hdmi and Usbc giving 3.
        /// </summary>
        public IngestStatus(IngestType currentType, IngestType supportedType, bool hasNeedRestart)
        {
            this.CurrentType = currentType;
            this.SupportedType = supportedType;
            this.HasNeedRestart = hasNeedRestart;
        }

        /// <summary>
        /// 当前 Ingest 类型。
        /// </summary>
        public IngestType CurrentType { get; }

        /// <summary>
        /// 当前设备支持的 Ingest 类型。
        /// </summary>
        public IngestType SupportedType { get; }

        /// <summary>
        /// 是否存在待重启标记。
        /// </summary>
        public bool HasNeedRestart { get; }
    }
}
