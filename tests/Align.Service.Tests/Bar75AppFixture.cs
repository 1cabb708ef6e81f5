using System.Reflection;
using UC.Common;
using UC.Common.Pipe;

// The tests share one MainApp and one pipe client, and the console start runs the service's own pipe.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Align.Service.Tests;

/// <summary>
/// Starts Align.Service's MainApp in this process as it starts on a Bar75, with its pipe under a name of
/// its own. The model comes from the SKU that WMI reports on the device; there is no WMI here, so the
/// fixture sets that SKU.
/// </summary>
public sealed class Bar75AppFixture : IDisposable
{
    private readonly string m_defaultPipeName = PipeServer.PipeName;

    public Bar75AppFixture()
    {
        PipeServer.PipeName = "Align.Service.Tests." + Guid.NewGuid().ToString("N");
        typeof(SystemInformation).GetField("<SystemSKU>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic)!
            .SetValue(SystemInformation.Current, "MTRBAR75");
        MainApp.Instance.Start();
    }

    public void Dispose()
    {
        PipeServer.Instance.Stop();
        PipeServer.PipeName = m_defaultPipeName;
    }
}

[CollectionDefinition("Bar75")]
public class Bar75Collection : ICollectionFixture<Bar75AppFixture>
{
}
