// Stand-in for the ACT20C device on the serial line: its application firmware (answers nothing but the
// Modbus "restart into boot loader" frame, the loader's or the gateway DTM's) and its boot loader (text
// commands GDS, GDSV, GDCI, SEF, SFU, VNF, RBL, each ending in "\n" and answered "DS:<status>\n", and an
// XModem-1K receiver that keeps the bytes it is sent).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace Devices.FirmwareTarget
{
    public sealed class FirmwareTarget : IDisposable
    {
        private const byte Stx = 0x02, Eot = 0x04, Ack = 0x06, Nak = 0x15;
        // Write single register at unit 1: the loader's 0x06A4 = 0x5242, the gateway DTM's 0x803F = 0x3E96.
        private static readonly byte[][] RestartIntoBootloader =
        {
            new byte[] { 0x01, 0x06, 0x06, 0xA4, 0x52, 0x42, 0x75, 0xF0 },
            new byte[] { 0x01, 0x06, 0x80, 0x3F, 0x3E, 0x96, 0x00, 0x08 }
        };

        private readonly PtyLine _line;
        private readonly FtdiPortEntry _entry;
        private readonly Thread _thread;
        private readonly MemoryStream _image = new MemoryStream();
        private readonly List<string> _commands = new List<string>();
        private volatile bool _stop;
        private bool _bootloader;
        private string _status = "NER";
        private DateTime _eraseDone;

        /// <param name="inBootloader">false: the device runs its application and must first be restarted
        /// into the boot loader by the Modbus frame.</param>
        public FirmwareTarget(bool inBootloader = true)
        {
            _bootloader = inBootloader;
            FtdiPortEntry.RemoveUnplugged();
            _line = new PtyLine();
            _entry = new FtdiPortEntry(_line.PortName);
            _thread = new Thread(Run) { IsBackground = true, Name = "FirmwareTarget" };
            _thread.Start();
        }

        public string PortName { get { return _line.PortName; } }

        /// <summary>Answer of GDSV (software version).</summary>
        public string SoftwareVersion { get; set; } = "1.0.0";

        /// <summary>Answer of GDCI (hardware version).</summary>
        public string HardwareVersion { get; set; } = "1.0";

        /// <summary>How long a flash erase takes (the real one about 4 s).</summary>
        public TimeSpan EraseTime { get; set; } = TimeSpan.FromSeconds(4);

        /// <summary>Number of status queries answered DS:ERR (int.MaxValue: the boot loader stays in error).</summary>
        public int ErrorReplies { get; set; }

        /// <summary>A block number that is always refused with NAK (-1: none).</summary>
        public int RefusedBlock { get; set; } = -1;

        /// <summary>When set, the boot loader records text commands but answers none, nor EOT.</summary>
        public bool Silent { get; set; }

        /// <summary>Where each complete image is also written (optional).</summary>
        public string ImageFile { get; set; }

        /// <summary>Set when a transfer ends with EOT.</summary>
        public bool TransferComplete { get; private set; }

        public byte[] Image { get { lock(_image) return _image.ToArray(); } }

        public string[] Commands { get { lock(_commands) return _commands.ToArray(); } }

        public event Action<string> Log = delegate { };

        private void Run()
        {
            var text = new StringBuilder();
            var frame = new List<byte>();
            while(!_stop)
            {
                var b = _line.ReadByte(200);
                if(b < 0)
                    continue;
                if(!_bootloader)
                {
                    frame.Add((byte)b);
                    if(frame.Count > RestartIntoBootloader[0].Length)
                        frame.RemoveAt(0);
                    if(RestartIntoBootloader.Any(frame.SequenceEqual))
                    {
                        Log("Modbus restart frame: boot loader started");
                        _bootloader = true;
                        frame.Clear();
                    }
                }
                else if(b == '\n')
                {
                    Command(text.ToString().Trim('\r'));
                    text.Clear();
                }
                else if(b != 0)
                    text.Append((char)b);
            }
        }

        private void Command(string command)
        {
            lock(_commands) _commands.Add(command);
            Log("<- " + command);
            if(Silent)
                return;
            string answer;
            switch(command)
            {
                case "GDS":
                    if(ErrorReplies > 0)
                    {
                        if(ErrorReplies != int.MaxValue)
                            ErrorReplies--;
                        answer = "DS:ERR";
                        break;
                    }
                    if(_status == "EFB" && DateTime.Now >= _eraseDone)
                        _status = "SUC";
                    answer = "DS:" + _status;
                    break;
                case "GDSV":
                    answer = "DSV:" + SoftwareVersion;
                    break;
                case "GDCI":
                    answer = "DCI:" + HardwareVersion;
                    break;
                case "SEF":
                    lock(_image) _image.SetLength(0);
                    TransferComplete = false;
                    _status = "EFB";
                    _eraseDone = DateTime.Now + EraseTime;
                    answer = "DS:EFB";
                    break;
                case "SFU":
                    if(_status != "SUC")
                    {
                        answer = "DS:ERR";
                        break;
                    }
                    Reply("DS:RFU");
                    ReceiveXModem();
                    _status = "NER";
                    return;
                case "VNF":
                    answer = TransferComplete && Image.Length > 0 ? "DS:SUC" : "DS:ERR";
                    break;
                case "RBL":
                    _status = "NER";
                    answer = "DS:RBL";
                    break;
                default:
                    answer = "DS:ERE";
                    break;
            }
            Reply(answer);
        }

        private void Reply(string answer)
        {
            Log("-> " + answer);
            _line.Write(answer + "\n");
        }

        /// <summary>
        /// XModem-1K receiver with CRC: asks with 'C' every 3 s (as XModem receivers do) until the first block comes, then takes
        /// blocks STX, n, 0xFF-n, 1024 data bytes, CRC-16 (poly 0x1021, start 0) low byte then high byte.
        /// ACK for a good block (and for a repeat of the last one), NAK otherwise; EOT ends the transfer.
        /// </summary>
        private void ReceiveXModem()
        {
            byte expected = 1;
            var started = false;
            var lastAsk = DateTime.MinValue;
            while(!_stop)
            {
                if(!started && DateTime.Now - lastAsk > TimeSpan.FromSeconds(3))
                {
                    _line.Write((byte)'C');
                    lastAsk = DateTime.Now;
                }
                var first = _line.ReadByte(100);
                if(first < 0)
                {
                    if(started && DateTime.Now - lastAsk > TimeSpan.FromSeconds(10))
                        return; // sender gone
                    continue;
                }
                started = true;
                lastAsk = DateTime.Now;
                if(first == Eot)
                {
                    TransferComplete = true;
                    if(!Silent)
                        _line.Write(Ack);
                    Log("EOT: " + Image.Length + " bytes received");
                    if(ImageFile != null)
                        File.WriteAllBytes(ImageFile, Image);
                    return;
                }
                if(first != Stx)
                    continue;
                var block = new byte[1028];
                var count = 0;
                for(int b; count < block.Length && (b = _line.ReadByte(1000)) >= 0; count++)
                    block[count] = (byte)b;
                var data = new byte[1024];
                Array.Copy(block, 2, data, 0, 1024);
                var crc = (ushort)(block[1026] | block[1027] << 8);
                var good = count == block.Length && block[0] + block[1] == 0xFF && Crc16(data) == crc;
                if(good && block[0] == expected && block[0] != RefusedBlock)
                {
                    lock(_image) _image.Write(data, 0, data.Length);
                    expected++;
                    _line.Write(Ack);
                }
                else if(good && block[0] == (byte)(expected - 1))
                    _line.Write(Ack);
                else
                {
                    Log("NAK block " + block[0]);
                    _line.Write(Nak);
                }
            }
        }

        private static ushort Crc16(byte[] data)
        {
            ushort crc = 0;
            foreach(var b in data)
            {
                crc ^= (ushort)(b << 8);
                for(var i = 0; i < 8; i++)
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
            }
            return crc;
        }

        public void Dispose()
        {
            _stop = true;
            _thread.Join(2000);
            _entry.Dispose();
            _line.Dispose();
        }
    }
}
