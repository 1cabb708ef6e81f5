/*
 * Hosts MainApp as a Windows service and relays session changes. OnStart runs MainApp.Start on the
 * thread pool, so the service control manager is not kept waiting. Two volatile flags coordinate
 * with OnStop: m_started marks a finished startup, and m_stopRequested records a stop that comes
 * in earlier. A stop that arrives during startup is carried out by the startup task once
 * MainApp.Start returns. Session logon, unlock and logoff notifications are passed to the static
 * handlers along with the session id and user name.
 */
using System;
using System.Runtime.ExceptionServices;
using System.ServiceProcess;

using UC.Common;
using Cvte.IO;
using System.Threading.Tasks;
using System.Diagnostics;

namespace Align.Service
{
    class MainService : ServiceBase
    {
        /// <summary>
        /// These are plain public static delegate fields, not events. Subscribers must add with +=
        /// so they do not replace each other, and handlers run synchronously inside
        /// OnSessionChange.
        /// </summary>
        public static EventHandler<SessionEventArgs> SessionLogon;
        public static EventHandler<SessionEventArgs> SessionLogoff;
        public static EventHandler<SessionEventArgs> SessionChange;
        private Task m_startTask;
        private volatile bool m_started;
        private volatile bool m_stopRequested;
        private readonly object m_lifecycleLock = new object();

        public MainService()
        {
            base.ServiceName = "alignsvc";
            // Without this flag the service control manager does not deliver session changes, so
            // OnSessionChange would never run.
            base.CanHandleSessionChangeEvent = true;
        }

        protected override void OnStart(string[] args)
        {
            base.OnStart(args);

            lock (m_lifecycleLock)
            {
                // While an earlier start task is still running, a second OnStart returns without
                // launching another.
                if (m_startTask != null && !m_startTask.IsCompleted)
                {
                    return;
                }

                // The flags are reset before the new task starts, so a stop from an earlier cycle
                // cannot cancel this start.
                m_stopRequested = false;
                m_started = false;
                // OnStart returns as soon as the task is queued; whether startup succeeded or
                // failed is reported only in the log.
                m_startTask = Task.Run(StartMainApp);
            }
        }

        /// <summary>
        /// Runs synchronously on the thread pool.
        /// </summary>
        private void StartMainApp()
        {
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var mainApp = MainApp.Instance;
                Log.Info("MainService OnStart begin");
                mainApp.Start();
                // A stop that arrived while MainApp.Start was running found m_started false and
                // did nothing, so the stop is carried out here.
                if (m_stopRequested)
                {
                    Log.Warn("Stop requested during startup, stopping MainApp immediately after startup");
                    mainApp.Stop();
                    return;
                }

                // This is set only after a full start, which tells OnStop that MainApp is there to
                // be stopped.
                m_started = true;
                Log.Info($"MainService OnStart completed in {stopwatch.ElapsedMilliseconds} ms");
            }
            catch (Exception ex)
            {
                Log.Fatal($"MainService OnStart failed after {stopwatch.ElapsedMilliseconds} ms: {ex}");
                // When startup fails and no stop is pending, ServiceBase.Stop asks for the service
                // to stop. The OnStop that follows sees m_started false and only sets
                // m_stopRequested.
                if (!m_stopRequested)
                {
                    try
                    {
                        Stop();
                    }
                    catch (Exception stopEx)
                    {
                        Log.Error($"Failed to stop service after startup error: {stopEx}");
                    }
                }
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
            // The flag is set before the m_started check, so a startup still in progress will see
            // it and stop MainApp itself.
            m_stopRequested = true;

            if (!m_started)
            {
                return;
            }

            try
            {
                Log.Info("MainService OnStop begin");
                MainApp.Instance.Stop();
                m_started = false;
                Log.Info("MainService OnStop completed");
            }
            catch (Exception ex)
            {
                Log.Error($"MainService OnStop failed: {ex}");
            }
        }

        protected override void OnSessionChange(SessionChangeDescription changeDescription)
        {
            base.OnSessionChange(changeDescription);
            Log.Info($"Session {changeDescription.SessionId} change: {changeDescription.Reason}");

            if (changeDescription.Reason == SessionChangeReason.SessionLogon)
            {
                // A logon also matches the next block, so it raises both SessionLogon and
                // SessionChange, while an unlock raises only SessionChange.
                var sessionId = (uint)changeDescription.SessionId;
                var userName = SessionHelper.GetSessionUserName(sessionId);
                Log.Info($"Session logon: {sessionId} user: {userName}");
                // A null user name is passed on as an empty string, so handlers in all three cases
                // never receive null.
                SessionLogon?.Invoke(this, new SessionEventArgs(sessionId, userName ?? ""));
            }

            if (changeDescription.Reason == SessionChangeReason.SessionLogon || changeDescription.Reason == SessionChangeReason.SessionUnlock)
            {
                var sessionId = (uint)changeDescription.SessionId;
                var userName = SessionHelper.GetSessionUserName(sessionId);
                Log.Info($"Session change: {sessionId} user: {userName}");
                SessionChange?.Invoke(this, new SessionEventArgs(sessionId, userName ?? ""));
            }

            if (changeDescription.Reason == SessionChangeReason.SessionLogoff)
            {
                var sessionId = (uint)changeDescription.SessionId;
                var userName = SessionHelper.GetSessionUserName(sessionId);
                Log.Info($"Session logoff: {sessionId} user: {userName}");
                SessionLogoff?.Invoke(this, new SessionEventArgs(sessionId, userName ?? ""));
            }
        }
    }
}
