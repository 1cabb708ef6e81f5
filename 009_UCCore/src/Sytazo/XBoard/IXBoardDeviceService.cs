/*
 * Reads and changes a display's picture settings through a UDI request channel, and reads and
 * changes a sidebar tool's settings in the Windows registry. The work is done by default interface
 * methods that all follow one pattern. Each validates the device id with the inherited
 * CheckDeviceIdValid and takes a trace id from TraceToken.Newest to tag its log lines. It then
 * sends a GET (timeout 3000) or POST (timeout 30000) on a fixed path to the singleton
 * UdiCommunication and, for reads, pulls one JSON field from the reply. Failures are logged and
 * rethrown, except in IsSideBarSupported, which swallows them and returns false. Implementers
 * supply only the serial number, product model and event members.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Logging;
using Win.Communication.UDI;

namespace UC.Core.Sytazo.XBoard;

/// <summary>
///     crsd设备业务接口
/// </summary>
public interface IXBoardDeviceService : IDeviceIdChecker
{
    /// <summary>
    /// Full registry path including the hive, as Registry.GetValue and SetValue require. It holds
    /// the sidebar's "visible" flag and is written under the WOW6432Node branch by path rather than
    /// through a registry view.
    /// </summary>
    private const string SideBarSettingsKeyName = @"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\UCMConfigure\com.sollevo.mtrw.xroomsidebar";
    /// <summary>
    /// Install key whose "ExePath" value IsSideBarSupported checks on disk.
    /// </summary>
    private const string SideBarInstallKeyName = @"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\SOLLEVO\XRoom Sidebar";

    /// <summary>
    /// No default member raises this event; the implementing class owns it, alongside
    /// EnableDisplayParameterChangedEvent.
    /// </summary>
    event EventHandler<DisplayParameterChangedEventArgs> DisplayParameterChanged;
    /// <summary>
    /// Like DisplayParameterChanged, raised only by the implementing class, alongside
    /// EnableHotspotStatusChangedEvent.
    /// </summary>
    event EventHandler<HotspotStatusChangedEventArgs> HotspotStatusChanged;

    /// <summary>
    /// 获得PC模块序列号
    /// </summary>
    Task<string> GetPcModuleSerialNumberAsync(string deviceId);

    /// <summary>
    ///     获得crsd模组的产品型号
    /// </summary>
    Task<string> GetProductModelAsync(string deviceId);

    /// <summary>
    ///     激活显示参数变更事件
    /// </summary>
    void EnableDisplayParameterChangedEvent(string deviceId);

    /// <summary>
    ///     激活热点status变更事件
    /// </summary>
    void EnableHotspotStatusChangedEvent(string deviceId);

    #region Backlight

    /// <summary>
    ///     获得屏幕亮度(0-100)
    /// </summary>
    public async Task<int> GetBackLightAsync(string deviceId)
    {
        // Runs before any logging or I/O, so an invalid id throws without a trace line being
        // written.
        CheckDeviceIdValid(deviceId);

        // One trace id is shared by the request, response and error log lines so they can be
        // matched in the log.
        var traceId = TraceToken.Newest;
        Logger.Info($"[{traceId}]Udi get `/v1/picture/backlight/current`");
        try
        {
            // deviceId is not sent with the request: every call goes to the one process-wide
            // UdiCommunication instance. Reads use a 3000 timeout, while writes use 30000.
            var content = await UdiCommunication.GetInstance().GetReqeustAsync("/v1/picture/backlight/current", 3000);
            Logger.Info($"[{traceId}]Udi get `/v1/picture/backlight/current` => {content}");
            // Each null-conditional step turns a missing piece into null: a JSON null body or an
            // absent "value" field both give null. A "value" of the wrong kind, such as the string
            // "50", makes GetValue<int> throw instead. For example, {"value":42} yields 42, and {}
            // yields null.
            var value = JsonNode
                .Parse(content)
                ?["value"]
                ?.GetValue<int>();
            // A reply without a usable field becomes an exception that carries the raw content, so
            // the log shows what the device actually answered.
            if (value == null) throw new Exception($"Unknown udi result: {content}");
            return value.Value;
        }
        catch (Exception ex)
        {
            // Logs with the trace id and rethrows with throw;, which keeps the original stack
            // trace for the caller.
            Logger.Error($"[{traceId}]Udi get `/v1/picture/backlight/current` error, ex: {ex}");
            throw;
        }
    }

    /// <summary>
    ///     设置屏幕亮度
    /// </summary>
    public async Task SetBackLightAsync(string deviceId, int value)
    {
        CheckDeviceIdValid(deviceId);

        var traceId = TraceToken.Newest;
        // Logs the requested value before sending, so a timed-out write still records what was
        // attempted.
        Logger.Info($"[{traceId}]Udi post `/v1/picture/backlight/current` value: {value}");
        try
        {
            // Builds {"value":75} for value 75. The 0-100 range in the getter's summary is not
            // checked here; any int is sent as is.
            var body = new JsonObject
            {
                ["value"] = value
            }.ToJsonString();
            // The reply is only logged and never parsed, so success means only that no exception
            // was thrown.
            var content = await UdiCommunication.GetInstance().PostReqeustAsync("/v1/picture/backlight/current", body, 30000);
            Logger.Info($"[{traceId}]Udi post `/v1/picture/backlight/current` => {content}");
        }
        catch (Exception ex)
        {
            Logger.Error($"[{traceId}]Udi post `/v1/picture/backlight/current` error, ex: {ex}");
            throw;
        }
    }

    #endregion

    #region Contrast

    /// <summary>
    ///     获得屏幕对比度(0-100)
    /// </summary>
    public async Task<int> GetContrastAsync(string deviceId)
    {
        // Same flow as GetBackLightAsync against the contrast path.
        CheckDeviceIdValid(deviceId);

        var traceId = TraceToken.Newest;
        Logger.Info($"[{traceId}]Udi get `/v1/picture/contrast`");
        try
        {
            var content = await UdiCommunication.GetInstance().GetReqeustAsync("/v1/picture/contrast", 3000);
            Logger.Info($"[{traceId}]Udi get `/v1/picture/contrast` => {content}");
            var value = JsonNode
                .Parse(content)
                ?["value"]
                ?.GetValue<int>();
            // A missing or null "value" ends here; a non-numeric one has already thrown inside
            // GetValue<int>.
            if (value == null) throw new Exception($"Unknown udi result: {content}");
            return value.Value;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{traceId}]Udi get `/v1/picture/contrast` error, ex: {ex}");
            throw;
        }
    }

    /// <summary>
    ///     设置屏幕对比度
    /// </summary>
    public async Task SetContrastAsync(string deviceId, int value)
    {
        CheckDeviceIdValid(deviceId);

        var traceId = TraceToken.Newest;
        Logger.Info($"[{traceId}]Udi post `/v1/picture/contrast` value: {value}");
        try
        {
            // Serialises to {"value":n}; as with backlight, the reply is logged but not checked.
            var body = new JsonObject
            {
                ["value"] = value
            }.ToJsonString();
            var content = await UdiCommunication.GetInstance().PostReqeustAsync("/v1/picture/contrast", body, 30000);
            Logger.Info($"[{traceId}]Udi post `/v1/picture/contrast` => {content}");
        }
        catch (Exception ex)
        {
            Logger.Error($"[{traceId}]Udi post `/v1/picture/contrast` error, ex: {ex}");
            throw;
        }
    }

    #endregion

    #region Picture Mode

    /// <summary>
    ///     获取画质模式
    /// </summary>
    public async Task<string> GetPictureModeAsync(string deviceId)
    {
        // Same read flow as the other getters, but the field is returned as a string.
        CheckDeviceIdValid(deviceId);

        var traceId = TraceToken.Newest;
        Logger.Info($"[{traceId}]Udi get `/v1/picture/picturemode`");
        try
        {
            var content = await UdiCommunication.GetInstance().GetReqeustAsync("/v1/picture/picturemode", 3000);
            Logger.Info($"[{traceId}]Udi get `/v1/picture/picturemode` => {content}");
            // GetValue<string> does not convert, so a numeric "value" throws rather than being
            // turned into text.
            var value = JsonNode
                .Parse(content)
                ?["value"]
                ?.GetValue<string>();
            if (value == null) throw new Exception($"Unknown udi result: {content}");
            return value;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{traceId}]Udi get `/v1/picture/picturemode` error, ex: {ex}");
            throw;
        }
    }

    /// <summary>
    ///     设置画质模式
    /// </summary>
    public async Task SetPictureModeAsync(string deviceId, string mode)
    {
        CheckDeviceIdValid(deviceId);

        var traceId = TraceToken.Newest;
        Logger.Info($"[{traceId}]Udi post `/v1/picture/picturemode` mode: {mode}");
        try
        {
            // A null mode serialises as {"value":null}; the mode is not checked against any list
            // before sending.
            var body = new JsonObject
            {
                ["value"] = mode
            }.ToJsonString();
            var content = await UdiCommunication.GetInstance().PostReqeustAsync("/v1/picture/picturemode", body, 30000);
            Logger.Info($"[{traceId}]Udi post `/v1/picture/picturemode` => {content}");
        }
        catch (Exception ex)
        {
            Logger.Error($"[{traceId}]Udi post `/v1/picture/picturemode` error, ex: {ex}");
            throw;
        }
    }

    #endregion

    #region AutoLight

    /// <summary>
    ///     是否支持自动亮度调节
    /// </summary>
    public async Task<bool> IsAutoLightSupportedAsync(string deviceId)
    {
        // The support flag lives under its own path, separate from the enable state read by
        // IsAutoLightEnabledAsync.
        CheckDeviceIdValid(deviceId);

        var traceId = TraceToken.Newest;
        Logger.Info($"[{traceId}]Udi get `/v1/picture/autolight/support`");
        try
        {
            var content = await UdiCommunication.GetInstance().GetReqeustAsync("/v1/picture/autolight/support", 3000);
            Logger.Info($"[{traceId}]Udi get `/v1/picture/autolight/support` => {content}");
            // Reads the "support" field, not "value"; for example, {"support":true} yields true,
            // and a missing field throws below.
            var value = JsonNode
                .Parse(content)
                ?["support"]
                ?.GetValue<bool>();
            if (value == null) throw new Exception($"Unknown udi result: {content}");
            return value.Value;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{traceId}]Udi get `/v1/picture/autolight/support` error, ex: {ex}");
            throw;
        }
    }

    /// <summary>
    ///     判断是否打开自动亮度调节
    /// </summary>
    public async Task<bool> IsAutoLightEnabledAsync(string deviceId)
    {
        CheckDeviceIdValid(deviceId);

        var traceId = TraceToken.Newest;
        Logger.Info($"[{traceId}]Udi get `/v1/picture/autolight/enable`");
        try
        {
            var content = await UdiCommunication.GetInstance().GetReqeustAsync("/v1/picture/autolight/enable", 3000);
            Logger.Info($"[{traceId}]Udi get `/v1/picture/autolight/enable` => {content}");
            // Reads the "enable" field; {"enable":false} yields false, and an absent field throws
            // below.
            var value = JsonNode
                .Parse(content)
                ?["enable"]
                ?.GetValue<bool>();
            if (value == null) throw new Exception($"Unknown udi result: {content}");
            return value.Value;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{traceId}]Udi get `/v1/picture/autolight/enable` error, ex: {ex}");
            throw;
        }
    }

    /// <summary>
    ///     用于自动亮度调节开关
    /// </summary>
    public async Task EnableAutoLightAsync(string deviceId, bool enable)
    {
        CheckDeviceIdValid(deviceId);

        var traceId = TraceToken.Newest;
        Logger.Info($"[{traceId}]Udi post `/v1/picture/autolight/enable` enable: {enable}");
        try
        {
            // The body uses the key "enable", matching the field IsAutoLightEnabledAsync reads,
            // e.g. {"enable":true}.
            var body = new JsonObject
            {
                ["enable"] = enable
            }.ToJsonString();
            var content = await UdiCommunication.GetInstance().PostReqeustAsync("/v1/picture/autolight/enable", body, 30000);
            Logger.Info($"[{traceId}]Udi post `/v1/picture/autolight/enable` => {content}");
        }
        catch (Exception ex)
        {
            Logger.Error($"[{traceId}]Udi post `/v1/picture/autolight/enable` error, ex: {ex}");
            throw;
        }
    }

    #endregion

    #region DynamicContrast

    /// <summary>
    /// 判断是否打开动态对比度
    /// </summary>
    public async Task<bool> IsDynamicContrastEnableAsync(string deviceId)
    {
        // Same flow as IsAutoLightEnabledAsync, against the dynamic contrast path.
        CheckDeviceIdValid(deviceId);

        var traceId = TraceToken.Newest;
        Logger.Info($"[{traceId}]Udi get `/v1/picture/dynamic/contrast/enable`");
        try
        {
            var content = await UdiCommunication.GetInstance().GetReqeustAsync("/v1/picture/dynamic/contrast/enable", 3000);
            Logger.Info($"[{traceId}]Udi get `/v1/picture/dynamic/contrast/enable` => {content}");
            // The field is "enable"; a non-boolean value makes GetValue<bool> throw into the catch
            // below.
            var value = JsonNode
                .Parse(content)
                ?["enable"]
                ?.GetValue<bool>();
            if (value == null) throw new Exception($"Unknown udi result: {content}");
            return value.Value;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{traceId}]Udi get `/v1/picture/dynamic/contrast/enable` error, ex: {ex}");
            throw;
        }
    }

    /// <summary>
    /// 用于动态对比度开关
    /// </summary>
    public async Task EnableDynamicContrastAsync(string deviceId, bool enable)
    {
        CheckDeviceIdValid(deviceId);

        var traceId = TraceToken.Newest;
        Logger.Info($"[{traceId}]Udi post `/v1/picture/dynamic/contrast/enable` enable: {enable}");
        try
        {
            // The body has the same {"enable":bool} shape as EnableAutoLightAsync, on a different
            // path.
            var body = new JsonObject
            {
                ["enable"] = enable
            }.ToJsonString();
            var content = await UdiCommunication.GetInstance().PostReqeustAsync("/v1/picture/dynamic/contrast/enable", body, 30000);
            Logger.Info($"[{traceId}]Udi post `/v1/picture/dynamic/contrast/enable` => {content}");
        }
        catch (Exception ex)
        {
            Logger.Error($"[{traceId}]Udi post `/v1/picture/dynamic/contrast/enable` error, ex: {ex}");
            throw;
        }
    }

    #endregion

    #region Cp

    /// <summary>
    /// 获取支持的色彩空间模式列表
    /// </summary>
    public async Task<IReadOnlyCollection<string>> GetColorSpaceModeListAsync(string deviceId)
    {
        // Unlike the scalar getters, a missing list yields an empty collection rather than an
        // exception.
        CheckDeviceIdValid(deviceId);

        var traceId = TraceToken.Newest;
        Logger.Info($"[{traceId}]Udi get `/v1/picture/color/space/list`");
        try
        {
            var content = await UdiCommunication.GetInstance().GetReqeustAsync("/v1/picture/color/space/list", 3000);
            Logger.Info($"[{traceId}]Udi get `/v1/picture/color/space/list` => {content}");
            // AsArray throws if "list" exists but is not an array; if "list" is absent, modeArray
            // stays null.
            var modeArray = JsonNode
                .Parse(content)
                ?["list"]
                ?.AsArray();
            var modes = new List<string>();
            if (modeArray != null)
            {
                for (var i = 0; i < modeArray.Count; i++)
                {
                    // Null elements and empty strings are skipped, but a non-string element makes
                    // GetValue<string> throw. For example, ["A", null, ""] gives ["A"].
                    var mode = modeArray[i]?.GetValue<string>();
                    if (!string.IsNullOrEmpty(mode)) modes.Add(mode);
                }
            }

            return modes;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{traceId}]Udi get `/v1/picture/color/space/list` error, ex: {ex}");
            throw;
        }
    }

    /// <summary>
    ///     获得当前色彩空间模式
    /// </summary>
    public async Task<string> GetColorSpaceModeAsync(string deviceId)
    {
        // Returns the current mode as a raw string; it is not checked against
        // GetColorSpaceModeListAsync.
        CheckDeviceIdValid(deviceId);

        var traceId = TraceToken.Newest;
        Logger.Info($"[{traceId}]Udi get `/v1/picture/color/space`");
        try
        {
            var content = await UdiCommunication.GetInstance().GetReqeustAsync("/v1/picture/color/space", 3000);
            Logger.Info($"[{traceId}]Udi get `/v1/picture/color/space` => {content}");
            var value = JsonNode
                .Parse(content)
                ?["value"]
                ?.GetValue<string>();
            if (value == null) throw new Exception($"Unknown udi result: {content}");
            return value;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{traceId}]Udi get `/v1/picture/color/space` error, ex: {ex}");
            throw;
        }
    }

    /// <summary>
    ///     设置色彩空间
    /// </summary>
    public async Task SetColorSpaceModeAsync(string deviceId, string mode)
    {
        CheckDeviceIdValid(deviceId);

        var traceId = TraceToken.Newest;
        Logger.Info($"[{traceId}]Udi post `/v1/picture/color/space` mode: {mode}");
        try
        {
            // Sent as {"value":mode}, using the same field name the getter reads back.
            var body = new JsonObject
            {
                ["value"] = mode
            }.ToJsonString();
            var content = await UdiCommunication.GetInstance().PostReqeustAsync("/v1/picture/color/space", body, 30000);
            Logger.Info($"[{traceId}]Udi post `/v1/picture/color/space` => {content}");
        }
        catch (Exception ex)
        {
            Logger.Error($"[{traceId}]Udi post `/v1/picture/color/space` error, ex: {ex}");
            throw;
        }
    }

    /// <summary>
    ///     获得默认色彩空间模式
    /// </summary>
    public async Task<string> GetDefaultColorSpaceModeAsync(string deviceId)
    {
        // Reads a separate default path; the result can differ from the current mode returned by
        // GetColorSpaceModeAsync.
        CheckDeviceIdValid(deviceId);

        var traceId = TraceToken.Newest;
        Logger.Info($"[{traceId}]Udi get `/v1/picture/default/color/space`");
        try
        {
            var content = await UdiCommunication.GetInstance().GetReqeustAsync("/v1/picture/default/color/space", 3000);
            Logger.Info($"[{traceId}]Udi get `/v1/picture/default/color/space` => {content}");
            var value = JsonNode
                .Parse(content)
                ?["value"]
                ?.GetValue<string>();
            if (value == null) throw new Exception($"Unknown udi result: {content}");
            return value;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{traceId}]Udi get `/v1/picture/default/color/space` error, ex: {ex}");
            throw;
        }
    }

    /// <summary>
    /// 获得当前色温模式
    /// </summary>
    public async Task<string> GetColorTempModeAsync(string deviceId)
    {
        // Same string read as the colour space getters, against the colour temperature path.
        CheckDeviceIdValid(deviceId);

        var traceId = TraceToken.Newest;
        Logger.Info($"[{traceId}]Udi get `/v1/picture/colortemp`");
        try
        {
            var content = await UdiCommunication.GetInstance().GetReqeustAsync("/v1/picture/colortemp", 3000);
            Logger.Info($"[{traceId}]Udi get `/v1/picture/colortemp` => {content}");
            var value = JsonNode
                .Parse(content)
                ?["value"]
                ?.GetValue<string>();
            if (value == null) throw new Exception($"Unknown udi result: {content}");
            return value;
        }
        catch (Exception ex)
        {
            Logger.Error($"[{traceId}]Udi get `/v1/picture/colortemp` error, ex: {ex}");
            throw;
        }
    }

    /// <summary>
    /// 设置色温
    /// </summary>
    public async Task SetColorTempModeAsync(string deviceId, string mode)
    {
        CheckDeviceIdValid(deviceId);

        var traceId = TraceToken.Newest;
        Logger.Info($"[{traceId}]Udi post `/v1/picture/colortemp` mode: {mode}");
        try
        {
            // Sent as {"value":mode}; no list of allowed colour temperature modes is consulted.
            var body = new JsonObject
            {
                ["value"] = mode
            }.ToJsonString();
            var content = await UdiCommunication.GetInstance().PostReqeustAsync("/v1/picture/colortemp", body, 30000);
            Logger.Info($"[{traceId}]Udi post `/v1/picture/colortemp` => {content}");
        }
        catch (Exception ex)
        {
            Logger.Error($"[{traceId}]Udi post `/v1/picture/colortemp` error, ex: {ex}");
            throw;
        }
    }

    #endregion

    #region SideBar

    /// <summary>
    /// 判断是否支持显示侧边工具栏
    /// </summary>
    public bool IsSideBarSupported(string deviceId)
    {
        // The device id is validated, but the result depends only on this machine's registry and
        // file system.
        CheckDeviceIdValid(deviceId);

        var traceId = TraceToken.Newest;
        var retn = false;
        Logger.Info($"[{traceId}]Reg get `{SideBarInstallKeyName}->ExePath`");
        try
        {
            // Registry.GetValue returns null when the key or the value is missing, so ToString is
            // reached only for a value that exists.
            var pathToExe = Microsoft.Win32.Registry.GetValue(SideBarInstallKeyName, "ExePath", null)?.ToString();
            Logger.Info($"[{traceId}]Reg get `{SideBarInstallKeyName}->ExePath` => {pathToExe}");
            // Both the path and the file must be present. An empty or whitespace path, or a path
            // to a deleted executable, gives false.
            retn = !string.IsNullOrWhiteSpace(pathToExe) && File.Exists(pathToExe);
        }
        catch (Exception ex)
        {
            // Unlike every other member, the error is not rethrown: any registry failure is
            // reported as "not supported".
            Logger.Error($"[{traceId}]Reg get `{SideBarInstallKeyName}->ExePath` error, ex: {ex}");
        }

        return retn;
    }

    /// <summary>
    /// Reads the sidebar's "visible" value and treats only the text "true", in any letter case, as
    /// enabled.
    /// </summary>
    public bool IsShowSideBarEnabled(string deviceId)
    {
        CheckDeviceIdValid(deviceId);

        var traceId = TraceToken.Newest;
        Logger.Info($"[{traceId}]Reg get `{SideBarSettingsKeyName}->visible`");
        try
        {
            var visible = Microsoft.Win32.Registry.GetValue(SideBarSettingsKeyName, "visible", null);
            Logger.Info($"[{traceId}]Reg get `{SideBarSettingsKeyName}->visible` => {visible}");
            // A missing value gives null and so false. A numeric value such as 1 compares as "1"
            // and is also false, so the value must have been stored as text.
            return "true".Equals(visible?.ToString(), System.StringComparison.OrdinalIgnoreCase);
        }
        catch (Exception ex)
        {
            Logger.Error($"[{traceId}]Reg get `{SideBarSettingsKeyName}->visible` error, ex: {ex}");
            throw;
        }
    }

    /// <summary>
    /// Writes the sidebar's "visible" flag as text under the fixed settings key.
    /// </summary>
    public void EnableShowSideBar(string deviceId, bool enable)
    {
        CheckDeviceIdValid(deviceId);

        var traceId = TraceToken.Newest;
        Logger.Info($"[{traceId}]Reg set `{SideBarSettingsKeyName}->visible[{enable}]`");
        try
        {
            // Writes a string value, "true" or "false", which is the form IsShowSideBarEnabled
            // compares against. Registry.SetValue creates the key if it is absent.
            Microsoft.Win32.Registry.SetValue(SideBarSettingsKeyName, "visible", enable ? "true" : "false");
            Logger.Info($"[{traceId}]Reg set `{SideBarSettingsKeyName}->visible[{enable}]` success");
        }
        catch (Exception ex)
        {
            // Failures such as missing write access under HKEY_LOCAL_MACHINE are logged and
            // rethrown to the caller.
            Logger.Error($"[{traceId}]Reg set `{SideBarSettingsKeyName}->visible[{enable}]` error, ex: {ex}");
            throw;
        }
    }

    #endregion
}
