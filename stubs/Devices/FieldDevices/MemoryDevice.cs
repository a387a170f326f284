// Device stand-in: a device whose parameters lie in byte memory, reached by binary block commands
// (unit address, command 0x11 read / 0x81 write, 4-byte address, length, data, CRC high byte first).
using System;
using System.Collections.Generic;
using System.Linq;

namespace FieldDevices
{
    public class MemoryDevice
    {
        public MemoryDevice(byte unitAddress)
        {
            UnitAddress = unitAddress;
        }

        public byte UnitAddress { get; }

        public Dictionary<uint, byte> Memory { get; } = new Dictionary<uint, byte>();

        /// <summary>The frames received, in order.</summary>
        public List<byte[]> Received { get; } = new List<byte[]>();

        public byte[] Read(uint address, int length) =>
            Enumerable.Range(0, length).Select(i => Memory.TryGetValue(address + (uint)i, out var b) ? b : (byte)0).ToArray();

        public void Write(uint address, byte[] data)
        {
            for (var i = 0; i < data.Length; i++)
                Memory[address + (uint)i] = data[i];
        }

        /// <summary>The answer to a block command, or null when it is not for this device or its CRC is wrong.</summary>
        public byte[] Answer(byte[] frame)
        {
            if (frame.Length < 9 || frame[0] != UnitAddress)
                return null;
            var body = frame.Take(frame.Length - 2).ToArray();
            if (!Crc(body).SequenceEqual(frame.Skip(frame.Length - 2)))
                return null;
            lock (this)
            {
                Received.Add(frame);
                var address = (uint)(body[2] << 24 | body[3] << 16 | body[4] << 8 | body[5]);
                int length = body[6];
                var answer = body.Take(7).ToList();
                switch (body[1])
                {
                    case 0x11:
                        answer.AddRange(Read(address, length));
                        break;
                    case 0x81:
                        Write(address, body.Skip(7).Take(length).ToArray());
                        break;
                    default:
                        answer[1] |= 0x40;
                        break;
                }
                answer.AddRange(Crc(answer));
                return answer.ToArray();
            }
        }

        private static byte[] Crc(IEnumerable<byte> data) => CbxModbusAdapter.Crc(data).Reverse().ToArray();
    }
}
