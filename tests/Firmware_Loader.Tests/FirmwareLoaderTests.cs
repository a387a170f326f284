/*
 * Drives Firmware_Loader against simulated devices through the Loader, Wfi, FirmwareTarget and
 * PtyLine helpers. Each test makes an image with Image and packs it with Wfi.Make under a distinct
 * file name, with an optional version or declared size, then loads it. Some tests inspect
 * FwFileInfos.Instance, the XModem1K blocks or the version check directly. Others press the start
 * button through Loader.Call and give Loader.Pump a condition and a time limit in milliseconds;
 * asserting its result fails the test if the device's command log never reaches the expected
 * state.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Devices.FirmwareTarget;
using Firmware_Loader.FirmwareImageInfos;
using Firmware_Loader.Properties;
using Firmware_Loader.SerialPortDetection;
using Firmware_Loader.UIs;
using Firmware_Loader.Validation;
using Microsoft.Win32;
using Xunit;

namespace Firmware_Loader.Tests
{
    public class FirmwareLoaderTests
    {
        /// <summary>
        /// The length doubles as the Random seed, so the same length gives the same bytes on every
        /// run while different lengths give different content.
        /// </summary>
        private static byte[] Image(int length)
        {
            var image = new byte[length];
            new Random(length).NextBytes(image);
            return image;
        }

        [Fact]
        public void ImageIsUnpackedCheckedAndCutIntoXModemBlocks()
        {
            using(var loader = new Loader())
            {
                // Version "1.1.0" and parameter id "4711" are what Wfi.Make packs when no version
                // is passed. 2500 bytes need ceil(2500 / 1024) = 3 XModem-1K blocks of 1029 bytes:
                // 3 header bytes, 1024 data bytes and a 2-byte check. Block 3's header is 0x02,
                // then 3, then 255 - 3 = 0xFC. Its data holds 2500 - 2048 = 452 image bytes
                // followed by 572 bytes of 0xFF.
                Assert.True(loader.Load(Wfi.Make("swi-0003536-a.bin", Image(2500))));
                Assert.Equal("1.1.0", FwFileInfos.Instance.Version);
                Assert.Equal("4711", FwFileInfos.Instance.ParameterId);

                var blocks = new Protocol.XModem1K().GetUpdateCommands()["swi-0003536-a.bin"];
                Assert.Equal(3, blocks.Count);
                Assert.All(blocks, b => Assert.Equal(1029, b.Length));
                Assert.Equal(new byte[] { 0x02, 0x03, 0xFC }, blocks[2].Take(3));
                Assert.All(blocks[2].Skip(3 + 2500 - 2048).Take(1024 - (2500 - 2048)), b => Assert.Equal(0xFF, b));

                // A declared size of 2400 does not match the 2500 bytes actually packed, so Load
                // must refuse the file.
                Assert.False(loader.Load(Wfi.Make("swi-0003536-b.bin", Image(2500), declaredSize: 2400)));
            }
        }

        [Fact]
        public void ClosingTheWindowDeletesTheUnpackedFiles()
        {
            string folder;
            // The unpack folder is taken from the last image path. Disposing the Loader closes the
            // window, and the folder must be gone afterward.
            using(var loader = new Loader())
            {
                loader.Load(Wfi.Make("swi-0003536-c.bin", Image(100)));
                folder = Path.GetDirectoryName(FwFileInfos.Instance.ImageFileNames.Last());
                Assert.True(Directory.Exists(folder));
            }
            Assert.False(Directory.Exists(folder));
        }

        [Fact]
        public void OlderDeviceFirmwareMayBeUpdated()
        {
            using(var loader = new Loader())
            {
                // A packed 2.0.0 against a device at 1.9.9 is an upgrade, so the check must report
                // UpdatePossible.
                loader.Load(Wfi.Make("swi-0003536-d.bin", Image(100), "2.0.0"));
                var validation = new VersionValidation();
                validation.DeviceVersion.Add(new Version(1, 9, 9));
                Assert.Equal(Resources.UpdatePossible, validation.CheckAllVersions());
            }
        }

        [Fact]
        public void NewerDeviceFirmwareIsKeptWhenTheUserDeclines()
        {
            using(var loader = new Loader())
            {
                loader.Load(Wfi.Make("swi-0003536-h.bin", Image(100), "1.1.0"));
                var validation = new VersionValidation();
                validation.DeviceVersion.Add(new Version(2, 0, 0));
                // The packed 1.1.0 is older than the device's 2.0.0. With No given as the reply to
                // the prompt, the check must not report UpdatePossible.
                loader.Answer(System.Windows.Forms.DialogResult.No);
                Assert.NotEqual(Resources.UpdatePossible, validation.CheckAllVersions());
            }
        }

        [Fact]
        public void OnlyFtdiPortsAreOffered()
        {
            using(var device = new FirmwareTarget())
            using(var other = new PtyLine())
            {
                // Adds a second USB serial entry from another vendor that points at the PtyLine
                // port. The combo box must list only the FirmwareTarget's port, with empty entries
                // ignored.
                using(var key = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Enum\USB\VID_067B+PID_2303\0000"))
                {
                    key.SetValue("FriendlyName", "USB Serial Port (" + other.PortName + ")");
                    key.SetValue("Mfg", "Prolific");
                    key.CreateSubKey("Device Parameters").SetValue("PortName", other.PortName);
                }
                try
                {
                    Assert.Equal(new[] { device.PortName }, new CbxSerialPort().CbxPorts.Where(p => p != string.Empty));
                }
                finally
                {
                    // Deleting the whole USB subtree in finally removes the added entry even when
                    // the assertion fails.
                    Registry.LocalMachine.DeleteSubKeyTree(@"SYSTEM\CurrentControlSet\Enum\USB");
                }
            }
        }

        [Fact]
        public void UpdateWritesTheImageIntoTheDevice()
        {
            // 5000 bytes fill ceil(5000 / 1024) = 5 blocks, so the device must end with 5120
            // bytes: the image plus 120 bytes of 0xFF. The command list is compared in full and in
            // order. On a timeout, the failure message shows the commands actually received.
            var image = Image(5000);
            using(var loader = new Loader())
            {
                Assert.True(loader.Load(Wfi.Make("swi-0003536-e.bin", image)));
                loader.Call("ButtonStart_Click", null, null);
                Assert.True(loader.Pump(() => loader.Device.Commands.Contains("RBL"), 40000), string.Join(",", loader.Device.Commands));

                Assert.Equal(new[] { "GDS", "GDSV", "SEF", "GDS", "SFU", "VNF", "GDS", "RBL" }, loader.Device.Commands);
                Assert.True(loader.Device.TransferComplete);
                var padded = image.Concat(Enumerable.Repeat((byte)0xFF, 5 * 1024 - image.Length));
                Assert.Equal(padded, loader.Device.Image);
            }
        }

        [Fact]
        public void UploadStopsWhenABlockIsNeverAcknowledged()
        {
            var log = new System.Collections.Concurrent.ConcurrentQueue<string>();
            // The device never acknowledges block 2. The loader must retry it exactly 25 times, as
            // counted by the "NAK block 2" log lines, and never move on to block 3 or send VNF.
            // The extra 1.5 s wait lets late traffic reach the log before the counts are taken.
            using(var loader = new Loader(device => { device.RefusedBlock = 2; device.Log += log.Enqueue; }))
            {
                Assert.True(loader.Load(Wfi.Make("swi-0003536-g.bin", Image(4000))));
                loader.Call("ButtonStart_Click", null, null);
                Assert.True(loader.Pump(loader.CloseMessageBox, 40000)); // "XModem1K Error"
                loader.Pump(() => false, 1500);

                Assert.Equal(25, log.Count(line => line == "NAK block 2"));
                Assert.DoesNotContain(log, line => line.Contains("block 3"));
                Assert.False(loader.Device.TransferComplete);
                Assert.DoesNotContain("VNF", loader.Device.Commands);
            }
        }

        [Fact]
        public void StatusQueryUnansweredAfterTheUploadIsShownAsAnError()
        {
            // The device goes silent once it logs "-> DS:RFU". The sequence must then stop after
            // the GDS that follows VNF, and the private ListBoxStatus, read by reflection, must
            // show no success line.
            using(var loader = new Loader(device => device.Log += line => device.Silent |= line == "-> DS:RFU"))
            {
                Assert.True(loader.Load(Wfi.Make("swi-0003536-i.bin", Image(2500))));
                loader.Call("ButtonStart_Click", null, null);
                Assert.True(loader.Pump(loader.CloseMessageBox, 40000), string.Join(",", loader.Device.Commands)); // "Error! ..." after EOT, VNF and GDS time out
                loader.Pump(() => false, 500);

                Assert.Equal(new[] { "GDS", "GDSV", "SEF", "GDS", "SFU", "VNF", "GDS" }, loader.Device.Commands);
                var status = (ListBox)typeof(MainWindow).GetField("ListBoxStatus", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(loader.Window);
                Assert.DoesNotContain(status.Items.Cast<string>(), line => line.StartsWith("Update successfully"));
            }
        }

        [Fact]
        public void DeviceInErrorIsRestartedAndNotErased()
        {
            // With int.MaxValue error replies the device never recovers. Within 5 s the loader
            // must send RBL at least three times, never send SEF, and leave the device image
            // empty.
            using(var loader = new Loader(device => device.ErrorReplies = int.MaxValue))
            {
                Assert.True(loader.Load(Wfi.Make("swi-0003536-f.bin", Image(100))));
                loader.Call("ButtonStart_Click", null, null);
                Assert.True(loader.Pump(() => loader.Device.Commands.Count(c => c == "RBL") >= 3, 5000));
                Assert.DoesNotContain("SEF", loader.Device.Commands);
                Assert.Empty(loader.Device.Image);
            }
        }

        [Fact]
        public void RetryAfterNoDeviceWasFoundKeepsThePortItOpened()
        {
            // Every 100 ms the timer creates the device on its first tick, kept afterward through
            // ??, and clicks the first Retry or OK button on any open form. The "&" is stripped
            // because a mnemonic marker may be part of the Retry text. This lets MainWindow's
            // constructor find the device after a retry.
            FirmwareTarget device = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>   // plugs the device in, then presses Retry (and OK on an error)
            {
                device = device ?? new FirmwareTarget();
                Application.OpenForms.Cast<Form>().SelectMany(f => f.Controls.OfType<Button>())
                    .FirstOrDefault(b => b.Text.Replace("&", "") == "Retry" || b.Text == "OK")?.PerformClick();
            };
            timer.Start();
            using(var window = new MainWindow())
            using(device)
            {
                // The timer is stopped once the window exists. The window's private _serialPort is
                // read by reflection, and it must hold the device's port, still open. The port is
                // then closed by hand before the window and device are disposed.
                timer.Dispose();
                var port = ((CbxSerialPort)typeof(MainWindow).GetField("_serialPort", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window)).MySerialPort;
                Assert.Equal(device.PortName, port.PortName);
                Assert.True(port.IsOpen);
                port.Close();
            }
        }
    }
}
