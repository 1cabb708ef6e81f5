/*
 * Carries whether the hotspot is available when the share service raises HotspotStatusChanged.
 */
using System;

namespace Byod.Services.Share;

public class HotspotStatusChangedEventArgs : EventArgs
{
    public bool IsAvailable { get; }

    public HotspotStatusChangedEventArgs(bool isAvailable)
    {
        IsAvailable = isAvailable;
    }
}
