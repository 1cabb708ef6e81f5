namespace Byod.Services.TeamsDetection;

/// <summary>
/// What the meeting app is doing, as TeamsAnalyzer reads it from its windows.
/// </summary>
public enum TeamsStatus
{
    Unknown,
    Initializing,
    Ready,
    InCalling,
    InMeeting,
    LocalSharing,
    LocalWhiteboard,
}
