/*
 * Describes one audio endpoint, settable only at construction or init. It holds the endpoint id, a
 * separately resolved hardware device id, the display name, the render or capture flow, and a
 * built-in flag.
 */
using static Vanara.PInvoke.CoreAudio;

namespace UC.CoreAudio
{
    /// <summary>
    /// 麦克风信息
    /// </summary>
    public class AudioDeviceInfo
    {
        public AudioDeviceInfo(string endpointId, string deviceId, string name, EDataFlow dataFlow, bool isBuiltInAudioDevice)
        {
            EndpointId = endpointId;
            DeviceId = deviceId;
            Name = name;
            DataFlow = dataFlow;
            IsBuiltInAudioDevice = isBuiltInAudioDevice;
        }

        public string EndpointId { get; init; }

        /// <summary>
        /// Empty when the hardware id lookup in CoreAudioApi fails.
        /// </summary>
        public string DeviceId { get; init; }

        public string Name { get; init; }

        public EDataFlow DataFlow { get; init; }

        public bool IsBuiltInAudioDevice { get; init; }
    }
}
