/*
 * Collects monitor and screen details on Windows from two independent sources that are not matched
 * to each other. GetMonitorList reads the root\wmi monitor classes: it joins basic display
 * parameters with connection parameters by instance name and adds each monitor's EDID bytes from
 * the registry. GetScreenItems enumerates the active monitors through Win32 and records, for each
 * one, its DPI scale, current resolution and refresh rate. GetDisplayInfo puts both lists
 * together. Any exception, including cancellation, becomes a warning log entry and a null result.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using UC.Common.Logging;
using UC.InfoCollection.Models;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.Graphics.Gdi;
using Windows.Win32.UI.HiDpi;
using DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY = Windows.Win32.Devices.Display.DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY;

namespace UC.InfoCollection.InfoCollectionTools;

internal static class DisplayHelper
{
    /// <summary>
    /// The monitor list is awaited first; the screen list is built synchronously afterwards. A
    /// failure in either one discards both.
    /// </summary>
    public static async Task<DisplayInfo?> GetDisplayInfo(CancellationToken cancelToken = default)
    {
        try
        {
            var displayInfo = new DisplayInfo
            {
                MonitorList = await GetMonitorList(cancelToken),

                ScreenList = GetScreenItems(),
            };
            return displayInfo;
        }
        catch (Exception ex)
        {
            Logger.Warn("Failed to get display info." + ex);
            return null;
        }
    }

    private static async Task<List<MonitorItem>> GetMonitorList(CancellationToken cancelToken)
    {
        // No await here: this stays a lazy async sequence and is only enumerated at the final
        // ToListAsync, after the connection dictionary exists.
        var basicParams = WmiSearcherHelper.GetClassInstancesAsync(@"root\wmi", "WmiMonitorBasicDisplayParams", cancelToken)
            .Select(x => new
            {
                InstanceName = x["InstanceName"].GetString(),
                MaxHorizontalImageSize = x["MaxHorizontalImageSize"].GetUInt8(),
                MaxVerticalImageSize = x["MaxVerticalImageSize"].GetUInt8(),
            });
        // The connection types are put into a dictionary keyed by InstanceName so each
        // basic-parameter row can look up its own; a repeated instance name makes the dictionary
        // build fail.
        var connectionParams = await WmiSearcherHelper.GetClassInstancesAsync(@"root\wmi", "WmiMonitorConnectionParams",
                cancelToken)
            .Select(x => new
            {
                InstanceName = x["InstanceName"].GetString(),
                ConnectionType = x["VideoOutputTechnology"].GetUInt32(),
            }).ToDictionaryAsync(x => x.InstanceName,
                x => (DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY)x.ConnectionType, cancellationToken: cancelToken);
        // A monitor with no connection entry gets a null InterfaceName. A connection type that
        // GetConnectionTypeName does not list throws, and that exception reaches GetDisplayInfo
        // and makes it return null.
        return await basicParams.Select(basicParam =>
                new MonitorItem()
                {
                    DeviceName = basicParam.InstanceName,
                    Width = basicParam.MaxHorizontalImageSize,
                    Height = basicParam.MaxVerticalImageSize,
                    Edid = GetEdid(basicParam.InstanceName),
                    InterfaceName = connectionParams.TryGetValue(basicParam.InstanceName, out var connectionType)
                        ? GetConnectionTypeName(connectionType)
                        : null,
                })
            .ToListAsync(cancelToken);
    }

    /// <summary>
    /// The callback runs once per active monitor, and index numbers the screens from 1 in
    /// enumeration order.
    /// </summary>
    private static unsafe List<ScreenItem> GetScreenItems()
    {
        var screenList = new List<ScreenItem>();
        int index = 1;
        PInvoke.EnumDisplayMonitors(HDC.Null, null, (hMonitor, _, rect, _) =>
        {
            // cbSize must be the size of the extended struct, or GetMonitorInfo does not fill
            // szDevice, the device name that the display-settings lookup below relies on.
            var monitorInfo = new MONITORINFOEXW
            {
                monitorInfo = { cbSize = (uint)Marshal.SizeOf(typeof(MONITORINFOEXW)) }
            };
            PInvoke.GetMonitorInfo(hMonitor, ref monitorInfo.monitorInfo);
            // Get dpi for monitor
            PInvoke.GetDpiForMonitor(hMonitor, MONITOR_DPI_TYPE.MDT_EFFECTIVE_DPI, out uint dpiX, out uint dpiY);
            // Calculate scale for monitor
            double screenDpiScale = dpiX / 96.0;

            // Get the display settings
            DEVMODEW lpDevMode = new DEVMODEW();
            // EnumDisplaySettingsEx requires dmSize to be set before the call.
            lpDevMode.dmSize = (ushort)Marshal.SizeOf(typeof(DEVMODEW));
            if (PInvoke.EnumDisplaySettingsEx(monitorInfo.szDevice.ToString(),
                    ENUM_DISPLAY_SETTINGS_MODE.ENUM_CURRENT_SETTINGS, ref lpDevMode, 0))
            {
                // The effective scale is multiplied by the ratio of the mode's pixel width to the
                // width of the monitor rectangle. Example: scale 1.5, mode width 3840 and
                // rectangle width 2560 give 1.5 × 3840 / 2560 = 2.25.
                screenList.Add(new ScreenItem()
                {
                    Index = index++,
                    DpiScale = screenDpiScale * lpDevMode.dmPelsWidth / (rect->right - rect->left),
                    PixelWidth = (int)lpDevMode.dmPelsWidth,
                    PixelHeight = (int)lpDevMode.dmPelsHeight,
                    Frequency = (int)lpDevMode.dmDisplayFrequency
                });
            }
            else
            {
                // Without display settings the screen still gets an index and the raw DPI scale;
                // its pixel size and frequency keep their defaults.
                screenList.Add(new ScreenItem()
                {
                    Index = index++,
                    DpiScale = screenDpiScale
                });
            }


            // Returning true tells the enumeration to go on to the next monitor.
            return true;
        }, 0);
        return screenList;
    }

    private static byte[]? GetEdid(string name)
    {
        // One trailing "_0" is removed to turn the WMI instance name into the path under the Enum
        // key; for example "DISPLAY\X\Y_0" becomes "DISPLAY\X\Y". Any other suffix is left as it
        // is.
        if (name.EndsWith("_0"))
        {
            name = name[..^2];
        }

        using var key = Registry.LocalMachine.OpenSubKey($@"SYSTEM\CurrentControlSet\Enum\{name}\Device Parameters");
        // A missing key, a missing value or a value that is not binary all give null.
        return key?.GetValue("EDID") as byte[];
    }

    private static string GetConnectionTypeName(DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY connectionType)
    {
        // Turns the connection technology into a readable label; any value not listed here throws.
        return connectionType switch
        {
            DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY.DISPLAYCONFIG_OUTPUT_TECHNOLOGY_OTHER => "unknown",
            DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY.DISPLAYCONFIG_OUTPUT_TECHNOLOGY_INTERNAL => "Internal",
            DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY.DISPLAYCONFIG_OUTPUT_TECHNOLOGY_HD15 => "VGA",
            DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY.DISPLAYCONFIG_OUTPUT_TECHNOLOGY_SVIDEO => "S-video",
            DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY.DISPLAYCONFIG_OUTPUT_TECHNOLOGY_COMPOSITE_VIDEO => "Composite video",
            DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY.DISPLAYCONFIG_OUTPUT_TECHNOLOGY_COMPONENT_VIDEO => "Component video",
            DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY.DISPLAYCONFIG_OUTPUT_TECHNOLOGY_DVI => "DVI",
            DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY.DISPLAYCONFIG_OUTPUT_TECHNOLOGY_HDMI => "HDMI",
            DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY.DISPLAYCONFIG_OUTPUT_TECHNOLOGY_LVDS => "LVDS",
            DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY.DISPLAYCONFIG_OUTPUT_TECHNOLOGY_D_JPN => "Japanese D",
            DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY.DISPLAYCONFIG_OUTPUT_TECHNOLOGY_SDI => "SDI",
            DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY.DISPLAYCONFIG_OUTPUT_TECHNOLOGY_DISPLAYPORT_EXTERNAL =>
                "DisplayPort external",
            DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY.DISPLAYCONFIG_OUTPUT_TECHNOLOGY_DISPLAYPORT_EMBEDDED =>
                "DisplayPort embedded",
            DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY.DISPLAYCONFIG_OUTPUT_TECHNOLOGY_UDI_EXTERNAL => "UDI external",
            DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY.DISPLAYCONFIG_OUTPUT_TECHNOLOGY_UDI_EMBEDDED => "UDI embedded",
            DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY.DISPLAYCONFIG_OUTPUT_TECHNOLOGY_SDTVDONGLE => "SDTV dongle",
            DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY.DISPLAYCONFIG_OUTPUT_TECHNOLOGY_MIRACAST => "Miracast",
            DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY.DISPLAYCONFIG_OUTPUT_TECHNOLOGY_INDIRECT_WIRED => "Indirect wired",
            DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY.DISPLAYCONFIG_OUTPUT_TECHNOLOGY_INDIRECT_VIRTUAL => "Indirect virtual",
            _ => throw new ArgumentOutOfRangeException(nameof(connectionType), connectionType, null)
        };
    }
}
