/*
 * Contract for validating a device id; it returns no value.
 */
namespace UC.Core.Sytazo;

public interface IDeviceIdChecker
{
    void CheckDeviceIdValid(string deviceId);
}
