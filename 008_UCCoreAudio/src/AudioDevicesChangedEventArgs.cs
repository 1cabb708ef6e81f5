/*
 * Event data for DevicesChanged: the affected device, with IsActived true when it was added and
 * false when it was removed.
 */
using System;

namespace UC.CoreAudio
{
    /// <summary>
    /// 麦克风设备变更事件参数
    /// </summary>
    public class AudioDevicesChangedEventArgs : EventArgs
    {
        public AudioDevicesChangedEventArgs(AudioDeviceInfo deviceInfo, bool isActived)
        {
            AudioDevice = deviceInfo;
            IsActived = isActived;
        }

        public AudioDeviceInfo AudioDevice { get; }

        public bool IsActived { get; }
    }
}
