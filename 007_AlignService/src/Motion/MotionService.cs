using System.Text.Json.Nodes;
using Microsoft.Win32;
using UC.Common.Logging;
using Win.Communication.UDI;

namespace Align.Service.Motion;

public class MotionService : IAlignService
{
    public static readonly MotionService Instance = new();

    private MotionService()
    {
    }

    /// <summary>
    /// Sends a request asynchronously to enable or disable motion detection on the device.
    /// </summary>
    /// <param name="disable">true to disable motion detection; false to enable motion detection.</param>
    /// <returns>A task that represents the asynchronous operation of updating the motion detection state.</returns>
    private static async Task DisableMotionAsync(bool disable)
    {
        string command = "/v1/device/ultrasonic/detection/human/enable";

        // The request carries "enable", the inverse of the disable argument: disable=true sends
        // {"enable":false}.
        var param = new JsonObject { { "enable", !disable } }.ToJsonString();
        // The value 3000 is passed as the request timeout. The result is only logged and never
        // checked, so a failed request is still followed by a "success" log in the caller.
        string result = await UdiCommunication.GetInstance().PostReqeustAsync(command, param, 3000);
        Logger.Info($"Udi post: {command}, param: {param}, result: {result}");
    }

    /// <summary>
    /// Initializes motion detection settings asynchronously based on the current system registry value.
    /// </summary>
    /// <remarks>This method checks the 'DisableMotion' registry value to determine whether motion detection
    /// should be enabled or disabled, and applies the corresponding configuration. Any exceptions that occur during
    /// registry access or configuration are caught and logged internally.</remarks>
    /// <returns>A task that represents the asynchronous initialization operation.</returns>
    private async Task InitMotionAsync()
    {
        try
        {
            using RegistryKey rootKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            using RegistryKey? motionKey = rootKey.OpenSubKey(@"SOFTWARE\SOLLEVO\AlignSetting\Motion");

            // Only a DWORD value of exactly 1 disables detection. A missing key, a missing value,
            // another number, or a string "1" all enable it.
            if ((motionKey?.GetValue("DisableMotion") as int?) == 1)
            {
                Logger.Info("Init disable motion");
                await DisableMotionAsync(true);
                Logger.Info("Init disable motion success");
            }
            else
            {
                Logger.Info("Init enable motion");
                await DisableMotionAsync(false);
                Logger.Info("Init enable motion success");
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"Init motion error: {ex}");
        }
    }


    /// <summary>
    /// Starts the asynchronous initialization of motion detection for the device.
    /// </summary>
    /// <remarks>Call this method to enable or disable motion detection for the device as configured in the
    /// registry. The operation runs asynchronously and does not block the calling thread. After invoking this method,
    /// motion detection state will be updated according to the registry value. To monitor the result or handle errors,
    /// additional mechanisms may be required.</remarks>
    public void Start()
    {
        Logger.Info("Motion service start");
        Task.Run(InitMotionAsync);
    }

    public void Stop()
    {
        Logger.Info("Motion service stop");
    }
}
