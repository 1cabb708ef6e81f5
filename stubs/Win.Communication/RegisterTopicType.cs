// Stand-in for Win.Communication.UDI.RegisterTopicType (the maker's panel-link library, not served by NuGet).
namespace Win.Communication.UDI;

/// <summary>How a registered topic is used.</summary>
public enum RegisterTopicType
{
    /// <summary>Requests that this app answers.</summary>
    Req,

    /// <summary>Requests that this app answers with data.</summary>
    Res,

    /// <summary>Messages this app subscribes to.</summary>
    SubMsg,

    /// <summary>Messages this app publishes (Broadcast).</summary>
    PublishType,
}
