using System.Text.Json.Nodes;
using UC.Common.Pipe;

namespace UC.Common;

/// <summary>
/// Starts a program in the logged-on user's session. The app asks Align.Service, which has the
/// rights to do it, over the pipe (topic <see cref="Topics.Process_LaunchApplication"/>).
/// </summary>
public static class ProcessLauncher
{
    /// <summary>True when the service started the program; throws when the service refuses the request.</summary>
    public static async Task<bool> LaunchApplicationAsync(string filePath, string? arguments, bool topMost, bool runAsAdmin)
    {
        var request = new PipeRequest(nameof(Topics.Process_LaunchApplication))
        {
            Data = new JsonObject
            {
                ["FilePath"] = filePath,
                ["Arguments"] = arguments ?? "",
                ["TopMost"] = topMost,
                ["RunAsAdmin"] = runAsAdmin,
            },
        };
        var response = await PipeClient.SendRequestAsync(request).ConfigureAwait(false);
        if (!response.Success)
        {
            throw new InvalidOperationException($"{request.Topic} failed: {response.Message}");
        }
        // The service answers {"Data": result}.
        return response.Data?["Data"]?.GetValue<bool>() ?? false;
    }
}
