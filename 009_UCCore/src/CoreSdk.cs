/*
 * Stores the app id and token that DeviceManager's constructor reads once, when it tries to start
 * the Udi link.
 */
namespace UC.Core;

/// <summary>
/// Device service Sdk
/// </summary>
public static class CoreSdk
{
    internal static string UdiAppId { get; private set; } = string.Empty;

    internal static string UdiToken { get; private set; } = string.Empty;

    public static void SetUdiToken(string appId, string token)
    {
        // Both checks run before either value is stored, so a rejected call keeps the previous
        // pair.
        if (string.IsNullOrWhiteSpace(appId))
            throw new ArgumentException("AppId cannot be null or empty", nameof(appId));

        if (string.IsNullOrWhiteSpace(token))
            throw new ArgumentException("Token cannot be null or empty", nameof(token));

        UdiAppId = appId;
        UdiToken = token;
    }
}
