namespace Align.Tools.Core;

/// <summary>
/// The devices Align.Tools serves (DT12PA, DT12PD) share the maker's USB vendor id.
/// </summary>
public static class SytazoAligntoolsDevice
{
    public const ushort VendorId = 0x1FF7;
}
