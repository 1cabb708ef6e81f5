// Stand-in for Win.Communication.UDI.UdiCommunication, the link to the panel's board (the maker's library, not
// served by NuGet; the board is not here). No network: it keeps its state in memory. A POST merges its JSON object
// into the path's state and a later GET of that path (query left off) returns it; a request for a topic that an app
// registered with InitBilateralLink raises RequestReceived and waits for that app's Response; a POST to a monitored
// path and a Broadcast raise NotifyReceived.
using System.Collections.Concurrent;
using System.Text.Json.Nodes;

namespace Win.Communication.UDI;

public class UdiCommunication
{
    private static readonly UdiCommunication s_instance = new();

    private readonly ConcurrentDictionary<string, RegisterApiInfo> m_registerApis = new();
    private readonly ConcurrentDictionary<string, byte> m_monitorApis = new();
    private readonly ConcurrentDictionary<string, JsonObject> m_state = new();

    private UdiCommunication()
    {
    }

    public event EventHandler<NotifyInfo>? NotifyReceived;

    public event EventHandler<RequestInfo>? RequestReceived;

    public static UdiCommunication GetInstance() => s_instance;

    public void InitBilateralLink(string token, string appId, List<RegisterApiInfo> apis)
    {
        foreach (var api in apis)
        {
            m_registerApis[api.Topic] = api;
        }
    }

    public void InitUnidirectionalLink(string token, List<string> monitorApis)
    {
        AddMonitorApis(monitorApis);
    }

    public void AddMonitorApis(List<string> apis)
    {
        foreach (var api in apis)
        {
            m_monitorApis[api] = 0;
        }
    }

    /// <summary>The link is in memory: there is nothing to connect.</summary>
    public void Start()
    {
    }

    public Task<string> GetReqeustAsync(string path, int timeout = 3000)
    {
        return RequestAsync(path, "", timeout, isPost: false);
    }

    public Task<string> PostReqeustAsync(string path, string body, int timeout = 3000)
    {
        return RequestAsync(path, body, timeout, isPost: true);
    }

    /// <summary>Answers a request raised by RequestReceived; code 0 is success.</summary>
    public void Response(string body, RequestInfo request, int code)
    {
        request.Reply.TrySetResult(body);
    }

    public void Broadcast(string path, string body)
    {
        NotifyReceived?.Invoke(this, new NotifyInfo { EventName = path, Content = body });
    }

    private async Task<string> RequestAsync(string path, string body, int timeout, bool isPost)
    {
        var key = path.Split('?')[0];
        var handler = RequestReceived;
        if (handler != null && m_registerApis.TryGetValue(key, out var api)
            && api.TopicType is RegisterTopicType.Req or RegisterTopicType.Res)
        {
            var request = new RequestInfo { Request = key, Content = body };
            handler(this, request);
            return await request.Reply.Task.WaitAsync(TimeSpan.FromMilliseconds(timeout));
        }

        var state = m_state.GetOrAdd(key, _ => new JsonObject());
        string content;
        lock (state)
        {
            if (isPost && JsonNode.Parse(body) is JsonObject posted)
            {
                foreach (var (name, value) in posted.ToList())
                {
                    posted.Remove(name);
                    state[name] = value;
                }
            }

            content = state.ToJsonString();
        }

        if (isPost && m_monitorApis.ContainsKey(key))
        {
            NotifyReceived?.Invoke(this, new NotifyInfo { EventName = key, Content = content });
        }

        return content;
    }
}
