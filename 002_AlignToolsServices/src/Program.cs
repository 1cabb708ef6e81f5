using Align.Tools.Core;
using Align.Tools.Services;
using Cvte.IO;
using Win.Communication.UDI;

namespace Align.Tools;

/// <summary>
/// Align.Tools.exe: Align.Service starts it in the user's session and ends it with the UDI message
/// /v1/aligntools/stop. It hosts AirplayVerifyCodeService; it also stops when its input ends.
/// </summary>
internal static class Program
{
    internal static async Task Main()
    {
        Logger.Logger.Init(new LogInitInfo { LogFolder = CommonDefine.LogDirectory, IsUseConsoleLog = true });
        Logger.Logger.Info("Align.Tools start");

        var service = new AirplayVerifyCodeService();
        var stopRequested = new TaskCompletionSource();
        var udi = UdiCommunication.GetInstance();
        EventHandler<NotifyInfo> onNotify = (_, e) =>
        {
            if (e.EventName == CommonDefine.StopTopic)
            {
                stopRequested.TrySetResult();
            }
        };
        udi.NotifyReceived += onNotify;
        try
        {
            udi.InitBilateralLink(CommonDefine.UdiToken, CommonDefine.UdiAppId, service.GetRegisterApis());
            udi.InitUnidirectionalLink(CommonDefine.UdiToken, [CommonDefine.StopTopic, .. service.GetMonitorApis()]);
            udi.Start();
        }
        catch (Exception ex)
        {
            Logger.Logger.Error($"Start UDI link failed: {ex.Message}");
        }

        service.StartUdiCommunication();
        await service.StartAsync();
        Logger.Logger.Info($"{service.Name} started");

        var inputEnded = Task.Run(() =>
        {
            while (Console.In.ReadLine() != null)
            {
            }
        });
        await Task.WhenAny(stopRequested.Task, inputEnded);
        Logger.Logger.Info(stopRequested.Task.IsCompleted ? "Stop message received" : "Input ended");

        await service.StopAsync();
        service.StopUdiCommunication();
        udi.NotifyReceived -= onNotify;
        Logger.Logger.Info("Align.Tools end");
    }
}
