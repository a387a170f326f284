// Stand-in for what the FTDI driver writes when a USB serial adapter is plugged in: its entry under
// HKLM\SYSTEM\CurrentControlSet\Enum (FriendlyName, Mfg, Device Parameters\PortName). On Mono this is
// Mono's own registry (MONO_REGISTRY_PATH, else /etc/mono/registry).
using System;
using Microsoft.Win32;

namespace Devices.FirmwareTarget
{
    public sealed class FtdiPortEntry : IDisposable
    {
        private const string EnumPath = @"SYSTEM\CurrentControlSet\Enum\FTDIBUS";
        private readonly string _device;

        public FtdiPortEntry(string portName)
        {
            RemoveUnplugged();
            _device = @"VID_0403+PID_6001+FT" + Math.Abs(portName.GetHashCode()).ToString("X8") + "A";
            using(var key = Registry.LocalMachine.CreateSubKey(EnumPath + @"\" + _device + @"\0000"))
            {
                key.SetValue("FriendlyName", "USB Serial Port (" + portName + ")");
                key.SetValue("Mfg", "FTDI");
                using(var parameters = key.CreateSubKey("Device Parameters"))
                    parameters.SetValue("PortName", portName);
            }
        }

        /// <summary>Drops entries of earlier runs whose port is gone.</summary>
        private static void RemoveUnplugged()
        {
            using(var key = Registry.LocalMachine.OpenSubKey(EnumPath, true))
                if(key != null)
                    foreach(var device in key.GetSubKeyNames())
                    {
                        var port = Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + EnumPath + @"\" + device + @"\0000\Device Parameters", "PortName", null) as string;
                        if(port == null || !System.IO.File.Exists(port))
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
