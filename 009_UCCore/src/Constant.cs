/*
 * Shared compile-time constants: default SDK credentials and a retry limit of three attempts.
 */
namespace UC.Core;

internal static class Constant
{
    //================默认sdk 账号=============
    public const string UcSdkToken = "YOUR_UC_SDK_TOKEN";

    public const string UcSdkAppId = "YOUR_UC_SDK_APP_ID";

    //最大尝试次数
    public const int MaxAttempts = 3;
}
