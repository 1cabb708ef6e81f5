using System.Globalization;
using System.Text.RegularExpressions;

namespace UC.Common;

public static partial class DevUtility
{
    [GeneratedRegex(@"VID_([0-9A-F]{4}).*?PID_([0-9A-F]{4})", RegexOptions.IgnoreCase)]
    private static partial Regex VidPidRegex();

    /// <summary>
    /// Reads the USB vendor and product id from a device instance id or interface path
    /// (<c>...VID_1FF7&amp;PID_0F75...</c>). Gives (0, 0) when the string holds no such pair.
    /// </summary>
    public static (ushort VendorId, ushort ProductId) ResolveVidAndPid(this string deviceIdOrPath)
    {
        var match = VidPidRegex().Match(deviceIdOrPath ?? "");
        if (!match.Success)
        {
            return (0, 0);
        }
        return (ushort.Parse(match.Groups[1].Value, NumberStyles.HexNumber),
                ushort.Parse(match.Groups[2].Value, NumberStyles.HexNumber));
    }
}
