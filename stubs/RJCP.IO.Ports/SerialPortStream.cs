// Stand-in for RJCP.IO.Ports (SerialPortStream), which NuGet does not serve here. It hands every call
// on to System.IO.Ports.SerialPort; only the members the callers use (012 McuHelper) are here.

using System.IO.Ports;

namespace RJCP.IO.Ports;

public class SerialPortStream : IDisposable
{
    private readonly SerialPort _port;

    public SerialPortStream(string port, int baud)
    {
        _port = new SerialPort(port, baud);
    }

    /// <summary>
    /// Read timeout in milliseconds.
    /// </summary>
    public int ReadTimeout
    {
        get => _port.ReadTimeout;
        set => _port.ReadTimeout = value;
    }

    public void Open() => _port.Open();

    public void Write(ReadOnlySpan<byte> buffer) => _port.BaseStream.Write(buffer);

    /// <summary>
    /// Reads up to the given text and returns what came before it.
    /// </summary>
    public string ReadTo(string text) => _port.ReadTo(text);

    public void Dispose() => _port.Dispose();
}
