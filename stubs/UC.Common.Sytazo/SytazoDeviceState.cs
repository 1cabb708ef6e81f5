// Stand-in for the Sytazo devices behind the UC.Common.Sytazo HID and UVC-XU utilities (the devices and their
// protocol are not here). One small in-memory state per device path, made on first use: each setter's value is
// what the matching getter returns, presets are kept, uploads and upgrades read the file and report progress to the
// end, a log export writes the device's own log (the operations it received). What the utilities cannot set
// (version, OTA key, serial number, capabilities, ...) starts empty and can be set here.
using System.Collections.Concurrent;
using System.Text;
using UC.Model.Sytazo;

namespace UC.Common.Sytazo;

public sealed class SytazoDeviceState
{
    private static readonly ConcurrentDictionary<string, SytazoDeviceState> s_states = new(StringComparer.OrdinalIgnoreCase);

    // Raw requests that change what another request reads, paired as their callers use them (009
    // Rv1126DeviceService, 002 AirplayVerifyCodeService): the request, the request that reads the value, and the
    // value it then reads (null: the request's payload).
    private static readonly Dictionary<(byte, byte), ((byte, byte) Read, byte[]? Value)> s_writes = new()
    {
        [(0x95, 0x05)] = ((0x95, 0x01), null),   // hotspot SSID
        [(0x95, 0x07)] = ((0x95, 0x03), null),   // hotspot password
        [(0x95, 0x0D)] = ((0x95, 0x11), [1]),    // hotspot on
        [(0x95, 0x0B)] = ((0x95, 0x11), [0]),    // hotspot off
        [(0x95, 0x1E)] = ((0x95, 0x22), [0]),    // connection verification on (0 = enabled)
        [(0x95, 0x1F)] = ((0x95, 0x22), [1]),    // connection verification off
        [(0x95, 0x1A)] = ((0x95, 0x1C), null),   // dongle accelerate (0 = on, 1 = off)
    };

    private readonly ConcurrentDictionary<string, object> m_values = new();
    private readonly ConcurrentDictionary<(byte, byte), byte[]> m_reports = new();
    private readonly ConcurrentDictionary<byte, (int Pan, int Tilt, int Zoom)> m_presets = new();
    private readonly ConcurrentDictionary<int, int> m_extensionUpgrades = new();
    private readonly ConcurrentQueue<string> m_log = new();

    private SytazoDeviceState()
    {
    }

    public string Version { get; set; } = "";

    public string OtaKey { get; set; } = "";

    public string SerialNumber { get; set; } = "";

    public SytazoCameraCapabilities Capabilities { get; set; }

    public bool IsPtzSupported { get; set; }

    public bool IsCameraStreaming { get; set; }

    /// <summary>The extension devices the audio host reports, as GetExtensionDeviceAsync returns them.</summary>
    public string ExtensionDevices { get; set; } = "";

    public IReadOnlyCollection<VideoFenceFaceInfo> FacePositions { get; set; } = [];

    public IReadOnlyCollection<VideoFenceProjectionInfo> AreaProjections { get; set; } = [];

    public static SytazoDeviceState Of(string path) => s_states.GetOrAdd(path, _ => new SytazoDeviceState());

    /// <summary>Sets what a raw request (command, sub-command) answers.</summary>
    public void SetReport(byte command, byte subCommand, byte[] data) => m_reports[(command, subCommand)] = data;

    internal T Get<T>(string name, T defaultValue) => m_values.TryGetValue(name, out var value) ? (T)value : defaultValue;

    internal void Set<T>(string name, T value) where T : notnull
    {
        m_values[name] = value;
        Record($"{name} = {value}");
    }

    internal void Record(string entry) => m_log.Enqueue($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {entry}");

    internal ReadOnlyMemory<byte> Request(byte command, byte subCommand, byte[]? payload)
    {
        Record($"request {command:X2} {subCommand:X2} {(payload == null ? "" : Convert.ToHexString(payload))}");
        if (s_writes.TryGetValue((command, subCommand), out var write))
        {
            m_reports[write.Read] = write.Value ?? payload ?? [];
        }
        else if (payload != null)
        {
            m_reports[(command, subCommand)] = payload;
        }

        return m_reports.TryGetValue((command, subCommand), out var data) ? data : ReadOnlyMemory<byte>.Empty;
    }

    internal void SavePreset(byte preset) =>
        m_presets[preset] = (Get("Pan", 0), Get("Tilt", 0), Get("Zoom", 0));

    internal void InvokePreset(byte preset)
    {
        if (m_presets.TryGetValue(preset, out var position))
        {
            Set("Pan", position.Pan);
            Set("Tilt", position.Tilt);
            Set("Zoom", position.Zoom);
        }
    }

    internal void DeletePreset(byte preset) => m_presets.TryRemove(preset, out _);

    /// <summary>Sends a file to the device in chunks, reporting the share sent.</summary>
    internal async Task SendFileAsync(string file, string remotePath, IProgress<double>? progress)
    {
        var data = await File.ReadAllBytesAsync(file);
        const int chunk = 64 * 1024;
        for (var sent = 0; sent < data.Length; sent += chunk)
        {
            progress?.Report((double)sent / data.Length);
            await Task.Yield();
        }

        Record($"file {remotePath} ({data.Length} bytes)");
        progress?.Report(1.0);
    }

    internal async Task ExportLogAsync(string outFile, IProgress<double>? progress, int startProgress)
    {
        progress?.Report(startProgress / 100d);
        Record($"export log to {outFile}");
        await File.WriteAllLinesAsync(outFile, m_log, Encoding.UTF8);
        progress?.Report(1.0);
    }

    internal void StartExtensionUpgrade(int index)
    {
        m_extensionUpgrades[index] = 0;
        Record($"extension {index} upgrade");
    }

    /// <summary>Null before an upgrade; then 0 and 25 more on each read, up to 100.</summary>
    internal int? ReadExtensionUpgradeProgress(int index)
    {
        if (!m_extensionUpgrades.TryGetValue(index, out var value))
        {
            return null;
        }

        m_extensionUpgrades[index] = Math.Min(100, value + 25);
        return value;
    }

    internal void RebootExtension(int index)
    {
        m_extensionUpgrades.TryRemove(index, out _);
        Record($"extension {index} reboot");
    }
}
