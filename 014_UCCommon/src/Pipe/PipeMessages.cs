using System.Text.Json.Nodes;

namespace UC.Common.Pipe;

/// <summary>A message on the pipe: a topic (a <see cref="Topics"/> name) and its JSON data.</summary>
public class PipeMessage
{
    public PipeMessage(string topic)
    {
        Topic = topic;
    }

    public string Topic { get; }

    public JsonNode? Data { get; set; }
}

/// <summary>A request from a client; the server answers it with one <see cref="PipeResponse"/>.</summary>
public class PipeRequest : PipeMessage
{
    public PipeRequest(string topic) : base(topic)
    {
    }

    /// <summary>Pairs the response with its request on one connection.</summary>
    internal long Id { get; set; }
}

/// <summary>The answer to one <see cref="PipeRequest"/>.</summary>
public class PipeResponse
{
    public PipeResponse(PipeRequest request)
    {
        Id = request.Id;
        Topic = request.Topic;
    }

    internal PipeResponse(long id, string topic)
    {
        Id = id;
        Topic = topic;
    }

    internal long Id { get; }

    public string Topic { get; }

    public bool Success { get; set; }

    public string? Message { get; set; }

    public JsonNode? Data { get; set; }
}

/// <summary>A request as the server hands it to its handlers, with the way to answer it.</summary>
public class PipeRequestEventArgs : EventArgs
{
    private readonly Func<PipeResponse, Task> m_respond;

    internal PipeRequestEventArgs(PipeRequest message, Func<PipeResponse, Task> respond)
    {
        Message = message;
        m_respond = respond;
    }

    public PipeRequest Message { get; }

    /// <summary>Sends the response back to the client that asked.</summary>
    public Task ResponseAsync(PipeResponse response) => m_respond(response);
}

/// <summary>A notification that the server sent to every client.</summary>
public class PipeMessageEventArgs : EventArgs
{
    internal PipeMessageEventArgs(PipeMessage message)
    {
        Message = message;
    }

    public PipeMessage Message { get; }
}
