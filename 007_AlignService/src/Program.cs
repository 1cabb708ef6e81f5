/*
 * Picks the run mode from the first argument: -svc runs as a Windows service, -p builds the guard
 * instance, and -c runs MainApp until Enter is pressed. Any other argument, or none, does nothing.
 */
using System;
using System.Linq;
using System.ServiceProcess;

using Cvte.IO;
using UC.Common;

namespace Align.Service
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                var arg = args.FirstOrDefault();
                if(arg == "-svc")
                {
                    ServiceBase.Run(new MainService());
                }
                else if(arg == "-p")
                {
                    GuardApp.Instance.Start();
                }
                else if (arg == "-c")
                {
                    MainApp.Instance.Start();
                    Console.ReadLine();
                    MainApp.Instance.Stop();
                }
            }
            catch (Exception ex)
            {
                // FailFast ends the process at once with this message and exception.
                Environment.FailFast("Service failed to start", ex);
            }
        }
    }
}
