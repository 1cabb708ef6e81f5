/*
 * Event data telling whether the hotspot is available after a status change.
 */
using System;

namespace UC.Core.Sytazo.XBoard;

public class HotspotStatusChangedEventArgs : EventArgs
{
    public HotspotStatusChangedEventArgs(bool isAvailable)
    {
        this.IsAvailable = isAvailable;
    }

    public bool IsAvailable { get; }
}
