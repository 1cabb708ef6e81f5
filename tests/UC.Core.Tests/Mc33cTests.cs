using System.Reflection;
using UC.Common.Sytazo;
using UC.Core.Sytazo.ExtensionMic;
using UC.Model;

namespace UC.Core.Tests;

public class Mc33cTests
{
    [Fact]
    public async Task ExtensionDevicesReportedByTheHostAreListedBySerial()
    {
        var service = MC33CDeviceService.Instance;
        const string hostPath = @"\\?\hid#vid_1ff7&pid_0479&mi_00&col01#test";
        // One supported entry, then: an unsupported name, a bad index, and an entry without a serial.
        SytazoDeviceState.Of(hostPath).ExtensionDevices =
            "{0,MC33C,cpu0,SN001,1.0.2,,10.0.0.2,ota-1}{1,NT6000,cpu1,SN002,2.0}{x,MC33C,cpu,SN003,1.0}{2,MC33C,cpu2, }";
        var arrivals = new List<string>();
        service.DeviceChanged += (_, e) => { if (e.ChangeType == UcChangeType.Arrival) lock (arrivals) arrivals.Add(e.DeviceToken); };

        var refresh = typeof(MC33CDeviceService).GetMethod("RefreshExtendDevicesAsync", BindingFlags.Instance | BindingFlags.NonPublic)!;
        await (Task)refresh.Invoke(service, [hostPath, false, CancellationToken.None])!;

        var device = Assert.Single(service.GetDeviceInfos());
        Assert.Equal(("mc33cdevice-SN001", UcDeviceModel.MC33C, "1.0.2"), (device.DeviceId, device.DeviceModel, device.FirmwareVersion));
        Assert.Equal(["mc33cdevice-SN001"], arrivals);
        var firmware = Assert.Single(await service.GetFirmwareInfosAsync(device.DeviceId));
        Assert.Equal(("ota-1", UcFirmwareType.Audio), (firmware.OtaKey, firmware.FirmwareType));
        Assert.Equal("SN001", await service.GetSerialNumberAsync(device.DeviceId));
    }
}
