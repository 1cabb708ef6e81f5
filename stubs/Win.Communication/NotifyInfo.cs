// Stand-in for Win.Communication.UDI.NotifyInfo (the maker's panel-link library, not served by NuGet).
namespace Win.Communication.UDI;

/// <summary>A notification: the path of the event and its content (JSON or plain text).</summary>
public class NotifyInfo
{
    public string EventName { get; set; } = "";

    public string Content { get; set; } = "";
}
