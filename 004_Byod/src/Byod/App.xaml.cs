/*
 * Sets up localization when constructed, starts configuration, device and BYOD services in the
 * background when the app starts up, and acts on command-line arguments received at startup or
 * passed to SecondArgs. Argument handling is guarded by an interlocked flag so that only one batch
 * runs at a time. Each batch waits for the shared initialization task before acting. "--guide"
 * opens guide and control windows chosen by device type. "--enter" either shows a tips window
 * during a Teams meeting or hands the request to the BYOD manager.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Byod.Localizations;
using Byod.Services;
using Byod.Utils;
using Byod.Windows;
using Cvte.Windows.Localization;
using UC.Byod;
using UC.Common;
using UC.Common.Logging;
using UC.Core;
using UC.Model.Byod;

namespace Byod
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Gets the current application instance.
        /// </summary>
        public static new App Current => (App)Application.Current;
        
        private readonly ConfigurationService _configService;
        private readonly ByodManagerBase _byodManager;
        /// <summary>
        /// Holds 0 when idle and 1 while a batch of arguments is being handled. It is set by
        /// CompareExchange and reset in the finally block.
        /// </summary>
        private int _isProcessingArgs = 0;
        /// <summary>
        /// Starts as an already-completed task, so a batch that arrives before App_Startup assigns
        /// the real task does not wait.
        /// </summary>
        private Task _initializeTask = Task.CompletedTask;
        
        public App()
        {
            // Loads the resources of App.xaml; ByodApp starts this App itself, so the generated Main
            // that would do it is not used.
            InitializeComponent();

            // Initialize singleton instances
            _configService = ConfigurationService.Instance;
            _byodManager = ByodManagerBase.Instance;

            // Set application properties
            ShutdownMode = ShutdownMode.OnExplicitShutdown;
            
            // Wire up startup event
            Startup += App_Startup;

            // Initialize localization
            InitializeLocalization();
        }
        private static void InitializeLocalization()
        {
            Lang.Sources.Add(new YamlCSharpLangSource());
            Lang.Default = new CultureInfo("en");
            // Uses the parent of the UI culture, so a UI culture of "en-US" yields "en".
            Lang.Current = new CultureInfo(CultureInfo.CurrentUICulture.Parent.Name);
        }
        private void App_Startup(object sender, StartupEventArgs e)
        {
             // Neither task is awaited, so the startup handler returns at once; argument
             // handling waits for service initialization before acting.
             _initializeTask = InitializeServices().NoWarning();
             ProcessStartupArgumentsAsync(e.Args).NoWarning();
        }
        
        public void SecondArgs(ReadOnlyCollection<string> args)
        {
            ProcessStartupArgumentsAsync(args).NoWarning();
        }
        
        private async Task InitializeServices()
        {
            // Set UDI token
            CoreSdk.SetUdiToken("YOUR_APP_ID", "YOUR_UDI_TOKEN");
            
            // Initialize services and start device listening
            DeviceService.Instance.InitializeServices();
            DeviceService.Instance.StartListening();
            ByodApi.SetUdiToken("YOUR_APP_ID", "YOUR_UDI_TOKEN");
            // These are awaited in sequence, so the BYOD manager initializes only after
            // configuration has finished.
            await _configService.InitializeAsync();
            await _byodManager.InitializeAsync();
            
            // Initialize device IDs
            await ByodService.Instance.InitializeDeviceIdsAsync();

            // Start camera and microphone monitoring only for IFP devices
            if (SystemHelper.IsIfpDevice)
            {
                ByodService.Instance.EnableCameraMonitoring();
                ByodService.Instance.EnableMicrophoneMonitoring();
                Logger.Info($"Started audio and camera device monitoring for IFP device");

            }


            // Microsoft Teams detection
            TeamsDetectionService.Instance.Start();
        }
        private async Task ProcessStartupArgumentsAsync(IEnumerable<string> args)
        {
            if (args == null)
            {
                return;
            }
            
            // The flag changes from 0 to 1 only if it was idle. A request that arrives during
            // another batch is dropped, not queued.
            if (Interlocked.CompareExchange(ref _isProcessingArgs, 1, 0) != 0)
            {
                Logger.Info("Startup arguments already being processed, skipping duplicate request");
                return;
            }
            
            try
            {
                // If initialization faulted, its exception is rethrown here, no argument is
                // handled, and the finally block still clears the flag.
                await _initializeTask;

                // "--guide" takes precedence: when both flags are present, only the guide runs.
                // Arguments with neither flag do nothing.
                if (args.Contains("--guide"))
                {
                    await HandleGuideArgumentAsync();
                    return;
                }

                if (args.Contains("--enter"))
                {
                    await HandleEnterArgumentAsync();
                    return;
                }
            }
            finally
            {
                Interlocked.Exchange(ref _isProcessingArgs, 0);
            }
        }

        private async Task HandleGuideArgumentAsync()
        {
            Logger.Info("Processing --guide parameter");
            // InvokeAsync with an async lambda yields an operation wrapping a Task. The outer
            // await gets that Task, and the inner await waits for the lambda to finish. Windows
            // are therefore created on the UI thread, and this method completes only afterwards.
            await await Dispatcher.InvokeAsync(async ()=>
            {
                if (SystemHelper.IsIfpDevice)
                {
                    // On an IFP device that is already ingested, only the control window opens, on
                    // the console screen. Otherwise both full-screen windows open.
                    var isIngested =  await ByodApi.IsIngestedAsync(ChannelType.Ingest);
                    Logger.Info($"--guide ifp ingest: {isIngested}");
                    if (isIngested)
                    {
                        var consoleScreen = await SystemHelper.GetIfPConsoleScreenAsync();
                        // If no console screen is found, no window is created.
                        if (consoleScreen!=null)
                        { 
                            WindowService.CreateWindowOnScreen<ByodControlWindow>(consoleScreen);
                        }

                    }
                    else
                    {
                        WindowService.CreateFullScreenWindows<ByodGuideWindow, ByodControlWindow>();
                    }
                 
                }else if (SystemHelper.IsBarDevice)
                {
                    WindowService.CreateFullScreenWindows<ByodControlWindow, ByodGuideWindow>();
                }
                
            });
        
        }
        
        private async Task HandleEnterArgumentAsync()
        {
            Logger.Info("Processing --enter parameter");
            
            // The meeting state is read before any dispatcher call. When it is set, only the tips
            // window appears and the BYOD manager is not called.
            if (TeamsDetectionService.Instance.InMeeting)
            {
                Logger.Info("Teams meeting detected, showing tips window");
                await Dispatcher.InvokeAsync(() =>
                {
                    Byod.Windows.TipsWindow.Show("BYOD is not supported during the Teams meeting", null);
                });
                return;
            }
          
            await _byodManager.HandleEnterByodRequestAsync();
        }

    }
  

}
