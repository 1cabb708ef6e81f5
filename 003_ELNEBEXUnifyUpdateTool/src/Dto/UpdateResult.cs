using System.Text.Json;

namespace ELNEBEXUnifyUpdateTool.Dto;

/// <summary>
/// One JSON line on stdout: the result a calling process reads.
/// </summary>
public class UpdateResult(bool hasUpdate, string versionCode, double progress, bool retry, ErrorCode errorCode,
                          string message, bool autoUpdateEnabled, string updateDesc)
{
    public bool HasUpdate { get; } = hasUpdate;

    public string VersionCode { get; } = versionCode;

    /// <summary>
    /// Download progress in percent, 0..100.
    /// </summary>
    public double Progress { get; } = progress;

    /// <summary>
    /// The retry flag: true on a service's final result, false on download progress and on
    /// failures before any service ran.
    /// </summary>
    public bool Retry { get; } = retry;

    public ErrorCode ErrorCode { get; } = errorCode;

    public string Message { get; } = message;

    /// <summary>
    /// State of the automatic update task after -auto_update.
    /// </summary>
    public bool AutoUpdateEnabled { get; } = autoUpdateEnabled;

    public string UpdateDesc { get; } = updateDesc;

    public string ToJson()
    {
        return JsonSerializer.Serialize(this, JsonDefaults.Options);
    }
}
