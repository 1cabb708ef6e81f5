/*
 * Reports a changed audio endpoint; IsActived is true when it became active and false when it was
 * removed.
 */
using System;

namespace UC.Audio
{
    public class AudioDeviceChangeEventArgs : EventArgs
    {
        public AudioDeviceChangeEventArgs(AudioDeviceInfo deviceInfo, bool isActived)
        {
            this.AudioDevice = deviceInfo;
            this.IsActived = isActived;
        }

        public AudioDeviceInfo AudioDevice { get; }

        public bool IsActived { get; }
    }
}
