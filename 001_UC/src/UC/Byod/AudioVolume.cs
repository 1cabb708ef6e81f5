/*
 * Carries a mute flag, a volume and a sound mode as JSON fields named exactly like their
 * properties.
 */
using System.Text.Json.Serialization;

namespace UC.Byod
{
    public class AudioVolume
    {
        /// <summary>
        /// A new instance starts unmuted, with volume 0 and sound mode 0.
        /// </summary>
        [JsonPropertyName("IsMuted")]
        public bool IsMuted { get; set; } = false;

        [JsonPropertyName("Volume")]
        public int Volume { get; set; } = 0;

        [JsonPropertyName("SoundMode")]
        public int SoundMode { get; set; } = 0;
    }
}
