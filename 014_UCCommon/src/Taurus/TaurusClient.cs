using System.Runtime.InteropServices;
using Taurus.NET;
using UC.Common.Logging;

namespace UC.Common.Taurus;

/// <summary>
/// This computer as a controller of the network audio devices (the MC33C extension microphone)
/// through the native Taurus SDK (Taurus.NET): discovery, custom string commands and file push.
/// Commands are plain text, passed by the callers; a query <c>KEY=?</c> is answered <c>KEY=value</c>.
/// No command for the serial number or OTA key and no device file for the log are known: those stay
/// empty and the log export is not supported.
/// </summary>
public sealed class TaurusClient
{
    /// <summary>A device found on the network.</summary>
    public record TaurusDevice(string Uuid, string Address, string Name, string Version, string Cpu);

    /// <summary>What a device reports about itself beyond its discovery record.</summary>
    public record TaurusNetworkDevice(string SerialNumber, string FirmwareVersion, string OtaKey, string Cpu);

    public static TaurusClient Instance { get; } = new();

    private readonly object m_lock = new();
    private readonly Dictionary<string, TaurusDevice> m_devices = [];
    // The SDK calls back through these, so they live as long as the client.
    private readonly TaurusOnDeviceEvent m_onDeviceAdd;
    private readonly TaurusOnDeviceEvent m_onDeviceRemove;
    private readonly TaurusOnLog m_onLog;
    private readonly TaurusOnReceiveDeviceUpgradeProgress m_onUpgradeProgress;
    private nint m_controller;

    private TaurusClient()
    {
        m_onDeviceAdd = (_, uuid, address, _, version, _, name, _, cpu, _) => OnDevice(true, new TaurusDevice(uuid, address, name, version, cpu));
        m_onDeviceRemove = (_, uuid, address, _, version, _, name, _, cpu, _) => OnDevice(false, new TaurusDevice(uuid, address, name, version, cpu));
        m_onLog = (_, message) => Logger.Debug($"Taurus: {message}");
        m_onUpgradeProgress = (_, address, progress) =>
        {
            Logger.Info($"Taurus upgrade progress, address: {address}, progress: {progress}");
            return 0;
        };
    }

    public event EventHandler<TaurusDevice>? OnDeviceAdd;

    public event EventHandler<TaurusDevice>? OnDeviceRemove;

    /// <summary>
    /// Starts the SDK engine and the controller; does nothing when already started. A failure (no SDK, an engine
    /// error) is logged and leaves the client unstarted, so its caller (a device service being built) goes on.
    /// </summary>
    public void Start()
    {
        lock (m_lock)
        {
            if (m_controller != 0)
            {
                return;
            }
            try
            {
                var config = new TaurusEngineConfiguration { EnableBeingControlled = false };
                Check(PInvoke.Taurus_Initialize(ref config), "Initialize");
                var engineCallbacks = new TaurusEngineCallbacks { OnDeviceAdd = m_onDeviceAdd, OnDeviceRemove = m_onDeviceRemove, OnLog = m_onLog };
                Check(PInvoke.Taurus_SetEngineCallbacks(ref engineCallbacks), "SetEngineCallbacks");
                var controllerCallbacks = new TaurusControllerCallbacks { OnReceiveDeviceUpgradeProgress = m_onUpgradeProgress };
                Check(PInvoke.Taurus_SetControllerCallbacks(ref controllerCallbacks), "SetControllerCallbacks");
                Check(PInvoke.Taurus_Controller_Create(out var controller), "Controller_Create");
                m_controller = controller;
            }
            catch (Exception ex)
            {
                Logger.Error($"Taurus client start failed: {ex}");
                return;
            }
        }
        Logger.Info("Taurus client started");
    }

    /// <summary>The devices found so far.</summary>
    public IEnumerable<TaurusDevice> GetDeviceList()
    {
        lock (m_lock)
        {
            return [.. m_devices.Values];
        }
    }

    /// <summary>Sends a command; with <paramref name="respond"/> the device's answer, else the SDK's result.</summary>
    public string SendCustomerString(string address, string command, bool respond = false)
    {
        var result = PInvoke.Taurus_Controller_SendCustomerString(Controller, address, command, out var response);
        var text = TakeString(response);
        Check(result, $"SendCustomerString {command} to {address}");
        return respond ? text : result.ToString();
    }

    /// <summary>Pushes a file to the device under <paramref name="key"/>, with its MD5 as the value.</summary>
    public void SendDeviceFile(string address, string key, string md5, string filePath, TaurusFileType fileType)
        => Check(PInvoke.Taurus_Controller_SendDeviceFile(Controller, address, key, md5, filePath, (int)fileType), $"SendDeviceFile {filePath} to {address}");

    /// <summary>Tells the device to start (or stop) installing the pushed upgrade.</summary>
    public void SetDeviceUpgrade(string address, bool start)
        => Check(PInvoke.Taurus_Controller_SetDeviceUpgrade(Controller, address, start), $"SetDeviceUpgrade {start} on {address}");

    /// <summary>
    /// Version and CPU come from discovery; serial number and OTA key stay empty (no command for them is known,
    /// so the MC33C shows no serial number and offers no online upgrade).
    /// </summary>
    public Task<TaurusNetworkDevice> GetDeviceExtensionInfoAsync(string address)
    {
        TaurusDevice? device;
        lock (m_lock)
        {
            device = m_devices.Values.FirstOrDefault(d => d.Address == address);
        }
        return Task.FromResult(new TaurusNetworkDevice("", device?.Version ?? "", "", device?.Cpu ?? ""));
    }

    /// <summary>No device file for the log is known: fails as the MC33C's unsupported log sources do.</summary>
    public Task ExportDeviceLogAsync(string address, string logPath, IProgress<double>? progress, CancellationToken cancellationToken)
        => throw new NotSupportedException($"The Taurus device `{address}` does not support log export");

    private nint Controller => m_controller != 0 ? m_controller : throw new InvalidOperationException("Taurus client not started");

    private void OnDevice(bool added, TaurusDevice device)
    {
        lock (m_lock)
        {
            if (added)
            {
                m_devices[device.Uuid] = device;
            }
            else
            {
                m_devices.Remove(device.Uuid);
            }
        }
        (added ? OnDeviceAdd : OnDeviceRemove)?.Invoke(this, device);
    }

    private static string TakeString(nint text)
    {
        if (text == 0)
        {
            return "";
        }
        var value = Marshal.PtrToStringAnsi(text) ?? "";
        PInvoke.Taurus_FreeString(text);
        return value;
    }

    private static void Check(TaurusResult result, string what)
    {
        if (result < TaurusResult.Ok)
        {
            throw new IOException($"Taurus {what} failed: {result}");
        }
    }
}
