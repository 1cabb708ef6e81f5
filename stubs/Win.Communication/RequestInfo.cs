// Stand-in for Win.Communication.UDI.RequestInfo (the maker's panel-link library, not served by NuGet).
namespace Win.Communication.UDI;

/// <summary>An inbound request for a registered topic; answered with UdiCommunication.Response.</summary>
public class RequestInfo
{
    public string Request { get; set; } = "";

    public string Content { get; set; } = "";

    internal TaskCompletionSource<string> Reply { get; } = new(TaskCreationOptions.RunContinuationsAsynchronously);
}
