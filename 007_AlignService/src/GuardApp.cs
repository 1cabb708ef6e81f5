/*
 * Sets up logging for the guard mode. The static instance builds the data, log and temp paths
 * under the common application data folder and starts logging there. It also records every
 * unhandled exception as a Fatal entry.
 */
using System;
using System.IO;

using Cvte.IO;

namespace Align.Service
{
    class GuardApp
    {
        public readonly static GuardApp Instance = new GuardApp();

        public string DataDir { get; }

        public string LogDir { get; }

        public string TempDir { get; }

        private GuardApp()
        {
            DataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Constant.Publisher, Constant.ProductName);
            LogDir = Path.Combine(DataDir, "Logs");
            TempDir = Path.Combine(DataDir, "Temp");
            // Logs go straight into Logs, whereas MainApp writes to Logs\Main, so the two modes'
            // log files stay apart.
            Log.Init(new LogInitInfo { LogFolder = LogDir, IsUseConsoleLog = true });
            Log.Info("============================================================");
            Log.Info("GuardApp start");
            // The handler only records the exception; it does not stop the process from ending.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        }

        internal void Start()
        {

        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Log.Fatal(e.ExceptionObject.ToString());
        }
    }
}
