using System.Collections.Concurrent;
using System.IO.Pipes;
using UC.Common.Logging;

namespace UC.Common.Pipe;

/// <summary>
/// An app's end of Align.Service's pipe: one connection per process, made on the first request or
/// when the first <see cref="MessageReceived"/> handler is added; from that first handler on, it is
/// made again after the service goes away for as long as the process runs.
/// </summary>
public static class PipeClient
{
    private const int ConnectTimeoutMs = 5000;
    private static readonly TimeSpan RequestTimeout = TimeSpan.FromSeconds(30);

    private static readonly SemaphoreSlim s_connectLock = new(1, 1);
    private static readonly ConcurrentDictionary<long, TaskCompletionSource<PipeResponse>> s_pending = new();
    private static PipeConnection? s_connection;
    private static EventHandler<PipeMessageEventArgs>? s_messageReceived;
    private static int s_keepConnected;
    private static long s_lastId;

    /// <summary>Notifications from the service.</summary>
    public static event EventHandler<PipeMessageEventArgs>? MessageReceived
    {
        add
        {
            s_messageReceived += value;
            if (Interlocked.Exchange(ref s_keepConnected, 1) == 0)
            {
                _ = Task.Run(KeepConnectedAsync);
            }
        }
        remove => s_messageReceived -= value;
    }

    /// <summary>
    /// Sends a request and waits for its response. Throws <see cref="TimeoutException"/> when the
    /// service cannot be reached or does not answer, and <see cref="IOException"/> when the
    /// connection is lost before the answer.
    /// </summary>
    public static async Task<PipeResponse> SendRequestAsync(PipeRequest request)
    {
        var connection = await GetConnectionAsync().ConfigureAwait(false);
        request.Id = Interlocked.Increment(ref s_lastId);
        var pending = new TaskCompletionSource<PipeResponse>(TaskCreationOptions.RunContinuationsAsynchronously);
        s_pending[request.Id] = pending;
        try
        {
            await connection.WriteAsync(new PipeEnvelope
            {
                Kind = PipeEnvelopeKind.Request,
                Id = request.Id,
                Topic = request.Topic,
                Data = request.Data?.DeepClone(),
            }).ConfigureAwait(false);
            return await pending.Task.WaitAsync(RequestTimeout).ConfigureAwait(false);
        }
        finally
        {
            s_pending.TryRemove(request.Id, out _);
        }
    }

    private static async Task<PipeConnection> GetConnectionAsync()
    {
        await s_connectLock.WaitAsync().ConfigureAwait(false);
        try
        {
            if (s_connection is { IsConnected: true } current)
            {
                return current;
            }
            var stream = new NamedPipeClientStream(".", PipeServer.PipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
            try
            {
                await stream.ConnectAsync(ConnectTimeoutMs).ConfigureAwait(false);
            }
            catch
            {
                stream.Dispose();
                throw;
            }
            var connection = new PipeConnection(stream, OnEnvelope);
            _ = connection.Completion.ContinueWith(_ => FailPending(connection));
            s_connection = connection;
            return connection;
        }
        finally
        {
            s_connectLock.Release();
        }
    }

    /// <summary>Keeps a connection open once someone has listened for notifications.</summary>
    private static async Task KeepConnectedAsync()
    {
        var reported = false;
        while (true)
        {
            try
            {
                var connection = await GetConnectionAsync().ConfigureAwait(false);
                reported = false;
                await connection.Completion.ConfigureAwait(false);
                Logger.Info("Pipe client: connection to the service closed");
            }
            catch (Exception ex)
            {
                // Said once until the service is reached again.
                if (!reported)
                {
                    Logger.Warn($"Pipe client: service not reachable: {ex.Message}");
                    reported = true;
                }
            }
            await Task.Delay(1000).ConfigureAwait(false);
        }
    }

    private static void FailPending(PipeConnection connection)
    {
        if (s_connection != connection)
        {
            return;
        }
        foreach (var id in s_pending.Keys)
        {
            if (s_pending.TryRemove(id, out var pending))
            {
                pending.TrySetException(new IOException("The pipe to the service was closed before the response arrived"));
            }
        }
    }

    private static void OnEnvelope(PipeConnection connection, PipeEnvelope envelope)
    {
        switch (envelope.Kind)
        {
            case PipeEnvelopeKind.Response:
                if (s_pending.TryRemove(envelope.Id, out var pending))
                {
                    pending.TrySetResult(new PipeResponse(envelope.Id, envelope.Topic)
                    {
                        Success = envelope.Success,
                        Message = envelope.Message,
                        Data = envelope.Data,
                    });
                }
                break;
            case PipeEnvelopeKind.Notify:
                s_messageReceived?.Invoke(null, new PipeMessageEventArgs(new PipeMessage(envelope.Topic) { Data = envelope.Data }));
                break;
        }
    }
}
