/*
 * Event data for VolumeChanged: which endpoint and flow changed, its master volume as a scalar,
 * and its mute state.
 */
using System;
using static Vanara.PInvoke.CoreAudio;

namespace UC.CoreAudio
{
    /// <summary>
    /// 音量变更事件参数
    /// </summary>
    public class VolumeChangedEventArgs : EventArgs
    {
        public VolumeChangedEventArgs(string endpointId, EDataFlow dataFlow, float volumeScalar, bool isMuted)
        {
            EndpointId = endpointId;
            DataFlow = dataFlow;
            VolumeScalar = volumeScalar;
            IsMuted = isMuted;
        }

        public string EndpointId { get; }

        public EDataFlow DataFlow { get; }

        /// <summary>
        /// Taken from the endpoint's master volume notification, in the 0 to 1 range that
        /// SetVolumeScalar also accepts.
        /// </summary>
        public float VolumeScalar { get; }

        public bool IsMuted { get; }
    }
}
