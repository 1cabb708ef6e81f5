namespace UC.Common.Media;

/// <summary>A camera or audio endpoint as the device filters see it: its id and friendly name.</summary>
public record MediaDeviceInfo(string DeviceId, string Name);
