using System.Management;
using Microsoft.Win32;
using UC.Common.Logging;
using Windows.Win32;

namespace UC.Common;

/// <summary>
/// The host computer's identity from WMI (SMBIOS), and the room models it is recognised as.
/// Values that cannot be read are empty, so every model flag is then false.
/// </summary>
public class SystemInformation
{
    private static readonly Lazy<SystemInformation> s_current = new(() => new SystemInformation());

    public static SystemInformation Current => s_current.Value;

    private SystemInformation()
    {
        try
        {
            using (var searcher = new ManagementObjectSearcher("SELECT Manufacturer, Model, SystemSKUNumber FROM Win32_ComputerSystem"))
            {
                foreach (var item in searcher.Get())
                {
                    SystemManufacturer = item["Manufacturer"] as string ?? "";
                    SystemModel = item["Model"] as string ?? "";
                    SystemSKU = item["SystemSKUNumber"] as string ?? "";
                }
            }
            using (var searcher = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_BIOS"))
            {
                foreach (var item in searcher.Get())
                {
                    SerialNumber = item["SerialNumber"] as string ?? "";
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"Read system information from WMI failed: {ex.Message}");
        }
    }

    public string SystemSKU { get; } = "";

    public string SystemModel { get; } = "";

    public string SystemManufacturer { get; } = "";

    public string SerialNumber { get; } = "";

    /// <summary>The interactive panel (v7).</summary>
    public bool IsElnebexIfp7 => SystemSKU.Contains("IFP7", StringComparison.OrdinalIgnoreCase);

    /// <summary>The MTR box with the DT1.0 console (i3).</summary>
    public bool IsElnebexBox3 => SystemSKU.Contains("MTRBOX3", StringComparison.OrdinalIgnoreCase);

    /// <summary>The MTR box with a DT1.2 console, TCP30T/TCP31T/TCP33T (i5).</summary>
    public bool IsElnebexBox5 => SystemSKU.Contains("MTRBOX5", StringComparison.OrdinalIgnoreCase);

    /// <summary>The MTR video bar with the MRC111T console (ms75a).</summary>
    public bool IsElnebexBar75 => SystemSKU.Contains("MTRBAR75", StringComparison.OrdinalIgnoreCase);

    /// <summary>Any of this maker's room computers.</summary>
    public bool IsElnebex => IsElnebexIfp7 || IsElnebexBox3 || IsElnebexBox5 || IsElnebexBar75
        || SystemManufacturer.Contains("ELNEBEX", StringComparison.OrdinalIgnoreCase);

    private const string TcpipParametersKey = @"SYSTEM\CurrentControlSet\Services\Tcpip\Parameters";

    /// <summary>Sets the computer's host name; it takes effect after the next restart.</summary>
    public static void SetHostname(string hostname)
    {
        if (!PInvoke.SetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNamePhysicalDnsHostname, hostname))
        {
            throw new System.ComponentModel.Win32Exception();
        }
    }

    /// <summary>The host name set to take effect after the next restart, or null when none is waiting.</summary>
    public static string? GetPendingHostname()
    {
        using var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
        using var key = baseKey.OpenSubKey(TcpipParametersKey);
        var pending = key?.GetValue("NV Hostname") as string;
        var active = key?.GetValue("Hostname") as string;
        return string.IsNullOrEmpty(pending) || string.Equals(pending, active, StringComparison.OrdinalIgnoreCase) ? null : pending;
    }
}
