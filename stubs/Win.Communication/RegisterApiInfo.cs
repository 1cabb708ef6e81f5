// Stand-in for Win.Communication.UDI.RegisterApiInfo (the maker's panel-link library, not served by NuGet).
namespace Win.Communication.UDI;

/// <summary>A topic an app registers on the bilateral link.</summary>
public class RegisterApiInfo
{
    public string Topic { get; set; } = "";

    public RegisterTopicType TopicType { get; set; }

    public int Permission { get; set; }
}
