namespace UC.Common.Media.DeviceFilters;

/// <summary>
/// A list of devices that BYOD does not offer. An entry matches a device when the device's id
/// contains the entry's id, or its name contains the entry's name (either part may be empty;
/// case is ignored).
/// </summary>
internal static class BlacklistFilter
{
    public static bool Contains(IEnumerable<MediaDeviceInfo> entries, MediaDeviceInfo device)
        => entries.Any(entry =>
            (entry.DeviceId.Length > 0 && (device.DeviceId ?? "").Contains(entry.DeviceId, StringComparison.OrdinalIgnoreCase)) ||
            (entry.Name.Length > 0 && (device.Name ?? "").Contains(entry.Name, StringComparison.OrdinalIgnoreCase)));
}

/// <summary>Microphones that cannot be shared: software (virtual) capture endpoints.</summary>
public static class AudioBlacklistFilter
{
    private static readonly MediaDeviceInfo[] Entries =
    [
        new("", "Virtual"),
        new("", "Microsoft Teams Audio"),
        new("", "Steam Streaming"),
    ];

    public static bool Contains(MediaDeviceInfo device) => BlacklistFilter.Contains(Entries, device);
}

/// <summary>Cameras that cannot be shared: software (virtual) cameras.</summary>
public static class CameraBlacklistFilter
{
    private static readonly MediaDeviceInfo[] Entries =
    [
        new("", "Virtual"),
    ];

    public static bool Contains(MediaDeviceInfo device) => BlacklistFilter.Contains(Entries, device);
}
