/*
 * Measures link quality in two ways, returning null instead of throwing when a measurement cannot
 * be made. GetNetworkQualityStatus pings a target a bounded number of times at a fixed pace and
 * reduces the replies to mean round-trip time, interquartile jitter and loss percentage.
 * GetWifiQualityStatus asks the native WLAN API for the first BSS entry seen by the first wireless
 * interface and reports its SSID, link quality and center frequency.
 */
using System.Net.NetworkInformation;
using UC.InfoCollection.Models;
using UC.Common.Logging;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.NetworkManagement.WiFi;
using System.Runtime.InteropServices;

namespace UC.InfoCollection.InfoCollectionTools;

internal static class NetworkQualityHelper
{
    public static async Task<NetworkQualityStatus?> GetNetworkQualityStatus(string targetIp, int pingCount,
        int interval, CancellationToken cancelToken = default)
    {
        try
        {
            // Inputs are pulled into range, so pingCount 5 becomes 10 and interval 20 becomes 100
            // ms. The same interval also serves as the timeout for each ping.
            pingCount = Math.Clamp(pingCount, 10, 100);
            var intervalTime = TimeSpan.FromMilliseconds(Math.Clamp(interval, 100, 5000));
            var lostPackets = 0;
            var roundTripTimes = new List<double>(pingCount);

            for (var i = 0; i < pingCount; i++)
            {
                // Started before the ping so each round lasts at least one interval even when the
                // reply comes back quickly.
                var intervalTask = Task.Delay(intervalTime, cancelToken);

                var ping = new Ping();
                var reply = await ping.SendPingAsync(targetIp, intervalTime,
                    cancellationToken: cancelToken);

                if (reply.Status == IPStatus.Success)
                    roundTripTimes.Add(reply.RoundtripTime);
                else
                    lostPackets++;

                await intervalTask;
            }

            // The average covers successful replies only, so if every ping fails, RTT and jitter
            // both report 0 alongside 100 percent loss.
            var rttMs = roundTripTimes.Count > 0 ? roundTripTimes.Average() : 0;
            double jitterMs;
            if (roundTripTimes.Count > 1)
            {
                roundTripTimes.Sort();
                // Quartiles are picked by index: with 10 samples, q1 is element 2 and q3 is
                // element 7 of the sorted list.
                var q1 = roundTripTimes[roundTripTimes.Count / 4];
                var q3 = roundTripTimes[roundTripTimes.Count * 3 / 4];
                jitterMs = q3 - q1; // Interquartile range is more robust than std dev for cycled values
            }
            else
            {
                jitterMs = 0;
            }

            // Divides by the clamped count, so 3 lost out of 10 gives 30.
            var packetLossPercent = (lostPackets / (double)pingCount) * 100;

            return new NetworkQualityStatus
            {
                RttMs = rttMs,
                JitterMs = jitterMs,
                PacketLossPercent = packetLossPercent
            };
        }
        catch (Exception ex)
        {
            // A cancelled token also ends up here, so a cancelled measurement returns null.
            Logger.Warn("GetNetworkQualityStatus failed: " + ex.Message);
            return null;
        }
    }

    public static unsafe WifiQualityStatus? GetWifiQualityStatus()
    {
        HANDLE clientHandle;
        uint negotiatedVersion;

        if (PInvoke.WlanOpenHandle(2, out negotiatedVersion, &clientHandle) != 0)
            return null;

        WLAN_INTERFACE_INFO_LIST* pInterfaceList;
        if (PInvoke.WlanEnumInterfaces(clientHandle, null, &pInterfaceList) != 0)
        {
            PInvoke.WlanCloseHandle(clientHandle, null);
            return null;
        }

        var interfaceList = *pInterfaceList;
        if (interfaceList.dwNumberOfItems > 0)
        {
            Guid interfaceGuid = interfaceList.InterfaceInfo[0].InterfaceGuid;
            
            DOT11_SSID ssid = default;
            ssid.uSSIDLength = 0; 
            ssid.ucSSID = default; 

            WLAN_BSS_LIST* pBssList;
            if (PInvoke.WlanGetNetworkBssList(clientHandle, &interfaceGuid, &ssid, DOT11_BSS_TYPE.dot11_BSS_type_any, false, null, &pBssList) == 0)
            {
                var bssList = *pBssList;
                if (bssList.dwNumberOfItems > 0)
                {
                    var entry = bssList.wlanBssEntries[0];
                    
                    // uLinkQuality is the WLAN link quality as a percentage from 0 to 100.
                    int signal = (int)entry.uLinkQuality;
                    var entrySsid = entry.dot11Ssid;
                    
                    // The SSID is a byte buffer of uSSIDLength bytes, decoded here as UTF-8.
                    string? ssidStr = Marshal.PtrToStringUTF8((IntPtr)entrySsid.ucSSID.Value, (int)entrySsid.uSSIDLength);
                    uint freq = entry.ulChCenterFrequency;
                    
                    var result = new WifiQualityStatus
                    {
                        Ssid = ssidStr,
                        SignalStrength = signal,
                        CenterFrequency = (int)freq
                    };
                    PInvoke.WlanCloseHandle(clientHandle, null);
                    return result;
                }
            }
        }
        
        PInvoke.WlanCloseHandle(clientHandle, null);
        return null;
    }
}
