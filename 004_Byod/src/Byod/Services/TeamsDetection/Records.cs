/*
 * Immutable records carry window scan data and its analysis: a ScanResult holds one window's
 * process, geometry, visibility, style bits and a flat list of ControlInfo entries, and an
 * AnalyzeResult holds a title, boolean flags and a TeamsStatus. Every property is required and
 * init-only, so each instance must be fully set in its object initializer and cannot change
 * afterward.
 */
using System.Collections.Generic;
using Rect = Windows.Foundation.Rect;

namespace Byod.Services.TeamsDetection;

/// <summary>
/// 扫描结果
/// </summary>
internal record ScanResult
{
    public required uint ProcessId { get; init; }
    public required string ProcessName { get; init; }
    /// <summary>
    /// Rect here is the Windows.Foundation type aliased above, which stores position and size as
    /// doubles.
    /// </summary>
    public required Rect WindowRect { get; init; }
    public required bool IsEnabled { get; init; }
    public required bool IsVisible { get; init; }
    public required Rect ScreenRect { get; init; }
    public required bool IsOnPrimaryScreen { get; init; }
    /// <summary>
    /// The list is flat, and each ControlInfo carries its own Level and ParentId instead of child
    /// lists.
    /// </summary>
    public required IReadOnlyList<ControlInfo> Controls { get; init; }
    /// <summary>
    /// The window handle is stored as a 64-bit integer, so it can be compared and copied like any
    /// other value.
    /// </summary>
    public required long Hwnd { get; init; }
    public required uint Style { get; init; }
    public required uint ExtendedStyle { get; init; }
}

/// <summary>
/// 分析结果
/// </summary>
internal sealed record AnalyzeResult
{
    public required string Title { get; init; }
    public required bool Initializing { get; init; }
    public required bool InHome { get; init; }
    public required bool JoinMenu { get; init; }
    public required bool MoreMenu { get; init; }
    public required bool CallMenu { get; init; }
    public required bool ShareMenu { get; init; }
    public required bool LanguageMenu { get; init; }
    public required bool TakeNoteMenu { get; init; }
    public required bool EdgeSession { get; init; }
    public required bool AccessibilityMenu { get; init; }
    public required bool InMeeting { get; init; }
    public required bool MeetingFeedback { get; init; }
    public required bool ContentSharing { get; init; }
    public required bool WhiteboardSharing { get; init; }
    public required bool InCalling { get; init; }
    public required bool InCasting { get; init; }
    /// <summary>
    /// Nothing in this record ties Status to the boolean flags above it.
    /// </summary>
    public required TeamsStatus Status { get; init; }
}


/// <summary>
/// 控件信息
/// </summary>
internal record ControlInfo(
    int Level
    , string CurrentId
    , string ParentId
    , int ControlType
    , string ControlId
    , string Name
    , string Value
    , string Key)
{
}
