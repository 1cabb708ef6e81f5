using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;
using UC.Common.Logging;

namespace UC.Common.Pipe;

/// <summary>
/// Align.Service's end of the local pipe. Every client's requests are raised through
/// <see cref="MessageReceived"/>; the service that owns the topic answers with
/// <see cref="PipeRequestEventArgs.ResponseAsync"/>. <see cref="Notify"/> reaches every connected client.
/// </summary>
public sealed class PipeServer
{
    /// <summary>The pipe's name, the one place both ends take it from.</summary>
    internal static string PipeName { get; set; } = "UC.AlignService";

    public static PipeServer Instance { get; } = new();

    private readonly object m_lock = new();
    private readonly List<PipeConnection> m_connections = [];
    private CancellationTokenSource? m_cts;

    private PipeServer()
    {
    }

    public event EventHandler<PipeRequestEventArgs>? MessageReceived;

    /// <summary>Starts accepting clients; does nothing when already started.</summary>
    public void Start()
    {
        lock (m_lock)
        {
            if (m_cts != null)
            {
                return;
            }
            m_cts = new CancellationTokenSource();
            var token = m_cts.Token;
            _ = Task.Run(() => AcceptLoopAsync(token));
        }
        Logger.Info($"Pipe server started: {PipeName}");
    }

    /// <summary>Stops accepting clients and closes every connection.</summary>
    public void Stop()
    {
        PipeConnection[] connections;
        lock (m_lock)
        {
            m_cts?.Cancel();
            m_cts = null;
            connections = [.. m_connections];
            m_connections.Clear();
        }
        foreach (var connection in connections)
        {
            connection.Dispose();
        }
        Logger.Info("Pipe server stopped");
    }

    /// <summary>Sends a notification to every connected client.</summary>
    public void Notify(string topic, System.Text.Json.Nodes.JsonNode? data)
    {
        PipeConnection[] connections;
        lock (m_lock)
        {
            connections = [.. m_connections];
        }
        foreach (var connection in connections)
        {
            // Each client gets its own copy: a JsonNode belongs to one parent.
            var envelope = new PipeEnvelope { Kind = PipeEnvelopeKind.Notify, Topic = topic, Data = data?.DeepClone() };
            connection.WriteAsync(envelope).NoWarning();
        }
    }

    private async Task AcceptLoopAsync(CancellationToken token)
    {
        while (!token.IsCancellationRequested)
        {
            NamedPipeServerStream? stream = null;
            try
            {
                stream = new NamedPipeServerStream(PipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances,
                    PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                AllowUserSessions(stream);
                await stream.WaitForConnectionAsync(token).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                stream?.Dispose();
                return;
            }
            catch (Exception ex)
            {
                stream?.Dispose();
                Logger.Error($"Pipe server accept failed: {ex.Message}");
                await Task.Delay(1000, token).ContinueWith(_ => { }).ConfigureAwait(false);
                continue;
            }

            var connection = new PipeConnection(stream, OnEnvelope);
            lock (m_lock)
            {
                if (token.IsCancellationRequested)
                {
                    connection.Dispose();
                    return;
                }
                m_connections.Add(connection);
            }
            _ = connection.Completion.ContinueWith(_ =>
            {
                lock (m_lock)
                {
                    m_connections.Remove(connection);
                }
            });
        }
    }

    /// <summary>
    /// The service runs as LocalSystem, whose pipes other users can only read; the apps in the user's
    /// session must also write. A failure leaves the default access (only that user's own clients).
    /// </summary>
    private static void AllowUserSessions(NamedPipeServerStream stream)
    {
        try
        {
            var security = stream.GetAccessControl();
            security.AddAccessRule(new PipeAccessRule(new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null),
                PipeAccessRights.ReadWrite, AccessControlType.Allow));
            stream.SetAccessControl(security);
        }
        catch (Exception ex)
        {
            Logger.Debug($"Pipe access for other users not set: {ex.Message}");
        }
    }

    private void OnEnvelope(PipeConnection connection, PipeEnvelope envelope)
    {
        if (envelope.Kind != PipeEnvelopeKind.Request)
        {
            return;
        }
        var request = new PipeRequest(envelope.Topic) { Id = envelope.Id, Data = envelope.Data };
        Task Respond(PipeResponse response) => connection.WriteAsync(new PipeEnvelope
        {
            Kind = PipeEnvelopeKind.Response,
            Id = response.Id,
            Topic = response.Topic,
            Success = response.Success,
            Message = response.Message,
            Data = response.Data,
        });

        var handlers = MessageReceived;
        if (handlers == null)
        {
            Respond(new PipeResponse(request) { Success = false, Message = $"No service handles topic: {request.Topic}" }).NoWarning();
            return;
        }
        var args = new PipeRequestEventArgs(request, Respond);
        foreach (EventHandler<PipeRequestEventArgs> handler in handlers.GetInvocationList())
        {
            try
            {
                handler(this, args);
            }
            catch (Exception ex)
            {
                Logger.Error($"Pipe handler for {request.Topic} failed: {ex}");
            }
        }
    }
}
