/*
 * Exposes multi-device casting queries and availability-change notifications to a caller that
 * passes dynamic inputs and callback delegates. The support and availability queries await
 * ByodApi, log the outcome under a trace token and rethrow any failure. Availability JSON is
 * always reshaped into an object with audio, video and console flags. A static constructor hooks
 * ByodApi's availability event once. Callers register a callback under a generated GUID token and
 * unregister with that token, and each event is pushed to the callbacks found in the shared static
 * dictionary.
 */
using System;
using System.Collections.Concurrent;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using UC.Byod;
using UC.Common;
using UC.Common.Logging;

namespace UC.Electron
{
    /// <summary>
    /// 多设备投屏API
    /// </summary>
    public class Byod
    {
        /// <summary>
        /// Runs once, before the class is first used, so the event handler is attached a single
        /// time however many Byod instances are created.
        /// </summary>
        static Byod()
        {
            Logger.Info("Byod static constructor: registering event handlers");
            ByodApi.AvailableChanged += ByodApi_AvailableChanged;
        }

        /// <summary>
        /// 检查系统是否支持多设备投屏
        /// </summary>
        public async Task<object?> SupportedAsync(dynamic a)
        {
            var trace = TraceToken.Newest;
            try
            {
                Logger.Info($"[{trace}]Byod.SupportedAsync");
                var supported = await ByodApi.IsSupportedAsync();
                Logger.Info($"[{trace}]Byod.SupportedAsync success, supported: {supported}");
                return supported;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]Byod.SupportedAsync error: {ex}");
                // A bare throw keeps the original stack trace, so the caller still sees the
                // failure after it has been logged.
                throw;
            }
        }

        /// <summary>
        /// 获取当前多设备投屏通道占用情况
        /// </summary>
        public async Task<object?> AvailableAsync(dynamic a)
        {
            var trace = TraceToken.Newest;
            try
            {
                Logger.Info($"[{trace}]Byod.AvailableAsync");
                var ret = await ByodApi.GetAvailableAsync();
                object? result = BuildByodAvailable(ret);

                Logger.Info($"[{trace}]Byod.AvailableAsync success, ret: {ret}");
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]Byod.AvailableAsync error: {ex}");
                throw;
            }
        }

        /// <summary>
        /// A null node, missing key or null value becomes false, so {"Audio":true} gives audio
        /// true, video false and console false; a non-object node or non-boolean value throws
        /// instead.
        /// </summary>
        private static object? BuildByodAvailable(JsonNode? jsonNode)
        {
            var jobj = jsonNode?.AsObject();
            return new
            {
                audio = jobj?["Audio"]?.GetValue<bool>() ?? false,
                video = jobj?["Video"]?.GetValue<bool>() ?? false,
                console = jobj?["Console"]?.GetValue<bool>() ?? false
            };
        }
        /// <summary>
        /// 接收多设备投屏通道占用变化事件
        /// </summary>
        public async Task<object?> AvailableChanged(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string token = Guid.NewGuid().ToString();
                // A missing or wrongly typed callback throws here, and the error is logged and
                // rethrown below.
                Func<object?, Task<object?>> callback = (Func<object?, Task<object?>>)input.callback;

                Logger.Info($"[{trace}]Byod.AvailableChanged subscribe, token: {token}");
                bool result = AvailableChangedSubscribers.TryAdd(token, callback);
                Logger.Info($"[{trace}]Byod.AvailableChanged subscribe success, token: {token}, result: {result}");

                // A GUID collision is practically impossible, but a failed add would return an
                // empty string rather than a token.
                return await Task.FromResult(result ? token : string.Empty);
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]Byod.AvailableChanged error: {ex}");
                throw;
            }
        }

        public async Task<object?> UnAvailableChanged(dynamic input)
        {
            var trace = TraceToken.Newest;
            try
            {
                string token = (string)input.token;

                Logger.Info($"[{trace}]Byod.UnAvailableChanged unsubscribe, token: {token}");
                // An unknown or already removed token returns false rather than throwing.
                bool result = AvailableChangedSubscribers.TryRemove(token, out _);
                Logger.Info($"[{trace}]Byod.UnAvailableChanged unsubscribe success, token: {token}, result: {result}");

                return await Task.FromResult(result);
            }
            catch (Exception ex)
            {
                Logger.Error($"[{trace}]Byod.UnAvailableChanged error: {ex}");
                throw;
            }
        }

        private static void ByodApi_AvailableChanged(object? sender, AvailableChangedEventArgs e)
        {
            Logger.Info($"Byod.ByodApi_AvailableChanged, avai: {e.Available}");
            foreach (var subscriber in AvailableChangedSubscribers)
            {
                // Each callback runs on its own unawaited thread-pool task, so a slow subscriber
                // delays neither the event source nor other subscribers.
                _ = Task.Run(() =>
                {
                    try
                    {
                        Logger.Debug($"Byod.ByodApi_AvailableChanged notify available to subscriber: {subscriber.Key}");
                        // Only exceptions thrown synchronously by the callback reach the catch
                        // below, because the Task it returns is discarded.
                        subscriber.Value(BuildByodAvailable(e.Available));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Byod.ByodApi_AvailableChanged notify error, token: {subscriber.Key}, {ex}");
                    }
                });
            }
        }

        /// <summary>
        /// Keyed by subscription token; at runtime dynamic is object, so the Func&lt;object?,
        /// Task&lt;object?&gt;&gt; callbacks stored here match this type.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Func<dynamic?, Task<dynamic?>>> AvailableChangedSubscribers = new();
    }
}
