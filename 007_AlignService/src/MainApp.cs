/*
 * Picks which align services run on this device and drives their lifecycle. Building the singleton
 * sets up logging under the common application data folder and hooks the shared Logger and
 * unhandled exceptions. Start reads the system information and fills m_alignServices from the
 * device flags. It then sets up the UDI link for the services that implement its server interface,
 * starts the pipe server, and starts each service in list order. Stop closes the pipe server and
 * then stops each service in that same order.
 */
using System;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Collections.Generic;

using Cvte.IO;
using UC.Common;
using UC.Common.Pipe;
using UC.Common.Logging;
using Align.Service.Hotspot;
using Align.Service.Motion;
using Align.Service.Byod;
using Align.Service.AlignTools;
using Align.Service.MultiAudioTool;
using Align.Service.AppInstaller;
using Align.Service.ProcessLauncher;
using Align.Service.Ingest;
using Win.Communication.UDI;

namespace Align.Service
{
    class MainApp
    {
        /// <summary>
        /// The instance is created by the type's static initialization, so the log setup and
        /// handler hooks run once per process before Instance is read.
        /// </summary>
        public readonly static MainApp Instance = new MainApp();

        /// <summary>
        /// The order in which services are added is the order they start and stop in. It also
        /// decides which services StartUdiServer can see.
        /// </summary>
        private readonly List<IAlignService> m_alignServices = [];

        public string DataDir { get; }

        public string LogDir { get; }

        public string TempDir { get; }

        private MainApp()
        {
            DataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Constant.Publisher, Constant.ProductName);
            // DataDir is CommonApplicationData\publisher\product; the main mode logs into its
            // Logs\Main subfolder.
            LogDir = Path.Combine(DataDir, "Logs", "Main");
            TempDir = Path.Combine(DataDir, "Temp");
            Log.Init(new LogInitInfo { LogFolder = LogDir, IsUseConsoleLog = true });
            Log.Info("============================================================");
            Log.Info("MainApp start");
            // Forwards UC.Common log events into this log; Verbose is written at Debug level, and
            // unlisted levels go to Info.
            Logger.Logging += Logger_Logging;
            // Exceptions that no code catches, on any thread, are written as Fatal; logging them
            // does not keep the process alive.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        }

        private void Logger_Logging(object sender, LoggingEventArgs e)
        {
            switch (e.Level)
            {
                case Logger.Level.Debug:
                case Logger.Level.Verbose:
                    Log.Debug(e.Message);
                    break;
                case Logger.Level.Warn:
                    Log.Warn(e.Message);
                    break;
                case Logger.Level.Error:
                    Log.Error(e.Message);
                    break;
                case Logger.Level.Fatal:
                    Log.Fatal(e.Message);
                    break;
                default:
                    Log.Info(e.Message);
                    break;
            }
        }

        internal void Start()
        {
            // Separate stopwatches time the whole start, the service selection and the pipe server
            // startup, so each step's cost appears in the log.
            var mainAppStopwatch = Stopwatch.StartNew();
            var systemInformation = SystemInformation.Current;
            Log.Info($"System sku: {systemInformation.SystemSKU}");
            Log.Info($"System model: {systemInformation.SystemModel}");
            Log.Info($"System manufacturer: {systemInformation.SystemManufacturer}");
            Log.Info($"System sn: {systemInformation.SerialNumber}");
            Log.Info($"System device, ifp7: {systemInformation.IsElnebexIfp7}, box3: {systemInformation.IsElnebexBox3}, box5: {systemInformation.IsElnebexBox5}, bar75: {systemInformation.IsElnebexBar75}");
            var selectServicesStopwatch = Stopwatch.StartNew();
            // AppInstallerService is added on every device and ProcessLauncher is added last on
            // every device; the others depend on the model flags. Example: with the Ifp7 flag and
            // the general flag set, the list is AppInstaller, Ingest, Lt6911, ByodConfig, Motion,
            // Hotspot, AudioSrv, AlignTools and ProcessLauncher. That is nine services;
            // MultiAudioTool is skipped because Ifp7 is set.
            m_alignServices.Add(AppInstallerService.Instance);
            if (systemInformation.IsElnebexBox5 || systemInformation.IsElnebexBar75 || systemInformation.IsElnebexIfp7)
            {
                m_alignServices.Add(IngestService.Instance);
                m_alignServices.Add(Lt6911Service.Instance);
                if (systemInformation.IsElnebexBar75 || systemInformation.IsElnebexIfp7)
                {
                    m_alignServices.Add(ByodConfigService.Instance);
                }
                if (systemInformation.IsElnebexIfp7)
                {
                    m_alignServices.Add(MotionService.Instance);
                    m_alignServices.Add(HotspotService.Instance);
                }
                if (systemInformation.IsElnebexBar75)
                {
                    m_alignServices.Add(ByodService.Instance);
                }
            }
            if (systemInformation.IsElnebex)
            {
                m_alignServices.Add(AudioSrvService.Instance);
                m_alignServices.Add(AlignToolsService.Instance);
                // StartUdiServer is called at this point, before MultiAudioToolService and
                // ProcessLauncher are added. Only the services already in the list can supply UDI
                // APIs.
                StartUdiServer();
            }
            if (!systemInformation.IsElnebexIfp7)
            {
                m_alignServices.Add(MultiAudioToolService.Instance);
            }
            m_alignServices.Add(ProcessLauncher.ProcessLauncher.Instance);
            Log.Info($"Selected {m_alignServices.Count} align service(s) in {selectServicesStopwatch.ElapsedMilliseconds} ms: {string.Join(", ", m_alignServices.Select(x => x.GetType().Name))}");
            var pipeServerStopwatch = Stopwatch.StartNew();
            // The pipe server is running before any service's Start is called.
            PipeServer.Instance.Start();
            Log.Info($"Pipe server startup completed in {pipeServerStopwatch.ElapsedMilliseconds} ms");
            StartServices();

            Log.Info($"MainApp startup completed in {mainAppStopwatch.ElapsedMilliseconds} ms");
        }

        private void StartServices()
        {
            var startServicesStopwatch = Stopwatch.StartNew();
            // Services start one after another on this thread. If one throws, the services after
            // it are not started and the exception leaves Start.
            m_alignServices.ForEach(x => x.Start());
            Log.Info($"Start services success in {startServicesStopwatch.ElapsedMilliseconds} ms");
        }

        private void StartUdiServer()
        {
            // Any UDI failure is logged and swallowed, so startup goes on without the UDI link.
            try
            {           
                // 从已有的服务对象中提取 IUdiServerService 实例
                var udiServices = m_alignServices.OfType<IUdiServerService>().ToList();

                // 如果有 UDI 服务，注册其 API，避免在 InitBilateralLink 之后再注册导致订阅信息不一致
                if (udiServices.Any())
                {
                    // The APIs from every matching service are merged into one list and passed in
                    // a single InitBilateralLink call.
                    var apis = udiServices.SelectMany(x => x.GetRegisterApis()).ToList();
                    Log.Info($"Registering {apis.Count} UDI API(s) from {udiServices.Count} interface(s)");
                    UdiCommunication.GetInstance().InitBilateralLink(Constant.AlignSvcToken, Constant.AlignSvcAppId, apis);
                }

                // This link is set up on every call, even when no service supplied APIs, and is
                // given an empty list.
                UdiCommunication.GetInstance().InitUnidirectionalLink(Constant.AlignSvcToken, new List<string>());

                // 启动 UDI 服务
                UdiCommunication.GetInstance().Start();

                Log.Info("Init Udi success");
            }
            catch (Exception ex)
            {
                Log.Error($"Init Udi error: {ex}");
            }
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Log.Fatal(e.ExceptionObject.ToString());
        }

        internal void Stop()
        {
            PipeServer.Instance.Stop();
            // If a service's Stop throws, the services after it are not stopped and the exception
            // goes to the caller; MainService.OnStop catches and logs it.
            m_alignServices.ForEach(service => service.Stop());
        }
    }
}
