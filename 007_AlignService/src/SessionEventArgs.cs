/*
 * Immutable event data carrying a Windows session id and user name for the service's session
 * handlers.
 */
namespace Align.Service
{
    using System;

    public class SessionEventArgs : EventArgs
    {
        public uint SessionId { get; }

        public string UserName { get; }

        public SessionEventArgs(uint sessionId, string userName)
        {
            SessionId = sessionId;
            UserName = userName;
        }
    }
}
