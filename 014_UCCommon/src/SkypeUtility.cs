using Microsoft.Win32;

namespace UC.Common;

/// <summary>
/// The country of the room's Skype account. Align.Service reads it in that account's session and
/// stores it in HKLM, where the user-side apps read it back.
/// </summary>
public static class SkypeUtility
{
    private const string KeyPath = @"SOFTWARE\SOLLEVO\AlignSetting\Ingest";
    private const string ValueName = "SkypeCountry";

    /// <summary>The stored two-letter country code, or "" when none is stored.</summary>
    public static string GetSkypeCountry()
    {
        using var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
        using var key = baseKey.OpenSubKey(KeyPath);
        return key?.GetValue(ValueName) as string ?? "";
    }

    public static void SetSkypeCountry(string country)
    {
        using var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
        using var key = baseKey.CreateSubKey(KeyPath);
        key.SetValue(ValueName, country, RegistryValueKind.String);
    }
}
