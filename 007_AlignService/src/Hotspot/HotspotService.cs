/*
 * Applies two hotspot settings when the service starts, each on its own background task with no
 * order between them. One task sets hotspot client isolation from a registry value under HKLM. The
 * other matches the 5 GHz access point's country code to the system region through a UDI GET and
 * POST, but only for the "Skype" session user. Both catch and log every exception, so a failure in
 * either never reaches the caller. Stop only logs and does not wait for or cancel these tasks.
 */
using System;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Cvte.IO;
using Microsoft.Win32;
using UC.Common;
using UC.Common.Hotspot;
using Win.Communication.UDI;

namespace Align.Service.Hotspot
{
    public class HotspotService : IAlignService
    {
        public static readonly HotspotService Instance = new HotspotService();

        private HotspotService()
        {
        }

        /// <summary>
        /// Isolation is disabled only when DisableIsolation is exactly the integer 1; a missing key
        /// or value, or any other number such as 0 or 2, enables it.
        /// </summary>
        private async Task InitHotspotIsolationAsync()
        {
            try
            {
                // The 64-bit view avoids WOW6432Node redirection when the process runs as 32-bit.
                using (var hklmKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine,
                           RegistryView.Registry64))
                {
                    using (var regKey = hklmKey.OpenSubKey("SOFTWARE\\SOLLEVO\\AlignSetting\\Hotspot"))
                    {
                        // The "as int?" cast yields null for a string value, so a REG_SZ "1" takes
                        // the enable branch.
                        if ((regKey?.GetValue("DisableIsolation") as int?) == 1)
                        {
                            Log.Info("Init disable hotspot isolation");
                            await IsolationHelper.EnableIsolationAsync(false);
                            Log.Info("Init disable hotspot isolation success");
                        }
                        else
                        {
                            Log.Info("Init enable hotspot isolation");
                            await IsolationHelper.EnableIsolationAsync(true);
                            Log.Info("Init enable hotspot isolation success");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error($"Init hotspot isolation error: {e}");
            }
        }

        private async Task ModifyAPCountryCodeAsync()
        {
            try
            {
                // 仅当 Windows 当前用户为 Skype 账户时生效
                if (!string.Equals(SessionHelper.GetCurrentActiveUserName(), "Skype", StringComparison.OrdinalIgnoreCase))
                {
                    Log.Info("[APTOOL]Current user is not skype account, skip modify ap country code");
                    return;
                }

                // 获取当前系统国家代码
                var regionInfo = System.Globalization.RegionInfo.CurrentRegion;
                // For example, a culture of en-US gives "US".
                var currentCountry = regionInfo.TwoLetterISORegionName;
                Log.Info($"[APTOOL]Current country code: {currentCountry}");

                // GET 5GHz AP 配置
                var getPath = "/v1/network/hotspot/5g/config?fields=country";
                var getBody = await UdiCommunication.GetInstance().GetReqeustAsync(getPath);
                Log.Info($"[APTOOL]Get ap config, body: {getBody}");
                // An empty or malformed body makes Parse throw, which the catch below logs; a null
                // result comes only from the literal JSON null.
                var json = JsonNode.Parse(getBody);
                if (json == null)
                {
                    Log.Error("[APTOOL]Get ap config parse json error");
                    return;
                }
                
                // A missing field gives null; a non-string value such as a number makes GetValue
                // throw into the catch.
                var apCountry = json["country"]?.GetValue<string>();
                if (string.IsNullOrEmpty(apCountry))
                {
                    Log.Error("[APTOOL]Country field not found in response");
                    return;
                }
                
                // 判断是否需要修改
                if (string.Equals(apCountry, currentCountry, StringComparison.OrdinalIgnoreCase))
                {
                    Log.Info("[APTOOL]Country code is already setted");
                    return;
                }
                
                // POST 更新 AP 的国家代码
                var postPath = "/v1/network/hotspot/5g/config";
                // With region "US" this produces {"country":"US"}.
                var body = new JsonObject
                {
                    ["country"] = currentCountry
                }.ToJsonString();
                // The response body is only logged, so the success message follows any POST that
                // does not throw.
                var postBody = await UdiCommunication.GetInstance().PostReqeustAsync(postPath, body);
                Log.Info($"[APTOOL]Set ap country, body: {postBody}");
                Log.Info($"[APTOOL]Set ap country success: {currentCountry}");
            }
            catch (Exception e)
            {
                Log.Error($"[APTOOL]Modify AP country code error: {e}");
            }
        }

        public void Start()
        {
            Log.Info("Hotspot service start");
            // Start returns at once, and the two tasks may finish in either order.
            Task.Run(InitHotspotIsolationAsync);
            Task.Run(ModifyAPCountryCodeAsync);
        }


        public void Stop()
        {
            Log.Info("Hotspot service stop");
        }
    }
}
