namespace Align.Tools.Interfase;

/// <summary>
/// A service that the Align.Tools host starts and stops.
/// </summary>
public interface IService
{
    string Name { get; }

    Task StartAsync();

    Task StopAsync();
}
