using Win.Communication.UDI;

namespace Align.Tools.Interfase;

/// <summary>
/// A service that serves UDI topics: the host registers its topics and monitored notifies on the
/// UDI link, then lets it subscribe.
/// </summary>
public interface IUdiServerInterface
{
    void StartUdiCommunication();

    void StopUdiCommunication();

    List<RegisterApiInfo> GetRegisterApis();

    List<string> GetMonitorApis();
}
