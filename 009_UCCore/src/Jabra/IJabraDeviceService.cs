/*
 * Contract for a Jabra device, addressed by device id: async get and set of properties, plus
 * synchronous zoom-latency and streaming queries.
 */
using System.Threading.Tasks;

namespace UC.Core.Jabra;

public interface IJabraDeviceService
{
    /// <summary>
    /// The nullable result means callers must handle a missing properties object.
    /// </summary>
    Task<JabraDeviceProperties?> GetJabraDevicePropertiesAsync(string deviceId);
    Task SetJabraDevicePropertiesAsync(string deviceId, JabraDeviceProperties properties);

    int GetJabraIntelligentZoomLatency(string deviceId);

    void SetJabraIntelligentZoomLatency(string deviceId, int latency);

    bool GetJabraCameraIsStreaming(string deviceId);
}
