namespace UC.Core;

/// <summary>
/// The load order of a device service (UcDeviceServiceAttribute.Order); lower values load first.
/// </summary>
public enum UcDeviceServicePriority
{
    Default = 0
}
