// Firmware-Response.exe: runs the firmware target stand-in until Ctrl+C (a killed run leaves a dangling
// port link and registry entry, which the next run clears).
using System;
using System.Threading;

namespace Devices.FirmwareTarget
{
    internal static class Program
    {
        /// <summary>
        /// Options: --application (start in the application firmware, restart by Modbus frame),
        /// --errors N (answer DS:ERR to N status queries), --version X (software version),
        /// --erase-ms N, --out FILE (write each received image there).
        /// </summary>
        private static int Main(string[] args)
        {
            var application = Array.IndexOf(args, "--application") >= 0;
            using(var device = new FirmwareTarget(!application))
            {
                for(var i = 0; i + 1 < args.Length; i++)
                {
                    if(args[i] == "--errors") device.ErrorReplies = int.Parse(args[i + 1]);
                    if(args[i] == "--version") device.SoftwareVersion = args[i + 1];
                    if(args[i] == "--erase-ms") device.EraseTime = TimeSpan.FromMilliseconds(int.Parse(args[i + 1]));
                    if(args[i] == "--out") device.ImageFile = args[i + 1];
                }
                device.Log += line => Console.WriteLine(line);
                Console.WriteLine("Firmware target on " + device.PortName + (application ? " (application)" : " (boot loader)"));

                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            return 0;
        }
    }
}
