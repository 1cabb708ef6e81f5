namespace Align.Tools.Core;

public static class HexUtility
{
    /// <summary>
    /// Upper-case hex bytes separated by spaces, e.g. "55 BB CC 95".
    /// </summary>
    public static string ToHexString(ReadOnlySpan<byte> data)
    {
        return string.Join(' ', data.ToArray().Select(b => b.ToString("X2")));
    }
}
