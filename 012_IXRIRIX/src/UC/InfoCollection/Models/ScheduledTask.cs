namespace UC.InfoCollection.Models;

/// <summary>
/// Scheduled Task
/// </summary>
public record ScheduledTask
{
    /// <summary>
    /// Task Path
    /// </summary>
    public required string TaskPath { get; init; }
    /// <summary>
    /// Task Name
    /// </summary>
    public required string TaskName { get; init; }
    /// <summary>
    /// Description
    /// </summary>
    public required string Description { get; init; }
    /// <summary>
    /// Scheduled Task State
    /// </summary>
    public required ScheduledTaskState State { get; init; }
    /// <summary>
    /// Author
    /// </summary>
    public required string Author { get; init; }
    /// <summary>
    /// Date
    /// </summary>
    public required string Date { get; init; }
    /// <summary>
    /// Version
    /// </summary>
    public required string Version { get; init; }
}
