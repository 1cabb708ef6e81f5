// Stand-in for Cvte.IO.LogInitInfo (the maker's logging library, not served by NuGet): the settings Log.Init takes.
namespace Cvte.IO;

public class LogInitInfo
{
    /// <summary>Folder that receives one log file per day.</summary>
    public string LogFolder { get; set; } = "";

    /// <summary>Also write every entry to the console.</summary>
    public bool IsUseConsoleLog { get; set; }
}
