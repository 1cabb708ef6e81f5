using UC.Common;
using Windows.Devices.Enumeration;

namespace UC.Core.Sytazo;

/// <summary>
/// Base of the Sytazo device services: the HID interface lookups and value reads they share.
/// A lookup that finds nothing returns an empty string.
/// </summary>
internal abstract class SytazoDeviceServiceBase : UcDeviceServiceBase
{
    private const int HidLookupAttempts = 3;

    /// <summary>
    /// The UAC tool HID interface (MI_01) of the device with this VID/PID in the container.
    /// </summary>
    protected static Task<string> GetUacToolHidDevicePathInternalAsync(string containerId, ushort vendorId, ushort productId)
    {
        return FindHidDevicePathAsync(
            $"System.Devices.ContainerId:=\"{containerId}\" AND " +
            "System.Devices.InterfaceEnabled:=System.StructuredQueryType.Boolean#True AND " +
            $"System.Devices.InterfaceClassGuid:=\"{DeviceGuids.GUID_DEVINTERFACE_HID:B}\" AND " +
            $"System.Devices.DeviceInstanceId:~<\"HID\\VID_{vendorId:X4}&PID_{productId:X4}&MI_01\"");
    }

    /// <summary>
    /// The UVC HID interface of the device with this VID/PID in the container, by usage page
    /// (0xFF00 control, 0xFF01 file transfer).
    /// </summary>
    protected static Task<string> GetUvcHidDevicePathInternalAsync(string containerId, ushort vendorId, ushort productId, ushort usagePage)
    {
        return FindHidDevicePathAsync(
            "System.Devices.InterfaceEnabled:=System.StructuredQueryType.Boolean#True AND " +
            $"System.Devices.InterfaceClassGuid:=\"{DeviceGuids.GUID_DEVINTERFACE_HID:B}\" AND " +
            $"System.Devices.ContainerId:=\"{containerId}\" AND " +
            $"System.DeviceInterface.Hid.UsagePage:={usagePage} AND " +
            $"System.Devices.DeviceInstanceId:~<\"HID\\VID_{vendorId:X4}&PID_{productId:X4}\"");
    }

    /// <summary>
    /// Up to three attempts, one second apart; the first interface found wins.
    /// </summary>
    private static async Task<string> FindHidDevicePathAsync(string aqs)
    {
        for (var i = 0; i < HidLookupAttempts; i++)
        {
            try
            {
                var devices = await DeviceInformation.FindAllAsync(aqs, null, DeviceInformationKind.DeviceInterface);
                var path = devices.FirstOrDefault()?.Id;
                if (!string.IsNullOrWhiteSpace(path))
                {
                    return path;
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Get hid device path failed, aqs: {aqs}, ex: {ex}");
            }

            if (i < HidLookupAttempts - 1)
            {
                await Task.Delay(1000);
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Reads one value over a HID path with up to retryCount attempts; failures are logged and
    /// give an empty string, as does an empty path.
    /// </summary>
    protected async Task<string> GetValueByHidPathAsync(Func<string, Task<string>> getter, string hidPath, string deviceName, string valueName, int retryCount)
    {
        if (string.IsNullOrWhiteSpace(hidPath))
        {
            return string.Empty;
        }

        for (var i = 0; i < Math.Max(1, retryCount); i++)
        {
            try
            {
                return await getter(hidPath);
            }
            catch (Exception ex)
            {
                Logger.Error($"{deviceName}(`{hidPath}`) get {valueName} error: {ex}");
            }
        }

        return string.Empty;
    }
}
