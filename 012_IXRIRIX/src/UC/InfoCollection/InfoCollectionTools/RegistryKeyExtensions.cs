/*
 * Reads a registry value as a string, or null when it is missing or not a string.
 */
using Microsoft.Win32;

namespace UC.InfoCollection.InfoCollectionTools;

internal static class RegistryKeyExtensions
{
    public static string? GetStringValue(this RegistryKey key, string name)
    {
        return key.GetValue(name) as string;
    }
}
