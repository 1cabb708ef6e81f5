/*
 * Keeps the machine's video ingest source (HDMI, USB-C or console) in line with an IngestType
 * value in the HKLM registry. Start hands the work to a background task. That task lists the
 * terminal sessions and reads the region of a session owned by the Skype account while
 * impersonating it. It then starts a device watcher and applies the stored type, or picks a
 * default from that region and the hardware model. With no sessions, the same work waits for
 * SessionLogon events until m_initial is set. Separately, pipe requests on topic
 * Ingest_SwitchIngestType save a new type and send back a reply.
 */
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Windows.Devices.Enumeration;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.System.RemoteDesktop;
using Microsoft.Win32.SafeHandles;
using UC.Common;
using UC.Common.Ingest;
using UC.Common.Logging;
using UC.Common.Pipe;
using UC.Model.Ingest;

namespace Align.Service.Ingest;

public class IngestService : IAlignService
{
    /// <summary>
    /// Single shared instance; creating it subscribes to the pipe server once, through the private
    /// constructor.
    /// </summary>
    public static readonly IngestService Instance = new();
    /// <summary>
    /// Compared case-insensitively with session user names, both while enumerating sessions and on
    /// logon.
    /// </summary>
    private const string SkypeAccountName = "Skype";
    /// <summary>
    /// Region codes, compared case-insensitively, for which the IFP7 model defaults to HDMI instead
    /// of USB-C.
    /// </summary>
    private static readonly string[] DefaultHdmiIngestCountries = ["US", "CA"];

    private DeviceWatcher? m_deviceWatcher;
    /// <summary>
    /// Set when the watcher's initial enumeration finishes; until then Added only logs, so devices
    /// already present at startup are never disabled.
    /// </summary>
    private bool m_deviceWatched;
    /// <summary>
    /// Becomes true once an ingest type has been applied or chosen; logon handling skips
    /// initialisation from then on.
    /// </summary>
    private volatile bool m_initial;
    /// <summary>
    /// Two-letter region code of the Skype user; while it is empty, InitIngestTypeAsync cannot
    /// choose a region-based default.
    /// </summary>
    private string m_country = "";

    private IngestService()
    {
        PipeServer.Instance.MessageReceived += PipeServer_MessageReceived;
    }

    private void PipeServer_MessageReceived(object? sender, PipeRequestEventArgs e)
    {
        // Only one topic in the Ingest_ family is acted on; every other topic is ignored here.
        if (e.Message.Topic.StartsWith("Ingest_", StringComparison.Ordinal))
            if (e.Message.Topic == "Ingest_SwitchIngestType")
                ProcessSwitchIngestTypeAsync(e).NoWarning();
    }

    private async Task ProcessSwitchIngestTypeAsync(PipeRequestEventArgs e)
    {
        var response = new PipeResponse(e.Message);
        try
        {
            // The payload is read as an int and cast to IngestType; when Data is missing the throw
            // lands in the catch below and becomes a failed response. Success means the call ran,
            // while Data carries the helper's own result.
            var success = await IngestHelper.SaveSwitchIngestTypeAsync((IngestType)(e.Message.Data?.GetValue<int>() ?? throw new ArgumentNullException(nameof(IngestType))));
            response.Success = true;
            response.Data = success;
        }
        catch (Exception ex)
        {
            // The full exception text is both logged and returned to the pipe client.
            var errLog = ex.ToString();
            Logger.Error(errLog);
            response.Success = false;
            response.Message = errLog;
        }

        // A response is sent in both outcomes.
        e.ResponseAsync(response).NoWarning();
    }

    private void DeviceWatcher_EnumerationCompleted(DeviceWatcher sender, object args)
    {
        m_deviceWatched = true;
        Logger.Info("Device enumeration completed");
    }

    private void DeviceWatcher_Added(DeviceWatcher sender, DeviceInformation args)
    {
        var hardwareIds = args.Properties["System.Devices.HardwareIds"] as string[];
        Logger.Info("Ingest Add: " + args.Id + ", HardwareIds:  " + string.Join(' ', hardwareIds!));
        if (!m_deviceWatched) return;
        try
        {
            var cfg = GetIngestTypeFromRegistry();
            if (!cfg.HasValue)
            {
                Logger.Info("No ingest type found, skipped");
                return;
            }

            // Matches the device's hardware IDs against the known ingest device table, ignoring
            // case; two table entries with different IDs that both match give a count of 2.
            var devices = IngestHelper.IngestDeviceHardwareIds.IntersectBy(hardwareIds!, a => a.HardwareId, StringComparer.OrdinalIgnoreCase).ToList();
            // No match or several matches leave the device untouched.
            if (devices.Count != 1)
            {
                Logger.Info($"Ingest device ({devices.Count}) found in hardware ids, skipped");
                return;
            }

            var current = devices[0];
            var currentType = cfg.Value;
            Logger.Info($"Current ingest type: {currentType}, current device type: {current.DeviceType}, device it: {current.IngestType}, remark: {current.Remark}");
            // Example: the registry holds Hdmi and a device mapped to Usbc arrives, so it is
            // disabled; a device mapped to Hdmi is left as is. This path only disables devices.
            if (currentType != current.IngestType)
            {
                Logger.Info(args.Id + " need disable");
                IngestHelper.EnableDeviceByCfgmgr32(args.Id, false);
            }
            else
            {
                Logger.Info(args.Id + " need not disable");
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"DeviceWatcher_Added: {ex}");
        }
    }

    private void DeviceWatcher_Updated(DeviceWatcher sender, DeviceInformationUpdate args)
    {
        Logger.Info("Ingest Update: " + args.Id);
    }

    private void DeviceWatcher_Removed(DeviceWatcher sender, DeviceInformationUpdate args)
    {
        Logger.Info("Ingest Removed: " + args.Id);
    }

    /// <summary>
    /// Returns null when the key is absent or IngestType is not stored as an integer. The value is
    /// not checked against the enum here; InitIngestTypeAsync filters it.
    /// </summary>
    private static IngestType? GetIngestTypeFromRegistry()
    {
        // The 64-bit view keeps the key the same whatever the bitness of the process.
        using var baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64);
        using var key = baseKey.OpenSubKey(@"SOFTWARE\SOLLEVO\AlignSetting\Ingest");
        if (key?.GetValue(@"IngestType") is not int current)
        {
            return null;
        }

        return (IngestType)current;
    }

    public void Start()
    {
        Logger.Info("Ingest service start");
        // Start returns immediately; all session and device work runs on the thread pool.
        Task.Run(StartServiceAsync);
    }

    private async ValueTask StartServiceAsync()
    {
        //get session info
        {
            uint sessionCount = 0;
            uint skypeSession = 0;
            unsafe
            {
                WTS_SESSION_INFOW* pSessionInfo = default;
                // On failure, schedules a whole new run of this method after one second and leaves
                // the current one.
                while (!PInvoke.WTSEnumerateSessions(HANDLE.WTS_CURRENT_SERVER_HANDLE, 0, 1, out pSessionInfo, out sessionCount))
                {
                    Logger.Error($"WTSEnumerateSessions failed: 0x{Marshal.GetLastWin32Error():X8}, retry after 1s");
                    Task.Delay(1000).ContinueWith(_ => StartServiceAsync());
                    return;
                }

                Logger.Info($"Current session count: {sessionCount}");
                // The loop starts at index 1, so the first session entry is not examined; if
                // several sessions belong to Skype, the last one wins.
                for (var i = 1; i < sessionCount; i++)
                {
                    var sid = pSessionInfo[i].SessionId;
                    var user = SessionHelper.GetSessionUserName(sid);
                    Logger.Info($"Session {sid} ws: {pSessionInfo[i].pWinStationName}, state: {pSessionInfo[i].State}, user: {user}");
                    if (SkypeAccountName.Equals(user, StringComparison.OrdinalIgnoreCase))
                    {
                        skypeSession = sid;
                    }
                }

                // Frees the buffer from WTSEnumerateSessions; every read of pSessionInfo must come
                // before this call.
                PInvoke.WTSFreeMemory(pSessionInfo);
            }

            // The region is saved before InitIngestTypeAsync so the region-based default can use
            // it. The logon handler is attached in both branches so that later logons can finish
            // initialisation.
            if (sessionCount > 0)
            {
                if (skypeSession > 0)
                    await SaveSkypeCountryAsync(skypeSession);
                MainService.SessionLogon += MainService_SessionLogon;
                Logger.Info("Start monitor device and init ingest type");
                StartMonitorDevice();
                await InitIngestTypeAsync();
            }
            else
            {
                MainService.SessionLogon += MainService_SessionLogon;
                Logger.Info("No session, wait for session logon");
            }
        }
    }

    private async ValueTask SaveSkypeCountryAsync(uint sessionId)
    {
        Logger.Info("Begin get skype token");
        var hToken = HANDLE.Null;
        // On failure only an error is logged and m_country keeps its previous value.
        if (!PInvoke.WTSQueryUserToken(sessionId, out hToken))
        {
            Logger.Error($@"WTSQueryUserToken failed: 0x{Marshal.GetLastWin32Error():X8}");
            return;
        }

        try
        {
            Logger.Info("Prepare impersonate skype");
            var tokenPtr = IntPtr.Zero;
            unsafe
            {
                tokenPtr = new IntPtr(hToken.Value);
            }

            // The safe handle takes ownership of the token and closes it when disposed at the end
            // of the try.
            using var tokenHandle = new SafeAccessTokenHandle(tokenPtr);

            // The region is read from the Skype user's own registry hive while impersonating, so it
            // reflects that account's region rather than the service account's.
            var country = await WindowsIdentity.RunImpersonatedAsync(tokenHandle, async () =>
            {
                using var identity = WindowsIdentity.GetCurrent();
                // HKEY_USERS holds the impersonated user's hive under their SID. Geo\Name is
                // preferred and LocaleName is the fallback, so a LocaleName of en-US yields region
                // US. When neither exists, RegionInfo throws and the catch logs it.
                using var intlKey = Microsoft.Win32.Registry.Users.OpenSubKey(identity.User!.Value + @"\Control Panel\International");
                using var geoKey = intlKey?.OpenSubKey("Geo");
                var regionName = (geoKey?.GetValue("Name") ?? intlKey?.GetValue("LocaleName")) as string;
                var rr = await Task.FromResult(new RegionInfo(regionName!));
                return rr;
            });
            Logger.Info($"Skype cc: {country.TwoLetterISORegionName}, region: {country.Name}, nv: {country.NativeName}, en: {country.EnglishName}");
            var resultCC = country.TwoLetterISORegionName;
            // Kept for InitIngestTypeAsync and also passed to SkypeUtility.
            m_country = resultCC;
            SkypeUtility.SetSkypeCountry(resultCC);
            Logger.Info("End impersonate skype");
        }
        catch (Exception ex)
        {
            Logger.Error($"Get skype country error: {ex}");
        }
    }

    private void StartMonitorDevice()
    {
        // Created only once; later logons reuse the same watcher.
        if (m_deviceWatcher == null)
        {
            // HardwareIds is requested here so that DeviceWatcher_Added can read it from the
            // device properties.
            m_deviceWatcher = DeviceInformation.CreateWatcher(IngestHelper.IngestDeviceAqs, ["System.Devices.HardwareIds"], DeviceInformationKind.Device);
            m_deviceWatcher.Added += DeviceWatcher_Added;
            m_deviceWatcher.Removed += DeviceWatcher_Removed;
            m_deviceWatcher.Updated += DeviceWatcher_Updated;
            m_deviceWatcher.EnumerationCompleted += DeviceWatcher_EnumerationCompleted;
            m_deviceWatcher.Start();
        }
    }

    private async ValueTask InitIngestTypeAsync()
    {
        try
        {
            var cfg = GetIngestTypeFromRegistry();
            if (cfg.HasValue)
            {
                var current = cfg.Value;
                Logger.Info($"Init ingest type: {current}");
                // Only these three values are applied directly; any other stored value falls
                // through to the region-based default below.
                if (current is IngestType.Hdmi or IngestType.Usbc or IngestType.Console)
                {
                    await IngestHelper.SwitchIngestDeviceAsync(current);
                    Logger.Info("Init ingest type success");
                    m_initial = true;
                    return;
                }
                else
                {
                    Logger.Info($"Invalid ingest type: {current}");
                }
            }

            Logger.Info("Init ingest type by skype country: " + m_country);
            // With no usable stored type and no region, nothing is applied and m_initial stays
            // false, so the next logon tries again.
            if (string.IsNullOrWhiteSpace(m_country))
            {
                Logger.Info(@"Skype country is empty, skip init ingest type");
                return;
            }

            var systemInfo = SystemInformation.Current;
            // Examples: an IFP7 with region ca gets HDMI and one with DE gets USB-C; a Box5 or
            // Bar75 gets Console whatever the region; other models leave m_initial false.
            if (systemInfo.IsElnebexIfp7)
            {
                if (systemInfo.IsElnebexIfp7 && DefaultHdmiIngestCountries.Contains(m_country, StringComparer.OrdinalIgnoreCase))
                {
                    Logger.Info("Init ingest type by [US,CA]: HDMI, model: v7");
                    await IngestHelper.SaveSwitchIngestTypeAsync(IngestType.Hdmi);
                }
                else
                {
                    Logger.Info("Init ingest type by others: USBC, model: v7");
                    await IngestHelper.SaveSwitchIngestTypeAsync(IngestType.Usbc);
                }

                m_initial = true;
            }
            else if (systemInfo.IsElnebexBox5 || systemInfo.IsElnebexBar75) 
            {
                Logger.Info("Init ingest type by others: Console, model: i5 or ms75a");
                await IngestHelper.SaveSwitchIngestTypeAsync(IngestType.Console);
                m_initial = true;
            }
            else
            {
                Logger.Info($"Unknown model: {systemInfo.SystemSKU}, no action will be taken");
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"Init ingest type error: {ex}");
        }
    }

    private void MainService_SessionLogon(object? sender, SessionEventArgs e)
    {
        Logger.Info($"Session {e.SessionId}->{e.UserName} logon, start monitor device and init ingest type");
        // Runs without being awaited so the logon event is not held up.
        StartWhenLogonAsync(e).NoWarning();
    }

    private async Task StartWhenLogonAsync(SessionEventArgs e)
    {
        // A Skype logon refreshes the region every time, even after initialisation.
        if (SkypeAccountName.Equals(e.UserName, StringComparison.OrdinalIgnoreCase))
        {
            await SaveSkypeCountryAsync(e.SessionId);
        }

        // StartMonitorDevice is harmless to call again, since the watcher is created only once.
        if (!m_initial)
        {
            StartMonitorDevice();
            await InitIngestTypeAsync();
        }
    }

    public void Stop()
    {
        Logger.Info("Ingest service stop");
        // Only the logon subscription is removed here; the pipe subscription made in the
        // constructor stays in place.
        MainService.SessionLogon -= MainService_SessionLogon;
        // The watcher is stopped but its reference is kept, so a later StartMonitorDevice call
        // neither creates nor starts one.
        m_deviceWatcher?.Stop();
    }
}
