/*
 * Async per-device operations keyed by device id: reset logs, read a PIN code, set the Miracast
 * host name.
 */
using System.Threading.Tasks;

namespace UC.Core.Sytazo.Console;

public interface IRv1126DeviceService
{
    Task ResetLogAsync(string deviceId);

    Task<string> GetPinCodeAsync(string deviceId);
    Task SetMiracastHostNameAsync(string deviceId, string hostName);
}
