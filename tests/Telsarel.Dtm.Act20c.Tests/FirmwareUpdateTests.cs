/*
 * Drives the gateway's firmware update UI function 104 through the gateway's CBX host. The image
 * is a gzip-compressed tar file built in the test. The first test runs the whole update against a
 * simulated firmware target and checks the image the target holds. The second checks that a
 * manifest whose stated file size is wrong stops the update before any request reaches the
 * adapter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Devices.FirmwareTarget;
using FieldDevices;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;
using Telsarel.Dtm.Act20cGwt1.Shared.Messages;
using Xunit;

namespace Telsarel.Dtm.Act20c.Tests
{
    /// <summary>
    /// UI function 104 as its view model drives it: the chosen .wfi is loaded (DownloadFilePath), OK starts the update,
    /// and after the finished message the UI sends Finish. The gateway sits below a CBX adapter whose line reaches the
    /// firmware target, started in its application firmware.
    /// </summary>
    public class FirmwareUpdateTests
    {
        /// <summary>
        /// The 2500 bytes follow the pattern i * 7, cut to a byte, so a shifted or truncated
        /// transfer shows up as a mismatch.
        /// </summary>
        private static readonly byte[] Firmware = Enumerable.Range(0, 2500).Select(i => (byte)(i * 7)).ToArray();

        /// <summary>
        /// manifestSize is written into the manifest's filesize attribute apart from the real
        /// firmware length, so a test can make them disagree.
        /// </summary>
        private static string WriteImage(byte[] firmware, int manifestSize, params Tuple<string, byte[]>[] otherFiles)
        {
            var manifest = "<FirmwareLoader><FirmwareImages count=\"1\" version=\"1.0.7\" descriptor=\"ACT20C-GWT-100-MTCP\" parameterID=\"FW\">" +
                           "<FirmwareImage description=\"app\" name=\"swi-0003536.bin\" target=\"app\" version=\"1.0.7\" filesize=\"" + manifestSize +
                           "\" filetype=\"bin\" useforupdate=\"true\" /></FirmwareImages></FirmwareLoader>";
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wfi");
            using (var tar = new TarOutputStream(new GZipOutputStream(File.Create(path)), Encoding.ASCII))
            {
                // The manifest always comes first, then the firmware file, then any extra entries.
                foreach (var entry in new[] { Tuple.Create("image.xml", Encoding.UTF8.GetBytes(manifest)), Tuple.Create("swi-0003536.bin", firmware) }.Concat(otherFiles))
                {
                    var header = TarEntry.CreateTarEntry(entry.Item1);
                    // The entry's size is set before PutNextEntry, because the tar header holds
                    // the length of the data that follows.
                    header.Size = entry.Item2.Length;
                    tar.PutNextEntry(header);
                    tar.Write(entry.Item2, 0, entry.Item2.Length);
                    tar.CloseEntry();
                }
            }
            return path;
        }

        private static FirmwareUpdateResponse Send(GwtCbxHost host, Guid invokeId, FirmwareUpdateCommands command, string data = "") =>
            (FirmwareUpdateResponse)host.Send(new FirmwareUpdateRequest(invokeId, command, data));

        [Fact]
        public void UiFunction104SendsTheImageOverTheCbxParentToTheBootLoader()
        {
            using (var target = new FirmwareTarget(false) { EraseTime = TimeSpan.FromMilliseconds(300) })
            using (var line = new CbxSerialLine(target.PortName))
            {
                // The adapter answers each request through the serial line connected to the
                // simulated target's port.
                var host = new GwtCbxHost(new CbxModbusAdapter(line.Answer));
                var invokeId = host.OpenUi(104);

                // The image also carries a checksum file whose name contains the image's name; only the image is sent.
                var loaded = Send(host, invokeId, FirmwareUpdateCommands.DownloadFilePath,
                    WriteImage(Firmware, Firmware.Length, Tuple.Create("swi-0003536.bin.md5", Encoding.ASCII.GetBytes("0123456789abcdef0123456789abcdef"))));
                var started = Send(host, invokeId, FirmwareUpdateCommands.StartUpdate);
                // The progress bar is updated every 300 ms until the UI's Finish.
                var ended = SpinWait.SpinUntil(() => { lock (host.Frame.Progress) return host.Frame.Progress.LastOrDefault() == 100; }, 5000);
                Send(host, invokeId, FirmwareUpdateCommands.Finish);
                host.CloseUi(invokeId);

                Assert.Equal(FirmwareUpdateCommands.UploadSoftwareVersion, loaded.Command);
                // The version from the manifest, 1.0.7, comes first in the reply, followed by ';'.
                Assert.StartsWith("1.0.7;", loaded.Data);
                Assert.Equal(FirmwareUpdateCommands.UploadFinished, started.Command);
                Assert.True(target.TransferComplete);
                // The target image is 3 * 1024 = 3072 bytes, so after the 2500 firmware bytes the
                // remaining 572 bytes stay 0xFF.
                Assert.Equal(Firmware.Concat(Enumerable.Repeat((byte)0xFF, 3 * 1024 - Firmware.Length)), target.Image);
                // The check on progress reaching 100 is asserted only after Finish and CloseUi, so
                // the UI is closed even when the wait timed out.
                Assert.True(ended);
            }
        }

        [Fact]
        public void AnImageWhoseManifestSizeIsWrongIsRefusedBeforeAnythingIsSent()
        {
            var sent = new List<byte[]>();
            // The adapter records every request and answers with nothing, so an empty list proves
            // that no request reached it.
            var host = new GwtCbxHost(new CbxModbusAdapter(request => { sent.Add(request); return new byte[0]; }));
            var invokeId = host.OpenUi(104);

            // The manifest claims 2501 bytes while the file holds 2500.
            var loaded = Send(host, invokeId, FirmwareUpdateCommands.DownloadFilePath, WriteImage(Firmware, Firmware.Length + 1));
            host.CloseUi(invokeId);

            Assert.Equal(FirmwareUpdateCommands.InvalidImageFile, loaded.Command);
            // The refusal is shown to the user as exactly one message box.
            Assert.Single(host.Frame.Messages);
            Assert.Empty(sent);
        }
    }
}
