/*
 * Turns one UI Automation scan of a window into a set of boolean screen flags and a single
 * TeamsStatus. Analyze first makes one pass over the flat ControlInfo list, matching automation
 * ids and names against fixed literals and TeamsConstants text sets. If a control with id
 * RootWebArea was seen, it then walks the tree under that control breadth-first. Each parent's
 * direct children are treated as one layer and tested against shape rules: counts of buttons,
 * texts and separators, and names that occur as both a text and a button. IsHomeLayer and
 * IsHomeInfoLayer judge home-screen layers, and ResolveStatus folds the flags into one status by
 * fixed priority. Nothing is kept between calls; every run builds its state from the given
 * ScanResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UC.Common;
using Windows.Win32.UI.Accessibility;

namespace Byod.Services.TeamsDetection
{
    /// <summary>
    /// 窗口扫描结果分析器（静态，跨会话）。
    /// 持有所有 Teams 特定的控件识别规则（静态控件 / 文本 / 名称集），
    /// 对扫描返回的 ControlInfo 序列按父子层级做一次汇总聚合，
    /// 输出原子化的状态标志供下游 engine 状态机直接读取。
    /// 设计原则：扫描器（Scanner）只做与 Teams 无关的通用 UIA 操作；
    /// 所有 Teams 知识下沉到本类。
    /// </summary>
    internal static class TeamsAnalyzer
    {
        /// <summary>
        /// Produces the flags and the status in two phases: a linear scan for single-control
        /// signals, then an optional layer walk whose detectors depend on what the scan found. The
        /// final flags are combined so that some signals suppress others, as with calling against
        /// meeting.
        /// </summary>
        public static AnalyzeResult Analyze(ScanResult result)
        {
            // An empty control list returns at once with every flag false, an empty Title and
            // Unknown status. The loop and the tree walk below therefore always see at least one
            // control.
            if (result.Controls.Count < 1)
            {
                return new AnalyzeResult
                {
                    Title = string.Empty,
                    Initializing = false,
                    InHome = false,
                    JoinMenu = false,
                    MoreMenu = false,
                    CallMenu = false,
                    ShareMenu = false,
                    LanguageMenu = false,
                    TakeNoteMenu = false,
                    EdgeSession = false,
                    AccessibilityMenu = false,
                    InMeeting = false,
                    MeetingFeedback = false,
                    ContentSharing = false,
                    WhiteboardSharing = false,
                    InCalling = false,
                    InCasting = false,
                    Status = TeamsStatus.Unknown,
                };
            }

            #region 静态控件/文本检测（一次遍历完成）
            IReadOnlyList<ControlInfo> controls = result.Controls;
            int len = controls.Count;

            // 会议进行中的各个静态控件标记
            bool foundInMeetingApp = false;
            bool foundInMeetingWhiteboardRootResult = false;

            bool foundInMeetingMicrophone = false;
            bool foundInMeetingHangup = false;
            bool foundInMeetingCallDuration = false;
            bool foundInMeetingRoster = false;
            bool foundInMeetingShareButton = false;

            bool foundAppLoading = false;
            bool foundInstallSuccess = false;
            bool foundInCallingPeoplePicker = false;
            bool foundInMeetingCallScreen = false;
            bool foundMeetingFeedbackFormDismiss = false;
            bool foundDialogHeader = false;
            bool foundLanguageMenu = false;
            bool foundContentSharingView = false;
            bool foundInvitePeopleDialog = false;

            bool foundInMeetingVdiEdgeSession = false;
            bool foundInMeetingVdiAcceptVideo = false;
            bool foundInMeetingVdiCaptionDuration = false;
            bool foundInMeetingVdiParticipant = false;
            bool foundMeetingIdInputBox = false;

            ControlInfo rootControl = null;

            // The id tests form one else-if chain, so a single control sets at most one flag from
            // that chain. The prefix tests and the name tests below run independently, so the same
            // control can also set flags there. If several controls carry id RootWebArea, the last
            // one seen becomes the root.
            for (int i = 0; i < len; ++i)
            {
                var c = controls[i];
                string id = c.ControlId;
                string name = c.Name;

                if (id == "RootWebArea")
                {
                    rootControl = c;
                }
                else if (id == "app")
                {
                    foundInMeetingApp = true;
                }
                else if (id == "whiteboardRootResult")
                {
                    foundInMeetingWhiteboardRootResult = true;
                }
                else if (id == "microphone-button")
                {
                    foundInMeetingMicrophone = true;
                }
                else if (id == "hangup-button")
                {
                    foundInMeetingHangup = true;
                }
                else if (id == "call-duration-custom")
                {
                    foundInMeetingCallDuration = true;
                }
                else if (id == "roster-button")
                {
                    foundInMeetingRoster = true;
                }
                else if (id == "meeting-room-share-button")
                {
                    foundInMeetingShareButton = true;
                }
                else if (id == "people-picker-input")
                {
                    foundInCallingPeoplePicker = true;
                }
                else if (id == "meeting-room-call-screen")
                {
                    foundInMeetingCallScreen = true;
                }
                else if (id == "cqf-dismiss-button")
                {
                    foundMeetingFeedbackFormDismiss = true;
                }
                else if (id == "language-switch-label" && c.ControlType == (int)UIA_CONTROLTYPE_ID.UIA_TextControlTypeId)
                {
                    // Matches only when the id is language-switch-label and the control is a Text
                    // control. A control of another type with that id sets no flag from this
                    // chain.
                    foundLanguageMenu = true;
                }
                else if (id == "exit-meeting-btn")
                {
                    foundInMeetingVdiEdgeSession = true;
                }
                else if (id == "mic-btn")
                {
                    foundInMeetingVdiAcceptVideo = true;
                }
                else if (id == "meeting-info-indication")
                {
                    foundInMeetingVdiCaptionDuration = true;
                }
                else if (id == "participant")
                {
                    foundInMeetingVdiParticipant = true;
                }
                else if (id == "meeting-id-input-field-id" || id == "meeting-room-sip-input")
                {
                    foundMeetingIdInputBox = true;
                }

                // Prefix tests use ordinal, case-sensitive comparison and run for any non-empty
                // id, even one already matched exactly above. The CarouselCard prefix is what
                // drives MoreMenu.
                if (!string.IsNullOrEmpty(id))
                {
                    if (id.StartsWith("fui-CarouselCard", StringComparison.Ordinal))
                    {
                        foundInstallSuccess = true;
                    }
                    else if (id.StartsWith("dialog-header", StringComparison.Ordinal))
                    {
                        foundDialogHeader = true;
                    }
                }

                // --- 文本控件检测 ---
                if (name == "about:blank?window=loading")
                {
                    foundAppLoading = true;
                }
                // The loading check just above is an exact ordinal comparison that also runs on
                // null names. For non-blank names, SharedContentViewTexts is tested first. A name
                // present in both sets therefore only sets foundContentSharingView.
                if (!string.IsNullOrWhiteSpace(name))
                {
                    if (TeamsConstants.SharedContentViewTexts.Contains(name))
                    {
                        foundContentSharingView = true;
                    }
                    else if (TeamsConstants.InvitePeopleDialogTexts.Contains(name))
                    {
                        foundInvitePeopleDialog = true;
                    }
                }
            }
            #endregion

            #region 父子层级汇总分析
            // The title is the Name of the first control at Level 0, or empty when there is no
            // such control or its name is null. Meeting-window prefixes are matched
            // case-insensitively against the start of the title.
            var title = controls.FirstOrDefault(a => a.Level == 0)?.Name ?? string.Empty;
            bool isMeetingWindow = TeamsConstants.MeetingWindowTitlePrefixes.Any(prefix =>
                title.StartsWith(prefix, StringComparison.OrdinalIgnoreCase));

            // Feature controls count only when the app id was present. For example, app plus
            // microphone-button plus hangup-button gives 2, which is enough below. Without app the
            // count stays 0 whatever other ids appear.
            int foundInMeetingFeatureControlsCount = 0;
            if (foundInMeetingApp)
            {
                if (foundInMeetingMicrophone) foundInMeetingFeatureControlsCount++;
                if (foundInMeetingHangup) foundInMeetingFeatureControlsCount++;
                if (foundInMeetingCallDuration) foundInMeetingFeatureControlsCount++;
                if (foundInMeetingRoster) foundInMeetingFeatureControlsCount++;
                if (foundInMeetingShareButton) foundInMeetingFeatureControlsCount++;
            }

            // 会议应用特征强信号（根 WA 与 app 均缺席时）
            bool strongVdiMeetingSignal = rootControl == null && !foundInMeetingApp
                && (foundInMeetingVdiEdgeSession && foundInMeetingVdiAcceptVideo
                    || foundInMeetingVdiCaptionDuration && foundInMeetingVdiParticipant);

            // True by any of four routes: at least two feature controls under app; the fallback
            // signal (no root and no app, with either exit-meeting-btn and mic-btn, or
            // meeting-info-indication and participant); app together with a shared-content text;
            // or a meeting-window title with an invite-people text and no app. Because && binds
            // tighter than ||, each route is evaluated as its own group.
            bool foundInMeetingFeatures = foundInMeetingFeatureControlsCount >= 2 // 正常情况会议应用特征检测
                || strongVdiMeetingSignal                                         // 兜底： 会议应用特征控件强信号
                || foundInMeetingApp && foundContentSharingView
                || !foundInMeetingApp && isMeetingWindow && foundInvitePeopleDialog;

            // Layer results from the walk. Each one is set at most once, is never reset, and
            // switches its own detector off for later layers.
            bool foundTeamsButtonLayer = false;
            bool foundHomeScreenLayer = false;
            bool foundCastingLayer = false;
            bool foundCallingLayer = false;
            bool foundContentSharingLayer = false;
            bool foundWhiteboardSharingLayer = false;
            bool foundShareMenuLayer = false;
            bool foundAccessibilityMenuLayer = false;
            bool foundTakeNoteMenuLayer = false;
            bool foundEdgeSessionLayer = false;
            bool foundDialogLayer = false;

            // 子树解析
            if (rootControl != null)
            {
                // Children are grouped by ParentId; looking up an id with no children yields an
                // empty sequence. Seeding the queue with the root's CurrentId gives breadth-first
                // order, so layers nearer the root are tested first. layerInfos and the pair
                // dictionary are reused across layers.
                var childrenByParentId = controls.ToLookup(c => c.ParentId); // 从根节点向下遍历
                var layersQueue = new Queue<string>();
                layersQueue.Enqueue(rootControl.CurrentId);
                var layerInfos = new List<ControlInfo>();
                var foundInMeetingMenuButtonPairs = new Dictionary<string, byte>(StringComparer.Ordinal);

                // Each iteration handles exactly one parent and its direct children as one layer.
                while (layersQueue.Count > 0)
                {
                    // Bit flags for the pair dictionary. A name seen as a text sets bit 1 and as a
                    // button sets bit 2, so seeing both gives 3.
                    const byte kText = 0x1, kButton = 0x2;
                    // Detector switches are recomputed every iteration, so a detector turns off
                    // once its layer is found. The teams-button check is skipped entirely when a
                    // meeting-id input box was seen. The whiteboard and menu detectors need the
                    // app id. The dialog detector needs a dialog-header id with no meeting
                    // features and no app.
                    bool detectTeamsButtonLayer = !foundMeetingIdInputBox && !foundTeamsButtonLayer;
                    bool detectHomeScreenLayer = !foundHomeScreenLayer;
                    bool detectCastingLayer = !foundCastingLayer;
                    bool detectCallingLayer = !foundCallingLayer;
                    bool detectContentSharingLayer = !foundContentSharingLayer;
                    bool detectWhiteboardSharingLayer = foundInMeetingApp && !foundInMeetingWhiteboardRootResult && !foundWhiteboardSharingLayer;
                    bool detectShareMenuLayer = foundInMeetingApp && !foundShareMenuLayer;
                    bool detectAccessibilityMenuLayer = foundInMeetingApp && !foundAccessibilityMenuLayer;
                    bool detectTakeNoteMenuLayer = foundInMeetingApp && !foundTakeNoteMenuLayer;
                    bool detectEdgeSessionLayer = !foundEdgeSessionLayer;
                    bool detectDialogLayer = !foundInMeetingFeatures && !foundInMeetingApp && foundDialogHeader && !foundDialogLayer;

                    // 关键信号收集完毕
                    if (!detectTeamsButtonLayer
                        && !detectHomeScreenLayer
                        && !detectCastingLayer
                        && !detectCallingLayer
                        && !detectContentSharingLayer
                        && !detectWhiteboardSharingLayer
                        && !detectShareMenuLayer
                        && !detectAccessibilityMenuLayer
                        && !detectTakeNoteMenuLayer
                        && !detectEdgeSessionLayer
                        && !detectDialogLayer) break;
                    // The break above can leave nodes in the queue. Once every detector is off,
                    // the remaining subtree is not visited.
                    var tmpId = layersQueue.Dequeue();
                    var tmpChildren = childrenByParentId[tmpId];

                    // Per-layer counters start fresh for every parent, so counts never mix
                    // children of different parents.
                    int childCount = 0;
                    int foundButtonControls = 0;
                    int foundTextControls = 0;
                    int foundSeparatorControlsCount = 0;
                    int foundHyperlinkControlCount = 0;
                    bool foundSeparatorControl = false;
                    bool foundJoinMenuButtonTexts = false;
                    bool foundStopSharingButton = false;
                    bool foundStopSharingText = false;
                    bool foundMenuImage = false;
                    bool foundStartMeetingButton = false;
                    bool foundStopWhiteboardButton = false;
                    bool nameHelpText_SSID = false;                     // 帮助文本
                    bool hasSwitchR = false;                            // AutomationID = switch-r*
                    bool nameHelpText_CtrlPlus = false;                 // 帮助文本
                    bool hasEmptyName = false;                          // 空名称图片控件
                    bool nameHelpText_aka = false;                      // 帮助文本
                    bool hasEndCallText = false;
                    bool hasShowCodeText = false;
                    bool hasContinueNow = false;
                    bool foundButtonTeams = false;                      // 按钮 Button Name=teams

                    // layerInfos is cleared and refilled only while home detection is on. After
                    // the home layer is found, it stops being maintained.
                    if (detectHomeScreenLayer) layerInfos.Clear();
                    if (detectShareMenuLayer || detectAccessibilityMenuLayer || detectTakeNoteMenuLayer)
                        foundInMeetingMenuButtonPairs.Clear();
                    // Every child is enqueued, so deeper layers are reached later unless the loop
                    // breaks first.
                    foreach (var a in tmpChildren)
                    {
                        childCount++;
                        layersQueue.Enqueue(a.CurrentId);
                        var tmpChildControlId = a.ControlId;
                        var tmpChildName = a.Name;
                        var tmpChildControlType = (UIA_CONTROLTYPE_ID)a.ControlType;
                        // The menu, edge-session, whiteboard and counting checks below only
                        // consider children without an automation id.
                        bool isControlIdEmpty = string.IsNullOrWhiteSpace(tmpChildControlId);
                        // Only the first Button named teams in a layer is recorded; the name
                        // comparison ignores case.
                        if (detectTeamsButtonLayer && !foundButtonTeams
                            && tmpChildControlType == UIA_CONTROLTYPE_ID.UIA_ButtonControlTypeId && string.Equals(tmpChildName, "teams", StringComparison.OrdinalIgnoreCase))
                        {
                            foundButtonTeams = true;
                        }

                        // Stop-sharing texts are recognised separately on a Button and on a Text
                        // control. A third signal is an Image whose id starts with menur, matched
                        // ordinally.
                        if (detectContentSharingLayer)
                        {
                            if (tmpChildControlType == UIA_CONTROLTYPE_ID.UIA_ButtonControlTypeId && TeamsConstants.StopSharingTexts.Contains(tmpChildName))
                            {
                                foundStopSharingButton = true;
                            }
                            else if (tmpChildControlType == UIA_CONTROLTYPE_ID.UIA_TextControlTypeId && TeamsConstants.StopSharingTexts.Contains(tmpChildName))
                            {
                                foundStopSharingText = true;
                            }
                            else if (tmpChildControlType == UIA_CONTROLTYPE_ID.UIA_ImageControlTypeId && !isControlIdEmpty && tmpChildControlId.StartsWith("menur", StringComparison.Ordinal))
                            {
                                foundMenuImage = true;
                            }
                        }

                        // A join-meeting-with-room text in this layer lets IsHomeInfoLayer accept
                        // the layer below.
                        if (detectHomeScreenLayer && tmpChildControlType == UIA_CONTROLTYPE_ID.UIA_TextControlTypeId && TeamsConstants.JoinMeetingWithRoomTexts.Contains(tmpChildName))
                        {
                            foundJoinMenuButtonTexts = true;
                        }

                        // The whiteboard layer needs, among id-less buttons with names, one
                        // start-meeting text and one stop-whiteboard text in the same layer.
                        if (detectWhiteboardSharingLayer && isControlIdEmpty && tmpChildControlType == UIA_CONTROLTYPE_ID.UIA_ButtonControlTypeId && !string.IsNullOrWhiteSpace(tmpChildName))
                        {
                            if (!foundStartMeetingButton && TeamsConstants.StartMeetingTexts.Contains(tmpChildName))
                            {
                                foundStartMeetingButton = true;
                            }
                            else if (!foundStopWhiteboardButton && TeamsConstants.StopWhiteboardTexts.Contains(tmpChildName))
                            {
                                foundStopWhiteboardButton = true;
                            }
                        }

                        // 会议中菜单结构：同名文本与按钮成对出现
                        if ((detectShareMenuLayer || detectAccessibilityMenuLayer || detectTakeNoteMenuLayer) && isControlIdEmpty && !string.IsNullOrWhiteSpace(tmpChildName))
                        {
                            if (tmpChildControlType == UIA_CONTROLTYPE_ID.UIA_TextControlTypeId)
                            {
                                // TryGetValue leaves state at 0 for a new name, and the bit is
                                // then ORed in. For example, Text "X" stores 1, and a later Button
                                // "X" in the same layer raises it to 3.
                                foundInMeetingMenuButtonPairs.TryGetValue(tmpChildName, out byte state);
                                foundInMeetingMenuButtonPairs[tmpChildName] = (byte)(state | kText);
                                if (detectShareMenuLayer && tmpChildName.StartsWith("SSID:", StringComparison.OrdinalIgnoreCase))
                                {
                                    nameHelpText_SSID = true;
                                }
                                if (detectAccessibilityMenuLayer && tmpChildName.Contains("Ctrl +", StringComparison.OrdinalIgnoreCase))
                                {
                                    nameHelpText_CtrlPlus = true;
                                }
                                if (detectTakeNoteMenuLayer && tmpChildName.Contains("aka.ms/roomnotes", StringComparison.OrdinalIgnoreCase))
                                {
                                    nameHelpText_aka = true;
                                }
                            }
                            else if (tmpChildControlType == UIA_CONTROLTYPE_ID.UIA_ButtonControlTypeId)
                            {
                                foundInMeetingMenuButtonPairs.TryGetValue(tmpChildName, out byte state);
                                foundInMeetingMenuButtonPairs[tmpChildName] = (byte)(state | kButton);
                            }
                        }

                        // An id-less Image with a blank name is one of the three take-note
                        // signals.
                        if (detectTakeNoteMenuLayer && isControlIdEmpty && string.IsNullOrWhiteSpace(tmpChildName) && tmpChildControlType == UIA_CONTROLTYPE_ID.UIA_ImageControlTypeId)
                        {
                            hasEmptyName = true;
                        }
                        // Unlike most checks here, this one needs a non-empty id on the Button,
                        // starting with switch-r.
                        if (detectAccessibilityMenuLayer && tmpChildControlType == UIA_CONTROLTYPE_ID.UIA_ButtonControlTypeId && !string.IsNullOrEmpty(tmpChildControlId) && tmpChildControlId.StartsWith("switch-r", StringComparison.Ordinal))
                        {
                            hasSwitchR = true;
                        }

                        // The edge-session layer needs an end-session button together with either
                        // a minimize text or a still-browsing text. Each button name is tested
                        // against the sets in that order.
                        if (detectEdgeSessionLayer && isControlIdEmpty && tmpChildControlType == UIA_CONTROLTYPE_ID.UIA_ButtonControlTypeId && !string.IsNullOrWhiteSpace(tmpChildName))
                        {
                            if (TeamsConstants.EndSessionTexts.Contains(tmpChildName))
                            {
                                hasEndCallText = true;
                            }
                            else if (TeamsConstants.MinimizeEdgeTexts.Contains(tmpChildName))
                            {
                                hasShowCodeText = true;
                            }
                            else if (TeamsConstants.StillBrowsingTexts.Contains(tmpChildName))
                            {
                                hasContinueNow = true;
                            }
                        }

                        // Only id-less Button, Text, Separator and Hyperlink children are counted.
                        // Children of any other type leave all four counters unchanged.
                        if ((detectCastingLayer || detectCallingLayer || detectDialogLayer) && isControlIdEmpty)
                        {
                            if (tmpChildControlType == UIA_CONTROLTYPE_ID.UIA_ButtonControlTypeId)
                            {
                                foundButtonControls++;
                            }
                            else if (tmpChildControlType == UIA_CONTROLTYPE_ID.UIA_TextControlTypeId)
                            {
                                foundTextControls++;
                            }
                            else if (tmpChildControlType == UIA_CONTROLTYPE_ID.UIA_SeparatorControlTypeId)
                            {
                                foundSeparatorControlsCount++;
                            }
                            else if (tmpChildControlType == UIA_CONTROLTYPE_ID.UIA_HyperlinkControlTypeId)
                            {
                                foundHyperlinkControlCount++;
                            }
                        }

                        // 主页层级控件
                        if (detectHomeScreenLayer)
                        {
                            // The home layer collects all children, with or without an id, because
                            // IsHomeLayer relies on their order.
                            layerInfos.Add(a);
                            if (tmpChildControlType == UIA_CONTROLTYPE_ID.UIA_SeparatorControlTypeId)
                            {
                                foundSeparatorControl = true;
                            }
                        }
                    }
                    // 当前层级有子控件
                    if (childCount > 0)
                    {
                        // A menu layer needs at least one name whose state is exactly 3, meaning
                        // it appears both as a text and as a button among this parent's children.
                        bool foundTextButtonPair = false;
                        if ((detectShareMenuLayer || detectAccessibilityMenuLayer || detectTakeNoteMenuLayer) && foundInMeetingMenuButtonPairs.Count > 0)
                        {
                            foreach (var meetingMenuButtonPairState in foundInMeetingMenuButtonPairs)
                            {
                                // 文本按钮成对出现至少存在一个
                                if (meetingMenuButtonPairState.Value == (kText | kButton))
                                {
                                    foundTextButtonPair = true;
                                    break;
                                }
                            }
                        }

                        if (detectTeamsButtonLayer && foundButtonTeams)
                        {
                            foundTeamsButtonLayer = true;
                        }
                        // A home layer needs at least nine children, including a separator. It
                        // must also pass either the separator, texts and Button-Text pairs shape
                        // or the join-text shape.
                        if (detectHomeScreenLayer && childCount >= 9 && foundSeparatorControl)
                        {
                            if (IsHomeLayer(layerInfos) || IsHomeInfoLayer(layerInfos, foundJoinMenuButtonTexts))
                            {
                                foundHomeScreenLayer = true;
                            }
                        }
                        // Casting needs exactly one separator, two buttons and two texts among
                        // id-less children; other control types do not affect these counts.
                        if (detectCastingLayer && foundSeparatorControlsCount == 1 && foundButtonControls == 2 && foundTextControls == 2)
                        {
                            foundCastingLayer = true;
                        }
                        // Calling ignores separators. A layer of three buttons and two texts
                        // matches regardless of separator count, while two buttons can only match
                        // casting.
                        if (detectCallingLayer && foundButtonControls == 3 && foundTextControls == 2)
                        {
                            foundCallingLayer = true;
                        }
                        if (detectContentSharingLayer)
                        {
                            // Content sharing matches by either of two routes. One is a
                            // stop-sharing button plus a menu image or a stop-sharing text. The
                            // other, used only when no shared-content text was seen in the scan,
                            // is a menu image in a layer of at most three children.
                            if (foundStopSharingButton && (foundMenuImage || foundStopSharingText)
                                || !foundContentSharingView && foundMenuImage && childCount <= 3)
                            {
                                foundContentSharingLayer = true;
                            }
                        }
                        if (detectWhiteboardSharingLayer && foundStartMeetingButton && foundStopWhiteboardButton)
                        {
                            foundWhiteboardSharingLayer = true;
                        }
                        // Each menu kind needs a text/button pair plus its own help-text sign: an
                        // SSID: prefix text for share, a switch-r button and a Ctrl + text for
                        // accessibility, and an empty-name image with the notes text for
                        // take-note.
                        if (detectShareMenuLayer && nameHelpText_SSID && foundTextButtonPair)
                        {
                            foundShareMenuLayer = true;
                        }
                        if (detectAccessibilityMenuLayer && hasSwitchR && nameHelpText_CtrlPlus && foundTextButtonPair)
                        {
                            foundAccessibilityMenuLayer = true;
                        }
                        if (detectTakeNoteMenuLayer && hasEmptyName && nameHelpText_aka && foundTextButtonPair)
                        {
                            foundTakeNoteMenuLayer = true;
                        }
                        if (detectEdgeSessionLayer && hasEndCallText && (hasShowCodeText || hasContinueNow))
                        {
                            foundEdgeSessionLayer = true;
                        }
                        // A dialog layer needs exactly one id-less hyperlink and exactly one
                        // id-less separator.
                        if (detectDialogLayer && foundHyperlinkControlCount == 1 && foundSeparatorControlsCount == 1)
                        {
                            foundDialogLayer = true;
                        }
                    }
                }
            }

            // Whiteboard sharing is reported only under the app id, either from the
            // whiteboardRootResult id or from the layer shape.
            bool whiteboardSharing = foundInMeetingApp && (foundInMeetingWhiteboardRootResult || foundWhiteboardSharingLayer);
            // A dialog layer counts as in-meeting only alongside a dialog-header id and without
            // the app id.
            bool inMeeting = foundInMeetingFeatures || foundDialogHeader && foundDialogLayer && !foundInMeetingApp;
            // The people-picker input means the call menu unless the call-screen id is also
            // present.
            bool callMenu = foundInCallingPeoplePicker && !foundInMeetingCallScreen;
            bool joinMenu = foundMeetingIdInputBox || foundTeamsButtonLayer;
            // Calling is suppressed by the call menu or by an in-meeting result. InCasting is
            // passed through without any such suppression.
            bool inCalling = foundCallingLayer && !callMenu && !inMeeting;
            // ResolveStatus takes sixteen positional bools. Its argument order must match its
            // parameter order, because a swapped pair still compiles.
            return new AnalyzeResult
            {
                Title = title,
                Initializing = foundAppLoading,
                InHome = foundHomeScreenLayer,
                JoinMenu = joinMenu,
                MoreMenu = foundInstallSuccess,
                CallMenu = callMenu,
                ShareMenu = foundShareMenuLayer,
                LanguageMenu = foundLanguageMenu,
                TakeNoteMenu = foundTakeNoteMenuLayer,
                EdgeSession = foundEdgeSessionLayer,
                AccessibilityMenu = foundAccessibilityMenuLayer,
                InMeeting = inMeeting,
                MeetingFeedback = foundMeetingFeedbackFormDismiss,
                ContentSharing = foundContentSharingLayer,
                WhiteboardSharing = whiteboardSharing,
                InCalling = inCalling,
                InCasting = foundCastingLayer,
                Status = ResolveStatus(foundAppLoading,
                inMeeting, inCalling, foundCastingLayer, foundContentSharingLayer, whiteboardSharing,
                foundHomeScreenLayer, joinMenu, foundInstallSuccess, callMenu, foundShareMenuLayer,
                foundLanguageMenu, foundTakeNoteMenuLayer, foundEdgeSessionLayer, foundAccessibilityMenuLayer, foundMeetingFeedbackFormDismiss)
            };
            #endregion
        }

        /// <summary>
        /// 多个原子标志 → 单一优先级最高的状态。
        /// </summary>
        private static TeamsStatus ResolveStatus(
            bool initializing,
            bool inMeeting,
            bool inCalling, bool inCasting,
            bool contentSharing, bool whiteboardSharing,
            bool inHome,
            bool joinMenuOpened, bool moreMenuOpened, bool callMenuOpened, bool shareMenuOpened,
            bool languageMenuOpened, bool takeNoteMenuOpened, bool edgeSession, bool accessibilityMenuOpened, bool meetingFeedbackOpened)
        {
            // Checks run in strict priority order. For example, loading plus in-meeting yields
            // Initializing, and in-meeting plus calling yields InMeeting.
            if (initializing) return TeamsStatus.Initializing;
            if (inMeeting) return TeamsStatus.InMeeting;
            // Casting shares the InCalling status with calling.
            if (inCalling || inCasting) return TeamsStatus.InCalling;
            if (contentSharing) return TeamsStatus.LocalSharing;
            if (whiteboardSharing) return TeamsStatus.LocalWhiteboard;
            // Any home, menu, edge-session or feedback flag alone yields Ready; with every flag
            // false the result is Unknown.
            if (inHome || joinMenuOpened || moreMenuOpened || callMenuOpened || shareMenuOpened
                || languageMenuOpened || takeNoteMenuOpened || edgeSession || accessibilityMenuOpened || meetingFeedbackOpened) return TeamsStatus.Ready;
            return TeamsStatus.Unknown;
        }

        /// <summary>
        /// 检测 buttonIndex 处是否为 Button name=X，且 buttonIndex+1 处为 Text name=X 的相邻对。
        /// </summary>
        private static bool IsAdjacentHomeActionPair(IReadOnlyList<ControlInfo> children, int buttonIndex)
        {
            // Out-of-range indexes return false instead of throwing, which lets callers probe past
            // the end of the list.
            if (buttonIndex < 0 || buttonIndex + 1 >= children.Count) return false;
            ControlInfo b = children[buttonIndex];
            ControlInfo t = children[buttonIndex + 1];
            // Names must be non-blank and equal by ordinal comparison. For example, Button "A"
            // followed by Text "A" matches, while Button "A" followed by Text "a" does not.
            return b.ControlType == (int)UIA_CONTROLTYPE_ID.UIA_ButtonControlTypeId
                && t.ControlType == (int)UIA_CONTROLTYPE_ID.UIA_TextControlTypeId
                && !string.IsNullOrWhiteSpace(b.Name)
                && string.Equals(b.Name, t.Name, StringComparison.Ordinal);
        }

        /// <summary>
        /// 判定当前层级是否为主页层。
        /// 形态：Separator → 2~4 个非空 Text → 至少 3 对相邻的 Button-Text 邻居。
        /// </summary>
        private static bool IsHomeLayer(IReadOnlyList<ControlInfo> children)
        {
            // Repeats the caller's nine-child minimum so the method also holds when called on its
            // own.
            if (children.Count < 9) return false;

            // Only the first separator counts; anything before it is ignored.
            int separatorIdx = -1;
            for (int i = 0; i < children.Count; i++)
            {
                if (children[i].ControlType == (int)UIA_CONTROLTYPE_ID.UIA_SeparatorControlTypeId)
                {
                    separatorIdx = i;
                    break;
                }
            }
            if (separatorIdx < 0) return false;

            int leadingTextCount = 0;
            int firstPairStart = -1;
            // Stops at the first Button-Text pair. Non-blank texts before that pair are counted,
            // and the pair itself is not, because the pair test runs first.
            for (int i = separatorIdx + 1; i < children.Count; i++)
            {
                if (IsAdjacentHomeActionPair(children, i))
                {
                    firstPairStart = i;
                    break;
                }
                if (children[i].ControlType == (int)UIA_CONTROLTYPE_ID.UIA_TextControlTypeId
                    && !string.IsNullOrWhiteSpace(children[i].Name))
                {
                    leadingTextCount++;
                }
            }
            // With no pair found, firstPairStart stays -1 and the method returns false.
            if (firstPairStart <= separatorIdx) return false;
            if (leadingTextCount < 2 || leadingTextCount > 4) return false;

            // Counts consecutive pairs in steps of two. For example, Separator, Text, Text, then
            // pairs A, B, C makes nine children, two leading texts and three pairs, so the result
            // is true.
            int pairCount = 0;
            int p = firstPairStart;
            while (IsAdjacentHomeActionPair(children, p))
            {
                pairCount++;
                p += 2;
            }
            return pairCount >= 3;
        }

        /// <summary>
        /// 判定存在"加入会议"入口文本时，当前层级是否为主页层：
        /// Separator 之后至少 5 个非空 Text 子节点。
        /// </summary>
        private static bool IsHomeInfoLayer(IReadOnlyList<ControlInfo> children, bool hasJoinMeetingWithRoomText)
        {
            // Without the join-meeting text this shape never applies.
            if (!hasJoinMeetingWithRoomText) return false;
            if (children.Count < 9) return false;

            // As in IsHomeLayer, only the first separator sets the starting point.
            int separatorIdx = -1;
            for (int i = 0; i < children.Count; i++)
            {
                if (children[i].ControlType == (int)UIA_CONTROLTYPE_ID.UIA_SeparatorControlTypeId)
                {
                    separatorIdx = i;
                    break;
                }
            }
            if (separatorIdx < 0) return false;

            // 统计 Separator 之后的非空 Text 子节点
            int textCount = 0;
            // Non-blank texts are counted anywhere after the separator, whatever lies between
            // them. For example, five such texts among nine children is enough.
            for (int i = separatorIdx + 1; i < children.Count; i++)
            {
                if (children[i].ControlType == (int)UIA_CONTROLTYPE_ID.UIA_TextControlTypeId
                    && !string.IsNullOrWhiteSpace(children[i].Name))
                {
                    textCount++;
                }
            }
            return textCount >= 5;
        }
    }
}
