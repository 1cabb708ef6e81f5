/*
 * Gathers three version strings into one McuVersionInfo. Two come from a device on serial port
 * COM1, which is sent a one-line JSON request and answers with a NUL-terminated JSON object. The
 * third comes from a 64-bit HKLM registry value. Each lookup logs its own failure and yields null,
 * so one missing value does not lose the others.
 */
using System.Text.Json.Nodes;
using Microsoft.Win32;
using RJCP.IO.Ports;
using UC.Common.Logging;
using UC.InfoCollection.Models;

namespace UC.InfoCollection.InfoCollectionTools;

public static class McuHelper
{
    public static async Task<McuVersionInfo?> GetMcuVersionInfo(CancellationToken cancelToken = default)
    {
        try
        {
            // The initializer runs in order, and each serial helper disposes its port before
            // returning, so the bootloader query can open COM1 again after the version query.
            return await Task.Run(() => new McuVersionInfo
            {
                McuVersion = GetMcuVersion(cancelToken),
                McuBootLoaderVersion = GetMcuBootLoaderVersion(cancelToken),
                Firmware6911Version = Get6911FirmwareVersion()
            }, cancelToken);
        }
        catch (Exception ex)
        {
            // Cancellation rethrown by the helpers also lands here, so the caller gets null rather
            // than an exception.
            Logger.Warn($"Failed to get MCU version info.{ex}");
            return null;
        }
    }

    private static string? GetMcuVersion(CancellationToken cancelToken)
    {
        try
        {
            cancelToken.ThrowIfCancellationRequested();

            using var port = new SerialPortStream("COM1", 115200);
            port.ReadTimeout = 1000;
            port.Open();
            port.Write("{\"method\":\"mcupgetversion\"}"u8);

            cancelToken.ThrowIfCancellationRequested();

            // ReadTo waits for a NUL byte, and a silent device trips the 1000 ms ReadTimeout into
            // the general catch. A reply that is not a JSON object, or has no "mcupversion" key,
            // gives null.
            return (JsonNode.Parse(port.ReadTo("\0")) as JsonObject)?["mcupversion"]?.GetValue<string>();
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception ex)
        {
            Logger.Warn($"Failed to get MCU version response.{ex}");
            return null;
        }
    }

    private static string? GetMcuBootLoaderVersion(CancellationToken cancelToken)
    {
        try
        {
            using var port = new SerialPortStream("COM1", 115200);

            cancelToken.ThrowIfCancellationRequested();
            port.ReadTimeout = 1000;
            port.Open();

            port.Write("{\"method\":\"mcupgetbootloaderversion\"}"u8);

            cancelToken.ThrowIfCancellationRequested();

            return (JsonNode.Parse(port.ReadTo("\0")) as JsonObject)?["bootloaderversion"]?.GetValue<string>();
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception ex)
        {
            Logger.Warn($"Failed to get MCU bootloader version response.{ex}");
            return null;
        }
    }

    public static string? Get6911FirmwareVersion()
    {
        string? read6911Version = null;

#pragma warning disable CA1416
        try
        {
            using var hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            using var key = hklm.OpenSubKey(@"SOFTWARE\SOLLEVO\AlignSetting\Lontium");
            // A key that exists but lacks the value yields the empty-string default, while a
            // missing key or a non-string value yields null.
            read6911Version = key?.GetValue("Lt6911FirmwareVersion", string.Empty) as string;
        }
        catch (Exception e)
        {
            Logger.Warn($"Failed to get 6911 firmware version: {e}");
        }
#pragma warning restore CA1416

        return read6911Version;
    }
}
