// Starts the CBX adapter stand-in: a Modbus RTU device at unit address 1 (or args[0]) behind a pseudo-terminal,
// whose port it prints; Ctrl+C unplugs it.
using System;
using System.Threading;
using FieldDevices;

namespace Devices.CbxAdapter
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var device = new ModbusRegisterDevice(args.Length > 0 ? byte.Parse(args[0]) : (byte)1);
            using (var adapter = new CbxAdapter(device))
            {
                Console.WriteLine(adapter.PortName);
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
        }
    }
}
