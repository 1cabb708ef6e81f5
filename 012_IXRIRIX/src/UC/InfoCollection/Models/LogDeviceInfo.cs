/*
 * Positional record naming a device together with its HID path and type.
 */
namespace UC.InfoCollection.Models;

public record LogDeviceInfo(string Name, string HidPath, string Type);
