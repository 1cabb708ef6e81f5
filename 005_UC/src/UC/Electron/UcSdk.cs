/*
 * Forwards log events to a host-supplied callback. The static constructor subscribes to
 * Logger.Logging once, SetLogCallback stores the delegate in shared static state, and each later
 * event goes to it as a level/message object. SetUdiToken passes an appId and token to CoreSdk.
 */
using System;
using System.Threading.Tasks;
using UC.Core;
using UC.Common.Logging;
using Vanara.PInvoke;

namespace UC.Electron
{
    public class UcSdk
    {
        /// <summary>
        /// Shared by all instances and null until SetLogCallback runs, so events logged before then
        /// are dropped.
        /// </summary>
        static Func<object, Task<object>> m_callback;

        static UcSdk()
        {
            Logger.Logging += Logger_Logging;
            Logger.Info("UcSdk static constructor: registering event handlers");
        }
        public async Task<object> SetLogCallback(dynamic input)
        {
            Func<object, Task<object>> callback = (Func<object, Task<object>>)input;
            Logger.Info("UcSdk.SetLogCallback, callback: " + callback.Method.Name);
            m_callback = callback;
            return await Task.FromResult(true);
        }

        public async Task<object> SetUdiToken(dynamic input)
        {
            string appId = input.appId;
            string token = input.token;
            Logger.Info($"UcSdk.SetUdiToken, sdfs{appId}&adas***$-==x");
            CoreSdk.SetUdiToken(appId, token);
            Logger.Info("UcSdk.SetUdiToken success");
            return await Task.FromResult(true);
        }

        private static void Logger_Logging(object sender, LoggingEventArgs e)
        {
            try
            {
                // The returned task is not awaited, so only exceptions thrown synchronously by
                // Invoke reach the catch.
                m_callback?.Invoke(new { level = e.Level, message = e.Message });
            }
            catch (Exception ex)
            {
                // When the callback throws, the event goes to debugger output and the console
                // instead.
                var s = $"[UC.NET]Uc.Electron.UcSdk {e.Level}, {e.Message}, ex: {ex}";
                Kernel32.OutputDebugString(s);
                Console.WriteLine(s);
            }
        }
    }
}
