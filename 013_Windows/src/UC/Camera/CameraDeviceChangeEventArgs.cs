/*
 * Carries the affected camera and whether it was added (true) or removed (false).
 */
using System;

namespace UC.Camera;

public class CameraDeviceChangeEventArgs : EventArgs
{
    public CameraDeviceChangeEventArgs(CameraDeviceInfo deviceInfo, bool isActived)
    {
        CameraDevice = deviceInfo;
        IsActived = isActived;
    }

    public CameraDeviceInfo CameraDevice { get; }

    public bool IsActived { get; }
}
