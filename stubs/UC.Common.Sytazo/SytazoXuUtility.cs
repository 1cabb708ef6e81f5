// Stand-in for UC.Common.Sytazo.SytazoXuUtility, the UVC extension-unit (XU) access of the Sytazo cameras (device
// protocol not here). No protocol bytes: a property read returns what was last written to the same node, control and
// extension unit of that device path (empty before), and the other calls use the path's SytazoDeviceState.
namespace UC.Common.Sytazo;

public static class SytazoXuUtility
{
    public static Task<ReadOnlyMemory<byte>> GetPropertyAsync(string path, uint nodeId, XuPropertyCommand command, Guid extensionCode) =>
        Task.FromResult(SytazoDeviceState.Of(path).Get(Key(nodeId, command, extensionCode), ReadOnlyMemory<byte>.Empty));

    public static Task SetPropertyAsync(string path, uint nodeId, XuPropertyCommand command, ReadOnlyMemory<byte> data, Guid extensionCode)
    {
        SytazoDeviceState.Of(path).Set(Key(nodeId, command, extensionCode), new ReadOnlyMemory<byte>(data.ToArray()));
        return Task.CompletedTask;
    }

    public static Task<string> GetVersionAsync(string path, uint nodeId) => Task.FromResult(SytazoDeviceState.Of(path).Version);

    public static Task<string> GetOtaKeyAsync(string path, uint nodeId) => Task.FromResult(SytazoDeviceState.Of(path).OtaKey);

    public static Task<int> GetAiModeAsync(string path, uint nodeId) => Task.FromResult(SytazoDeviceState.Of(path).Get("AiMode", 0));

    public static Task SetAiModeAsync(string path, uint nodeId, int mode)
    {
        SytazoDeviceState.Of(path).Set("AiMode", mode);
        return Task.CompletedTask;
    }

    /// <summary>Moves the tracked target: 0 to the left, 1 to the right.</summary>
    public static Task AdjustTracingTargetAsync(string path, uint nodeId, int direction)
    {
        SytazoDeviceState.Of(path).Record($"tracing target {(direction == 0 ? "left" : "right")}");
        return Task.CompletedTask;
    }

    private static string Key(uint nodeId, XuPropertyCommand command, Guid extensionCode) => $"Xu.{extensionCode:B}.{nodeId}.{command}";
}
