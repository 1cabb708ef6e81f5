using System.Text.Encodings.Web;
using System.Text.Json;

namespace Align.Tools.Core;

public static class CommonDefine
{
    /// <summary>
    /// Names as written (the replies use PascalCase, the notice service's messages camelCase), read
    /// in any case; non-ASCII text is kept readable.
    /// </summary>
    public static readonly JsonSerializerOptions JsonOptions = new()
    {
        PropertyNameCaseInsensitive = true,
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
    };

    /// <summary>
    /// Align.Tools runs in the user's session, so it logs under the user's local data.
    /// </summary>
    public static readonly string LogDirectory = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SOLLEVO", "AlignTools", "Logs");

    /// <summary>
    /// UDI credentials of Align.Tools (placeholders, like Align.Service's).
    /// </summary>
    public const string UdiToken = "YOUR_ALIGNTOOLS_TOKEN";

    public const string UdiAppId = "com.examplecorp.sollevo.aligntools";

    /// <summary>
    /// Published by Align.Service to end this program.
    /// </summary>
    public const string StopTopic = "/v1/aligntools/stop";
}
