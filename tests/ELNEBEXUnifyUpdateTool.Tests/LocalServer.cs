using System.Net;
using System.Net.Sockets;

namespace ELNEBEXUnifyUpdateTool.Tests;

/// <summary>
/// An HTTP server on 127.0.0.1 that answers every request with the given body and records the
/// request URLs.
/// </summary>
internal sealed class LocalServer : IDisposable
{
    private readonly HttpListener m_listener = new();

    public LocalServer(byte[] body)
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        BaseUrl = $"http://127.0.0.1:{port}";
        m_listener.Prefixes.Add(BaseUrl + "/");
        m_listener.Start();
        _ = Task.Run(async () =>
        {
            while (m_listener.IsListening)
            {
                var context = await m_listener.GetContextAsync();
                Requests.Add(context.Request.Url!);
                context.Response.ContentLength64 = body.Length;
                await context.Response.OutputStream.WriteAsync(body);
                context.Response.Close();
            }
        });
    }

    public string BaseUrl { get; }

    public List<Uri> Requests { get; } = [];

    public void Dispose() => m_listener.Close();
}
