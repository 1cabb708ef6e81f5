/*
 * Hosts the WPF App inside the Visual Basic single-instance application framework. Main hands the
 * arguments to Run, and the framework calls OnStartup in the first process. That process sets up
 * logging and refuses to start unless the Windows user is Skype and the device is a Bar or Ifp; it
 * then blocks in the WPF App's Run. Later launches reach OnStartupNextInstance in the running
 * process, which repeats both checks and forwards the new command line to the WPF App. A static
 * handler copies every Logger event into the Cvte log.
 */
using System;
using Microsoft.VisualBasic.ApplicationServices;
using UC.Common.Logging;
using Byod.Utils;

namespace Byod
{
    /// <summary>
    /// WPF应用程序包装类，处理单实例和命令行参数
    /// </summary>
    class ByodApp : WindowsFormsApplicationBase
    {
        /// <summary>
        /// Assigned only in OnStartup, just before the WPF loop starts, and never cleared, so
        /// launches arriving while that loop runs find it set.
        /// </summary>
        private App m_wpfApp;

        public ByodApp()
        {
            // 启用单实例模式，后续启动转交给已运行的实例
            IsSingleInstance = true;
        }

        /// <summary>
        /// Logging is set up before the checks so their lines reach the file log. Because ||
        /// short-circuits, the device check is neither run nor logged when the user check fails.
        /// </summary>
        protected override bool OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // 初始化基本日志系统
            InitializeBasicLogging();

            // 在启动应用程序之前，先检查环境
            if (!CheckIsSkypeUser() || !CheckCanRun())
            {
                Logger.Info("[ByodApp]OnStartup: Cannot start - either not Skype user or device not supported");
                return false;
            }

            m_wpfApp = new App();
            // Blocks until the WPF application shuts down.
            m_wpfApp.Run();

            // Returning false once the WPF loop has ended tells the framework not to start its own
            // main form and message loop, so Run returns and the process ends.
            return false;
        }

        /// <summary>
        /// The checks run again on each later launch, so a request made under another account or on
        /// an unsupported device is logged and dropped.
        /// </summary>
        protected override void OnStartupNextInstance(StartupNextInstanceEventArgs e)
        {
            base.OnStartupNextInstance(e);

            Logger.Info("[ByodApp]Other instance called, args: " + string.Join(" ", e.CommandLine));

            // 检查是否还是Skype用户（防止用户切换）
            if (!CheckIsSkypeUser())
            {
                Logger.Info("[ByodApp]OnStartupNextInstance: Current user is not Skype, ignoring startup request");
                return;
            }

            // 检查设备类型是否仍然支持
            if (!CheckCanRun())
            {
                Logger.Info("[ByodApp]OnStartupNextInstance: Device not supported, ignoring startup request");
                return;
            }

            // Null only if a launch arrives before OnStartup has created the App; that request is
            // then dropped.
            if (m_wpfApp != null)
            {
                m_wpfApp.SecondArgs(e.CommandLine);
            }
        }

        /// <summary>
        /// 初始化基本日志系统
        /// </summary>
        private static void InitializeBasicLogging()
        {
            // Logs go to SOLLEVO\Byod\Logs under roaming AppData, with console output as well. If
            // Init throws, the error goes only to the console and the Logging handler is never
            // attached.
            try
            {
                // 创建日志目录
                var logFolder = System.IO.Path.Combine(
                    System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SOLLEVO", "Byod"),
                    "Logs");

                Cvte.IO.Log.Init(new Cvte.IO.LogInitInfo
                {
                    LogFolder = logFolder,
                    IsUseConsoleLog = true
                });

                // 订阅日志事件
                Logger.Logging += Logger_Logging;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[ByodApp]Failed to initialize basic logging: {ex.Message}");
            }
        }

        /// <summary>
        /// 处理日志事件
        /// </summary>
        private static void Logger_Logging(object sender, LoggingEventArgs e)
        {
            // Each level goes to the Cvte method of the same name, except Verbose, which is
            // written as Debug; any unlisted level falls back to Info.
            switch (e.Level)
            {
                case Logger.Level.Verbose:
                case Logger.Level.Debug:
                    Cvte.IO.Log.Debug(e.Message);
                    break;
                case Logger.Level.Info:
                    Cvte.IO.Log.Info(e.Message);
                    break;
                case Logger.Level.Warn:
                    Cvte.IO.Log.Warn(e.Message);
                    break;
                case Logger.Level.Error:
                    Cvte.IO.Log.Error(e.Message);
                    break;
                case Logger.Level.Fatal:
                    Cvte.IO.Log.Fatal(e.Message);
                    break;
                default:
                    Cvte.IO.Log.Info(e.Message);
                    break;
            }
        }

        /// <summary>
        /// 检查当前用户是否为Skype用户
        /// </summary>
        private static bool CheckIsSkypeUser()
        {
            try
            {
                string currentUser = Environment.UserName;
                // Case is ignored, so "skype" or "SKYPE" also pass.
                bool isSkype = string.Equals(currentUser, "Skype", StringComparison.OrdinalIgnoreCase);

                Logger.Info($"User check: Current user = '{currentUser}', IsSkypeUser = {isSkype}");

                if (!isSkype)
                {
                    Logger.Warn($"Application requires Skype user, current user is '{currentUser}'");
                }

                return isSkype;
            }
            catch (Exception ex)
            {
                Logger.Error($"Error checking current user: {ex.Message}");
                // A failure reading the user name counts as not Skype, which blocks startup.
                return false;
            }
        }

        /// <summary>
        /// 检查设备类型是否支持ByodApp运行
        /// </summary>
        private static bool CheckCanRun()
        {
            DeviceType deviceType = SystemHelper.CurrentDeviceType;
            // Every DeviceType value except Bar and Ifp is refused.
            bool canRun = deviceType == DeviceType.Bar || deviceType == DeviceType.Ifp;

            Logger.Info($"[ByodApp]Device check: Type = {deviceType}, CanRun = {canRun}");
            return canRun;
        }

        /// <summary>
        /// WPF needs its UI thread to be a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            new ByodApp().Run(args);
        }
    }
}
