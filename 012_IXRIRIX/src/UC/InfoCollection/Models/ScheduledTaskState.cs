using System.Text.Json.Serialization;

namespace UC.InfoCollection.Models
{
    /// <summary>
    /// 计划任务的状态
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter<ScheduledTaskState>))]
    public enum ScheduledTaskState
    {
        /// <summary>
        /// 未知
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// 禁用
        /// </summary>
        Disabled,
        /// <summary>
        /// 排队中
        /// </summary>
        Queued,
        /// <summary>
        /// 就绪
        /// </summary>
        Ready,
        /// <summary>
        /// 运行中
        /// </summary>
        Running
    }
}
