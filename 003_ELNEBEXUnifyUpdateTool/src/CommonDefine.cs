namespace ELNEBEXUnifyUpdateTool;
using System;
using System.Collections.Generic;
using System.IO;
using ELNEBEXUnifyUpdateTool.Logger;

public static class CommonDefine
{
    public const string Publisher = "SOLLEVO";

    /// <summary>
    /// All paths sit under the machine-wide common application data folder, so every user account
    /// shares the same logs and downloads.
    /// </summary>
    public static readonly string ApplicationDataDir = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
        Publisher,
        "ELNEBEXUnifyUpdateTool");

    public static readonly string LogDirectory = Path.Combine(ApplicationDataDir, "Logs");

    public static readonly string DownloadDirectory = Path.Combine(ApplicationDataDir, "Downloads");

    /// <summary>
    /// AppKey to OTA Key mapping dictionary
    /// </summary>
    public static readonly Dictionary<string, string> AppKeyToOtaKeyMap = new Dictionary<string, string>
    {
        { "5b8d881c-28de-412f-b9cf-a1a77d6ae7a4", "<OTA_KEY>" }
    };

    /// <summary>
    /// timeout, 90 min
    /// </summary>
    public static readonly int TimeOut = 90 * 60 * 1_000;

    /// <summary>
    /// Minimum upgrade duration.
    /// If the upgrade process finishes before this interval, it will wait
    /// until the minimum duration is reached before exiting.
    /// Units: milliseconds
    /// </summary>
    public static readonly int MinUpgradeDuration = 20 * 60 * 1_000;

    /// <summary>
    /// Find Ota Key by AppKey
    /// </summary>
    /// <param name="appKey">AppKey</param>
    /// <returns>OTA Key, Null if not found</returns>
    public static string? GetOtaKeyByAppKey(string appKey)
    {
        // Null, empty or whitespace-only keys return null without touching the map.
        if (string.IsNullOrWhiteSpace(appKey))
        {
            return null;
        }

        // The key is lowercased before lookup and the map uses ordinal comparison, so map keys
        // must be stored in lowercase or they will never match.
        AppKeyToOtaKeyMap.TryGetValue(appKey.ToLower(), out string? value);
        return value;
    }
}
