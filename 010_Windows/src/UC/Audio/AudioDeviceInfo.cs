/*
 * Describes one audio endpoint in AudioApi's list, whose dictionary key is EndpointId.
 */
namespace UC.Audio
{
    public class AudioDeviceInfo
    {
        public AudioDeviceInfo(string endpointId, string deviceId, string containerId, string name, UDataFlow dataFlow, bool isBuiltInAudioDevice, bool isDefaultAudioDevice)
        {
            this.EndpointId = endpointId;
            this.DeviceId = deviceId;
            this.ContainerId = containerId;
            this.Name = name;
            this.DataFlow = dataFlow;
            this.IsBuiltInAudioDevice = isBuiltInAudioDevice;
            this.IsDefaultAudioDevice = isDefaultAudioDevice;
        }

        public string EndpointId { get; init; }
        /// <summary>
        /// Starts empty and is set later from the device query by container ID, so it stays empty
        /// when that lookup fails.
        /// </summary>
        public string DeviceId { get; set; }
        public string ContainerId { get; set; }
        public string Name { get; init; }
        public UDataFlow DataFlow { get; init; }
        public bool IsBuiltInAudioDevice { get; init; }
        /// <summary>
        /// Changed in place when the multimedia-role default changes.
        /// </summary>
        public bool IsDefaultAudioDevice { get; set; }
    }
}
