/*
 * Asks the update server whether a newer build exists for a given key, version and platform.
 * CheckUpdateAsync validates its inputs, takes the device MAC from NetworkUtil and builds a GET
 * query. It fetches the query through HttpUtil and parses the body with UpdateInfo.FromJson. A
 * missing input, missing MAC, empty response, parse failure or exception is logged and becomes
 * null, so callers need only a null check.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;
using ELNEBEXUnifyUpdateTool.Dto;
using ELNEBEXUnifyUpdateTool.Logger;

namespace ELNEBEXUnifyUpdateTool.Util;

public static class OtaUtil
{
    private const string OTA_HOST = "https://updates.example";

    /// <summary>
    /// The setting ELNEBEX_OTA_HOST (environment) points the checks at another server, such as a
    /// local one.
    /// </summary>
    private static string OtaHost => Environment.GetEnvironmentVariable("ELNEBEX_OTA_HOST") ?? OTA_HOST;

    /// <summary>
    /// 异步检查OTA更新（使用HttpUtil工具类）
    /// </summary>
    public static async Task<UpdateInfo?> CheckUpdateAsync(string otaKey, string version, string platform = "android_rom")
    {
        // Key and version are required. An empty or whitespace value returns null before any
        // network work.
        if (string.IsNullOrWhiteSpace(otaKey))
        {
            Logger.Logger.Error("OtaKey cannot be empty");
            return null;
        }

        if (string.IsNullOrWhiteSpace(version))
        {
            Logger.Logger.Error("Version cannot be empty");
            return null;
        }

        try
        {
            // 获取设备MAC地址
            var deviceMac = NetworkUtil.GetPhysicalMacAddress();
            // Without a device MAC no request is sent.
            if (string.IsNullOrWhiteSpace(deviceMac))
            {
                Logger.Logger.Error("Failed to get device MAC address");
                return null;
            }
            // 构建URL
            var url = $"{OtaHost}/api/v1/update?" +
                      $"appKey={Uri.EscapeDataString(otaKey)}&" +
                      $"versionCode={Uri.EscapeDataString(version)}&" +
                      $"platform={Uri.EscapeDataString(platform)}&" +
                      $"deviceMac={Uri.EscapeDataString(deviceMac)}";

            Logger.Logger.Info(
                $"Checking OTA update: OtaKey={otaKey}, Version={version}, Platform={platform}, DeviceMac={deviceMac}");
            Logger.Logger.Info($"OTA URL: {url}");

            // 使用HttpUtil工具类发送请求
            var jsonResponse = await HttpUtil.GetStringAsync(url);
            if (string.IsNullOrWhiteSpace(jsonResponse))
            {
                Logger.Logger.Error("Failed to get OTA response");
                return null;
            }

            Logger.Logger.Info("OTA response: " + jsonResponse);
            // 解析响应
            var otaResponse = UpdateInfo.FromJson(jsonResponse);
            if (otaResponse == null)
            {
                Logger.Logger.Error("Failed to parse OTA response");
                return null;
            }

            Logger.Logger.Info($"OTA check result: {otaResponse}");
            return otaResponse;
        }
        catch (Exception ex)
        {
            Logger.Logger.Error($"OTA check error: {ex.Message}");
            return null;
        }
    }
}
