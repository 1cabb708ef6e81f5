/*
 * Collects a set of board properties over UDI and builds one BoardInfo from them. GetBoardInfo
 * awaits each helper in turn, so the total time is the sum of the requests. Each helper sends a
 * GET with a timeout, parses the JSON reply and reads its field. A helper that fails logs a
 * warning and returns null, so one failed property leaves only its own field null instead of
 * failing the whole record.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using UC.Common.Logging;
using UC.InfoCollection.Models;
using Win.Communication.UDI;

namespace UC.InfoCollection.InfoCollectionTools;

internal static class BoardInfoHelper
{
    /// <summary>
    /// Returns null only when an exception escapes the helpers, since they catch their own
    /// failures.
    /// </summary>
    public static async Task<BoardInfo?> GetBoardInfo()
    {
        try
        {
            var firmwareInfo = await GetFirmwareInfo();
            // The activation tuple's first item is the status and its second the expiration.
            var activationStatus = await GetMachineActivationStatus();
            var boardInfo = new BoardInfo
            {
                SerialNumber = await GetStringValue("/v1/device/sn/machine"),
                Flavor = await GetStringValue("/v1/system/flavor"),
                Mac = await GetStringValue("/v1/network/mac"),
                Model = await GetStringValue("/v1/system/model"),
                AndroidVersion = await GetStringValue("/v1/system/version"),
                AndroidCommitVersion = await GetStringValue("/v1/device/main/code/version"),
                FirmwareInfo = firmwareInfo,
                ActivationStatus = activationStatus.Item1,
                ActivationExpiration = activationStatus.Item2,
                TotalRunTime = await GetIntValue("/v1/system/total/run/time"),
            };
            return boardInfo;
        }
        catch (Exception ex)
        {
            Logger.Warn($"Failed to get board info. {ex}");
        }

        return null;
    }

    private static async Task<string?> GetStringValue(string path)
    {
        try
        {
            var node = JsonNode.Parse(await UdiCommunication.GetInstance().GetReqeustAsync(path, 3000));
            // A missing "value" key gives null, while a value of another JSON type makes GetValue
            // throw, which is logged and returned as null.
            return node?["value"]?.GetValue<string>();
        }
        catch (Exception ex)
        {
            Logger.Warn($"Failed to get string value from {path}: {ex}");
            return null;
        }
    }

    private static async Task<int?> GetIntValue(string path)
    {
        try
        {
            var node = JsonNode.Parse(await UdiCommunication.GetInstance().GetReqeustAsync(path, 3000));
            // A number that doesn't fit an int, such as 1.5, throws here and ends as null.
            return node?["value"]?.GetValue<int>();
        }
        catch (Exception ex)
        {
            Logger.Warn($"Failed to get int value from {path}: {ex}");
            return null;
        }
    }

    /// <summary>
    /// Both fields come from one reply, and each missing key is null on its own, but any throw
    /// nulls both.
    /// </summary>
    private static async Task<(bool? status, int? expiration)> GetMachineActivationStatus()
    {
        var path = "/v1/system/machine/activation/status";
        try
        {
            var node = JsonNode.Parse(await UdiCommunication.GetInstance().GetReqeustAsync(path, 3000));
            var status = node?["value"]?.GetValue<bool>();
            var expiration = node?["expiration"]?.GetValue<int>();
            return (status, expiration);
        }
        catch (Exception ex)
        {
            Logger.Warn($"Failed to get machine activation status from {path}: {ex}");
            return (null, null);
        }
    }

    private static async Task<IReadOnlyList<UdiFirmwareInfoData>?> GetFirmwareInfo()
    {
        try
        {
            // This request gets a timeout ten times that of the others. A missing "information"
            // key returns null, and a non-array value throws.
            var node = JsonNode.Parse(await UdiCommunication.GetInstance().GetReqeustAsync("/v1/ups/internal/information",30000))?["information"];
            // JSON nulls and entries that deserialize to null are dropped, so the list can be
            // shorter than the array. The camel-case policy lets camelCase keys fill the
            // properties.
            return node?.AsArray().OfType<JsonNode>().Select(x =>
                    JsonSerializer.Deserialize<UdiFirmwareInfoData?>(x.AsObject(), new JsonSerializerOptions(JsonSerializerOptions.Default)
                    {
                        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
                    })).OfType<UdiFirmwareInfoData>()
                .ToList();
        }
        catch (Exception ex)
        {
            Logger.Warn($"Failed to get firmware info: " + ex);
            return null;
        }
    }
}
