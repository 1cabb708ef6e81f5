using System.IO.Pipes;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using UC.Common.Logging;

namespace UC.Common.Pipe;

internal enum PipeEnvelopeKind
{
    Request,
    Response,
    Notify,
}

/// <summary>What goes over the wire: one JSON object per line.</summary>
internal sealed class PipeEnvelope
{
    public PipeEnvelopeKind Kind { get; set; }
    public long Id { get; set; }
    public string Topic { get; set; } = "";
    public JsonNode? Data { get; set; }
    public bool Success { get; set; }
    public string? Message { get; set; }
}

/// <summary>One end of a connected pipe: reads envelopes until the other end goes, writes them one at a time.</summary>
internal sealed class PipeConnection : IDisposable
{
    private readonly PipeStream m_stream;
    private readonly StreamWriter m_writer;
    private readonly SemaphoreSlim m_writeLock = new(1, 1);

    public PipeConnection(PipeStream stream, Action<PipeConnection, PipeEnvelope> onEnvelope)
    {
        m_stream = stream;
        m_writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true };
        Completion = Task.Run(() => ReadLoopAsync(onEnvelope));
    }

    /// <summary>Ends when the connection is closed.</summary>
    public Task Completion { get; }

    public bool IsConnected => m_stream.IsConnected && !Completion.IsCompleted;

    public async Task WriteAsync(PipeEnvelope envelope)
    {
        var line = JsonSerializer.Serialize(envelope);
        await m_writeLock.WaitAsync().ConfigureAwait(false);
        try
        {
            await m_writer.WriteLineAsync(line).ConfigureAwait(false);
        }
        finally
        {
            m_writeLock.Release();
        }
    }

    private async Task ReadLoopAsync(Action<PipeConnection, PipeEnvelope> onEnvelope)
    {
        try
        {
            using var reader = new StreamReader(m_stream, new UTF8Encoding(false));
            while (await reader.ReadLineAsync().ConfigureAwait(false) is { } line)
            {
                PipeEnvelope? envelope;
                try
                {
                    envelope = JsonSerializer.Deserialize<PipeEnvelope>(line);
                }
                catch (JsonException ex)
                {
                    Logger.Warn($"Pipe: bad message dropped: {ex.Message}");
                    continue;
                }
                if (envelope == null)
                {
                    continue;
                }
                try
                {
                    onEnvelope(this, envelope);
                }
                catch (Exception ex)
                {
                    Logger.Error($"Pipe: handling {envelope.Kind} {envelope.Topic} failed: {ex}");
                }
            }
        }
        catch (Exception ex) when (ex is IOException or ObjectDisposedException)
        {
            // The other end went away.
        }
        finally
        {
            Dispose();
        }
    }

    public void Dispose()
    {
        try
        {
            m_stream.Dispose();
        }
        catch (IOException)
        {
        }
    }
}
