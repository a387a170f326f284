using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Cynorix.Communication;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;
using Telsarel.Datatypes.Cbx.Communication;
using Telsarel.Dtm.Act20cGwt1.BusinessLogic.FirmwareUpdate;
using Telsarel.Dtm.Act20cGwt1.BusinessLogic.FirmwareUpdate.Protocol;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using Xunit;

namespace Telsarel.Dtm.Act20c.Tests
{
    /// <summary>The gateway's bootloader behind the CBX: restart into bootloader, status, erase, XModem-1K receive.</summary>
    internal class BootloaderStandIn : IFirmwareUpdateHandler
    {
        public readonly List<string> Commands = new List<string>();
        public readonly List<byte[]> Packets = new List<byte[]>();
        public bool EndOfTransmission;
        private bool _inBootloader, _erasing, _erased, _receiving;

        public Task<string> SendRequestAsync(IParentCommunicationAsync communication, ConnectResponse connection, TransactionRequest request)
        {
            var data = ((CbxTransactionRequest)request).Data;
            var bytes = Enumerable.Range(0, data.Length / 2).Select(i => Convert.ToByte(data.Substring(2 * i, 2), 16)).ToArray();
            if (_receiving)
            {
                if (bytes.Length == 1 && bytes[0] == XModem1K.Eot) { _receiving = false; EndOfTransmission = true; return Answer(""); }
                var crc = XModem1K.Crc16Ccitt(bytes.Skip(3).Take(1024).ToArray());
                var ok = bytes.Length == 1029 && bytes[0] == 2 && bytes[1] == (byte)(Packets.Count + 1) && bytes[2] == (byte)(255 - bytes[1])
                         && bytes[1027] == (byte)crc && bytes[1028] == (byte)(crc >> 8);
                if (ok) Packets.Add(bytes.Skip(3).Take(1024).ToArray());
                return Task.FromResult(ok ? "06" : "15");
            }
            if (data == "0106803F3E960008") { _inBootloader = true; Commands.Add("restart"); return Task.FromResult(data); }
            var command = Encoding.ASCII.GetString(bytes).TrimEnd('\n');
            Commands.Add(command);
            if (!_inBootloader) return Answer("RER");
            switch (command)
            {
                case "GDS":
                    if (_erasing) { _erasing = false; _erased = true; return Answer("SUC"); }
                    return Answer("NER");
                case "SEF": _erasing = true; return Answer("EFB");
                case "SFU":
                    if (!_erased) return Answer("ERR");
                    _receiving = true; return Answer("RFU");
                case "RBL": _inBootloader = false; return Answer("RBL");
                default: return Answer("RER");
            }
        }

        private static Task<string> Answer(string text) => Task.FromResult(BitConverter.ToString(Encoding.ASCII.GetBytes(text + "\n")).Replace("-", ""));
    }

    public class FirmwareUpdateTests
    {
        private static string WriteImage(byte[] firmware)
        {
            var manifest = "<FirmwareLoader><FirmwareImages count=\"1\" version=\"1.0.7\" descriptor=\"ACT20C-GWT-100-MTCP\" parameterID=\"FW\">" +
                           "<FirmwareImage description=\"app\" name=\"swi-0003536.bin\" target=\"app\" version=\"1.0.7\" filesize=\"" + firmware.Length +
                           "\" filetype=\"bin\" useforupdate=\"true\" /></FirmwareImages></FirmwareLoader>";
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wfi");
            using (var tar = new TarOutputStream(new GZipOutputStream(File.Create(path)), Encoding.ASCII))
            {
                foreach (var entry in new[] { Tuple.Create("image.xml", Encoding.UTF8.GetBytes(manifest)), Tuple.Create("swi-0003536.bin", firmware) })
                {
                    var header = TarEntry.CreateTarEntry(entry.Item1);
                    header.Size = entry.Item2.Length;
                    tar.PutNextEntry(header);
                    tar.Write(entry.Item2, 0, entry.Item2.Length);
                    tar.CloseEntry();
                }
            }
            return path;
        }

        [Fact]
        public async Task ImageIsSentByXModem1KAfterBootloaderAndErase()
        {
            var firmware = Enumerable.Range(0, 2500).Select(i => (byte)(i * 7)).ToArray();
            var bootloader = new BootloaderStandIn();
            var update = new FirmwareUpdateImpl(bootloader);

            Assert.True(update.LoadImage(WriteImage(firmware)));
            Assert.Equal("1.0.7", update.ImageSoftwareVersion);
            await update.ExecuteUpdateAsync();

            Assert.Equal(new[] { "restart", "GDS", "SEF", "GDS", "SFU", "RBL" }, bootloader.Commands);
            Assert.Equal(3, bootloader.Packets.Count);
            var received = bootloader.Packets.SelectMany(p => p).ToArray();
            Assert.Equal(firmware, received.Take(2500).ToArray());
            Assert.All(received.Skip(2500), b => Assert.Equal(0xFF, b));
            Assert.True(bootloader.EndOfTransmission);
            Assert.Equal(100, update.Progress);
        }
    }
}
