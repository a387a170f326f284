// Stand-in for what the FTDI driver writes when a USB serial adapter is plugged in: its entry under
// HKLM\SYSTEM\CurrentControlSet\Enum (FriendlyName, Mfg, Device Parameters\PortName). On Mono this is
// Mono's own registry (MONO_REGISTRY_PATH, else /etc/mono/registry).
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace Devices.FirmwareTarget
{
    public sealed class FtdiPortEntry : IDisposable
    {
        private const string EnumPath = @"SYSTEM\CurrentControlSet\Enum\FTDIBUS";
        private readonly string _device;

        public FtdiPortEntry(string portName)
        {
            _device = @"VID_0403+PID_6001+FT" + Math.Abs(portName.GetHashCode()).ToString("X8") + "A";
            using(var key = Registry.LocalMachine.CreateSubKey(EnumPath + @"\" + _device + @"\0000"))
            {
                key.SetValue("FriendlyName", "USB Serial Port (" + portName + ")");
                key.SetValue("Mfg", "FTDI");
                key.SetValue("OwnerProcess", Process.GetCurrentProcess().Id.ToString());
                using(var parameters = key.CreateSubKey("Device Parameters"))
                    parameters.SetValue("PortName", portName);
            }
        }

        /// <summary>
        /// Unplugs the adapters of earlier runs that were killed: their entry and their port link go when
        /// the process that made them is gone.
        /// </summary>
        public static void RemoveUnplugged()
        {
            using(var key = Registry.LocalMachine.OpenSubKey(EnumPath, true))
                if(key != null)
                    foreach(var device in key.GetSubKeyNames())
                    {
                        string port, owner;
                        using(var entry = key.OpenSubKey(device + @"\0000"))
                        using(var parameters = key.OpenSubKey(device + @"\0000\Device Parameters"))
                        {
                            owner = entry?.GetValue("OwnerProcess") as string;
                            port = parameters?.GetValue("PortName") as string;
                        }
                        if(owner != null && Directory.Exists("/proc/" + owner))
                            continue;
                        if(port != null && port.StartsWith("/dev/ttyUSB") && new FileInfo(port).Attributes.HasFlag(FileAttributes.ReparsePoint))
                            File.Delete(port);
                        key.DeleteSubKeyTree(device, false);
                    }
        }

        public void Dispose()
        {
            using(var key = Registry.LocalMachine.OpenSubKey(EnumPath, true))
                if(key != null)
                    key.DeleteSubKeyTree(_device, false);
        }
    }
}
