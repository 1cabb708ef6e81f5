/*
 * Serves an audio device query to a dynamic caller: it reads a requested type string, maps it to a
 * UDataFlow filter, fetches devices from UC.Audio.AudioApi and projects each into an anonymous
 * object with a string DataFlow. Each call logs start, success count or error under one trace
 * token.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using UC.Common;
using Logging = UC.Common.Logging;
using UC.Audio;

namespace UC.Electron
{
    public class AudioApi
    {   
         public async Task<object> GetSupportedAudioListAsync(dynamic input)
         {
            var trace = TraceToken.Newest;
            try
            {
                // A null input or a missing type falls back to "capture".
                string type = input?.type ?? "capture";
                Logging.Logger.Info($"[{trace}]AudioApi.GetSupportedAudioListAsync, type: {type}");
                UDataFlow dataFlow;
                // Matching ignores case, so "Render" selects eRender, and any other string, such
                // as "both", selects eAll.
                switch (type?.ToLower())
                {
                    case "capture":
                        dataFlow = UDataFlow.eCapture;
                        break;
                    case "render":
                        dataFlow = UDataFlow.eRender;
                        break;
                    default:
                        dataFlow = UDataFlow.eAll;
                        break;
                }
                // Each device's DataFlow goes back through ConvertDataFlowToType.
                var devices = (await UC.Audio.AudioApi.GetSupportedAudioListAsync(dataFlow))
                    .Select(device => new
                {
                    EndpointId = device.EndpointId,
                    DeviceId = device.DeviceId,
                    Name = device.Name,
                    DataFlow = ConvertDataFlowToType(device.DataFlow),
                    IsBuiltIn = device.IsBuiltInAudioDevice,
                    IsDefault = device.IsDefaultAudioDevice
                }).ToList();
                Logging.Logger.Info($"[{trace}]AudioApi.GetSupportedAudioListAsync success, count: {devices.Count}");
                return await Task.FromResult(devices);
            }
            catch (Exception ex)
            {
                Logging.Logger.Error($"[{trace}]AudioApi.GetSupportedAudioListAsync error: {ex}");
                // The bare throw keeps the original stack trace for the caller.
                throw;
            }
         }

        /// <summary>
        /// Any value other than eRender and eCapture, including eAll, maps to "unknown".
        /// </summary>
        private static string ConvertDataFlowToType(UDataFlow dataFlow)
        {
            switch (dataFlow)
            {
                case UDataFlow.eRender:
                    return "render";
                case UDataFlow.eCapture:
                    return "capture";
                default:
                    return "unknown";
            }
        }
    }
}
