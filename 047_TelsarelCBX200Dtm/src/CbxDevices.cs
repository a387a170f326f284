/*
 * Finds the serial port names of attached CBX200 USB devices that can be opened right now.
 * GetPorts walks the present devices under the USB enumerator through SetupAPI, reads each
 * device's instance ID and one device property, and keeps devices whose property text contains the
 * CBX200 device string. It takes the VID, PID and serial parts from the instance ID and matches
 * them against registry subkeys to read each PortName. Each port is then probed on the thread pool
 * by IsPortAvailable, and only ports whose probe succeeded are returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using System.Threading.Tasks;

namespace Telsarel.CBX200.Dtm
{
    public static class CbxDevices
    {
        [DllImport("setupapi.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SetupDiGetClassDevs(ref Guid classGuid, [MarshalAs(UnmanagedType.LPTStr)] String enumerator, IntPtr hwndParent, uint flags);

        [DllImport("setupapi.dll", SetLastError = true)]
        private static extern bool SetupDiEnumDeviceInfo(IntPtr deviceInfoSet, uint memberIndex, ref SpDevInfoData deviceInfoData);

        [DllImport("setupapi.dll", SetLastError = true)]
        private static extern int CM_Get_Device_IDA(UInt32 dnDevInst, System.Text.StringBuilder buffer, int bufferLen, int ulFlags);
        [DllImport("setupapi.dll", SetLastError = true)]
        private static extern bool SetupDiGetDevicePropertyW(
            IntPtr deviceInfoSet,
            ref SpDevInfoData deviceInfoData,
            ref DevPropKey propertyKey,
            out UInt32 propertyType,
            Byte[] propertyBuffer,
            Int32 propertyBufferSize,
            out Int32 requiredSize,
            Int32 flags);
        const uint DigcfPresent = 0x00000002;
        const uint DigcfAllclasses = 0x00000004;
        /// <summary>
        /// The layout mirrors the Win32 SP_DEVINFO_DATA structure. cbSize must hold the marshalled
        /// struct size before the first enumeration call, or the call fails.
        /// </summary>
        public struct SpDevInfoData
        {
            public UInt32 cbSize;
            public Guid classGuid;
            public UInt32 devInst;
            public IntPtr reserved;
        }

        /// <summary>
        /// The layout mirrors DEVPROPKEY: a property-set GUID plus a property id, which together
        /// select one device property.
        /// </summary>
        public struct DevPropKey
        {
            public System.Guid fmtId;
            public uint pId;
        }

        /// <summary>
        /// On a static method, Synchronized locks on the type, so concurrent callers of GetPorts
        /// run one after another.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static IEnumerable<string> GetPorts()
        {            
                    var allPortsAndTasks = new List<Tuple<string, Task<bool>>>();
                    // An empty class GUID combined with DigcfAllclasses makes SetupAPI ignore the
                    // class and return every present device under the "USB" enumerator.
                    var g = Guid.Empty;
                    var spDeviceInfoData = new SpDevInfoData() { cbSize = (UInt32)Marshal.SizeOf(typeof(SpDevInfoData)) };
                    DevPropKey key = default(DevPropKey);
                    IntPtr hdev = SetupDiGetClassDevs(ref g, "USB", IntPtr.Zero, DigcfAllclasses | DigcfPresent);
                    var name = new System.Text.StringBuilder(200);
                    key.pId = 4;
                    key.fmtId = new Guid(0x540B947E, 0x8B40, 0x45BC, 0xA8, 0xA2, 0x6A, 0x0B, 0x89, 0x4C, 0xBD, 0xA2);
                    // The 200-byte buffer holds up to 100 UTF-16 characters and is reused for
                    // every device in the loop.
                    var deviceNameRaw = new byte[200];

                    // Enumeration stops at the first index for which SetupDiEnumDeviceInfo returns
                    // false, which happens after the last device.
                    for (uint i = 0; SetupDiEnumDeviceInfo(hdev, i, ref spDeviceInfoData); i++)
                    {
                            // A return value of zero (CR_SUCCESS) means the instance ID was
                            // written into name.
                            if (CM_Get_Device_IDA(spDeviceInfoData.devInst, name, 200, 0) == 0) // read device info
                            {
                                UInt32 type;
                                Int32 requiredSize;
                                if (SetupDiGetDevicePropertyW(hdev, ref spDeviceInfoData, ref key, out type,
                                    deviceNameRaw, deviceNameRaw.Length, out requiredSize, 0))
                                {
                                    // The property arrives as UTF-16 bytes padded with NULs to the
                                    // buffer length. TrimEnd strips that padding so Contains sees
                                    // only the text.
                                    var deviceName = Encoding.Unicode.GetString(deviceNameRaw).TrimEnd('\0');

                                    if (deviceName.Contains("Weidmuller CBX200"))
                                    {
                                        // For example, "USB\VID_0403&PID_6001\FT12AB" gives vid
                                        // "VID_0403", pid "PID_6001" and ser "FT12AB". \d{4}
                                        // accepts decimal digits only, so an ID whose VID or PID
                                        // contains the hex letters A–F does not match.
                                        Match regSn = Regex.Match(name.ToString(), @"(?<vid>VID_\d{4})&(?<pid>PID_\d{4})\\(?<ser>FT.*)");
                                        if (regSn.Success)
                                        {
                                            var vid = regSn.Groups["vid"].Value;
                                            var pid = regSn.Groups["pid"].Value;
                                            var ser = regSn.Groups["ser"].Value;

                                            var rk = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum\FTDIBUS");
                                            if (rk != null)
                                            {
                                                // Keeps subkeys whose names contain the three parts
                                                // joined by '+', for example
                                                // "VID_0403+PID_6001+FT12AB". For each one it reads
                                                // PortName (such as "COM5") from "0000\Device
                                                // Parameters" and starts an open probe at once, so
                                                // the probes run in parallel.
                                                allPortsAndTasks.AddRange(rk.GetSubKeyNames()
                                                    .Where(k => k.Contains(vid + "+" + pid + "+" + ser))
                                                    .Select(k => rk.OpenSubKey(k + @"\0000\Device Parameters"))
                                                    .Select(k => k.GetValue("PortName").ToString())
                                                    .Select(p => Tuple.Create(p, IsPortAvailable(p))));
                                            }
                                        }
                                    }
                                }
                            }
                    }

                    // Blocks until every probe has finished, so the Result reads below do not
                    // wait.
                    Task.WaitAll(allPortsAndTasks.Select(p => p.Item2).ToArray());

                    // The result is a lazy LINQ query over the finished probes, keeping only the
                    // names whose probe returned true.
                    return allPortsAndTasks.Where(p => p.Item2.Result).Select(p => p.Item1);
               
        }

        /// <summary>
        /// Runs on the thread pool and reports whether the port opens. The port is opened and then
        /// closed by the using block, and any exception, such as a port that is in use or missing,
        /// turns into false.
        /// </summary>
        private static Task<bool> IsPortAvailable(string portName)
        {
            return Task.Run(() =>
                {
                    try
                    {
                        using (var p = new SerialPort(portName))
                        {
                            p.Open();
                        }

                        return true;
                    }
                    catch (Exception)
                    {
                    }

                    return false;
                });
        }
    }
}
