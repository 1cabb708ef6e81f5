/*
 * Polls the screens for Teams windows and keeps one derived status that other code can read or
 * subscribe to. Start arms a one-shot timer. Each tick stops the timer, scans through
 * TeamsScanner, runs TeamsAnalyzer on windows that have controls, and rearms the timer for one
 * second later. UpdateTeamsStatus merges the per-window results with Any, and ResolveStatus picks
 * one status by fixed priority. StatusChanged fires only when that status changes to a known
 * value, and InMeeting and LocalSharing are refreshed in the same step.
 */
using System;
using System.Linq;
using System.Threading;
using Byod.Services.TeamsDetection;
using UC.Common.Logging;

namespace Byod.Services
{
    public class TeamsDetectionService
    {
        /// <summary>
        /// Created eagerly when the class is first used; the timer inside it does nothing until
        /// Start is called.
        /// </summary>
        public static readonly TeamsDetectionService Instance = new TeamsDetectionService();

        public bool InMeeting { get; private set; }
        public bool LocalSharing { get; private set; }
        public TeamsStatus Status { get; private set; }

        public event EventHandler<TeamsStatusChangedEventArgs> StatusChanged;

        /// <summary>
        /// One-shot timer: it is only ever armed with an infinite period and rearmed by its own
        /// callback, so each scan starts only after the previous one has finished.
        /// </summary>
        private readonly Timer m_scanTimer;

        private TeamsDetectionService()
        {
            // 初始化定时器
            m_scanTimer = new Timer(ScanTimerCallback, null, Timeout.Infinite, Timeout.Infinite);
        }

        public void Start()
        {
            Logger.Info("TeamsDetectionService Start");
            // Runs the first scan at once on a thread-pool thread; calling Start again moves the
            // next scan forward to now.
            m_scanTimer.Change(0, Timeout.Infinite);
        }

        private void ScanTimerCallback(object state)
        {
            // Disarms first so no tick arrives while the scan runs, then rearms 1000 ms after the
            // scan ends; with a 300 ms scan, scans start about 1.3 s apart.
            m_scanTimer.Change(Timeout.Infinite, Timeout.Infinite);

            ScanTeams();
            
            m_scanTimer.Change(1000, Timeout.Infinite);
        }

        private void ScanTeams()
        {
            try
            {
                var windows = TeamsScanner.ScanAllScreens();
                // When no window is found the last status is kept as it is; windows without
                // controls are dropped before analysis.
                if (windows.Count > 0)
                {
                    var analyzeResults =
                        from result in windows
                        where result.Controls.Count > 0
                        select TeamsAnalyzer.Analyze(result);
                    UpdateTeamsStatus(analyzeResults.ToList());
                }
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed so the callback still rearms the timer and
                // polling goes on.
                Logger.Error($"{e}");
            }
        }

        private void UpdateTeamsStatus(System.Collections.Generic.IReadOnlyCollection<Byod.Services.TeamsDetection.AnalyzeResult> windowStates)
        {
            // Each flag is true if any analyzed window reports it, so one window in a meeting is
            // enough for inMeeting, whatever the other windows show.
            var initializing = windowStates.Any(a => a.Initializing);
            var inMeeting = windowStates.Any(a => a.InMeeting);
            var inCalling = windowStates.Any(a => a.InCalling);
            var inCasting = windowStates.Any(a => a.InCasting);
            var contentSharing = windowStates.Any(a => a.ContentSharing);
            var whiteboardSharing = windowStates.Any(a => a.WhiteboardSharing);

            var inHome = windowStates.Any(a => a.InHome);
            var joinMenuOpened = windowStates.Any(a => a.JoinMenu);
            var moreMenuOpened = windowStates.Any(a => a.MoreMenu);
            var callMenuOpened = windowStates.Any(a => a.CallMenu);
            var shareMenuOpened = windowStates.Any(a => a.ShareMenu);
            var languageMenuOpened = windowStates.Any(a => a.LanguageMenu);
            var takeNoteMenuOpened = windowStates.Any(a => a.TakeNoteMenu);
            var edgeSession = windowStates.Any(a => a.EdgeSession);
            var accessibilityMenuOpened = windowStates.Any(a => a.AccessibilityMenu);
            var meetingFeedbackOpened = windowStates.Any(a => a.MeetingFeedback);

            var newStatus = ResolveStatus(
                initializing, inMeeting, inCalling, inCasting, contentSharing, whiteboardSharing,
                inHome, joinMenuOpened, moreMenuOpened, callMenuOpened, shareMenuOpened,
                languageMenuOpened, takeNoteMenuOpened, edgeSession, accessibilityMenuOpened,
                meetingFeedbackOpened);
            
            // Unknown is never stored, so a scan that recognizes nothing leaves the previous
            // status; InMeeting and LocalSharing keep the values from the last real change, even
            // when a repeat of the same status comes with different flags.
            if (newStatus != TeamsStatus.Unknown && newStatus != Status)
            {
                var oldStatus = Status;
                Status = newStatus;
                InMeeting = inMeeting;
                // LocalSharing can be true alongside another status: with inMeeting and
                // contentSharing both set, Status is InMeeting and LocalSharing is true.
                LocalSharing = contentSharing || whiteboardSharing;
                
                OnStatusChanged(oldStatus, newStatus);
            }
        }

        private static TeamsStatus ResolveStatus(
            bool initializing,
            bool inMeeting,
            bool inCalling,
            bool inCasting,
            bool contentSharing,
            bool whiteboardSharing,
            bool inHome,
            bool joinMenuOpened,
            bool moreMenuOpened,
            bool callMenuOpened,
            bool shareMenuOpened,
            bool languageMenuOpened,
            bool takeNoteMenuOpened,
            bool edgeSession,
            bool accessibilityMenuOpened,
            bool meetingFeedbackOpened)
        {
            // Checks run in priority order and the first match wins: initializing beats
            // everything, then meeting, then calling or casting (both map to InCalling), then
            // content sharing before whiteboard.
            if (initializing) return TeamsStatus.Initializing;

            if (inMeeting) return TeamsStatus.InMeeting;

            if (inCalling || inCasting) return TeamsStatus.InCalling;

            if (contentSharing) return TeamsStatus.LocalSharing;

            if (whiteboardSharing) return TeamsStatus.LocalWhiteboard;

            // Any of the home or menu states means Teams is showing but idle; all flags false
            // gives Unknown.
            if (inHome || joinMenuOpened || moreMenuOpened || callMenuOpened ||
                shareMenuOpened || languageMenuOpened || takeNoteMenuOpened ||
                edgeSession || accessibilityMenuOpened || meetingFeedbackOpened) 
                return TeamsStatus.Ready;

            return TeamsStatus.Unknown;
        }

        protected virtual void OnStatusChanged(TeamsStatus oldStatus, TeamsStatus newStatus)
        {
            // Raised on the timer's thread-pool thread after Status, InMeeting and LocalSharing
            // are updated, so handlers that read the properties see the new values.
            StatusChanged?.Invoke(this, new TeamsStatusChangedEventArgs(
                oldStatus, newStatus, InMeeting, LocalSharing));
        }
    }
}
