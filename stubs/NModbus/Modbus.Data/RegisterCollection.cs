// Stand-in for Modbus.Data.RegisterCollection (NModbus): 16-bit registers, big-endian on the wire (only what the parts call).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Modbus.Data
{
    public class RegisterCollection : Collection<ushort>, IModbusMessageDataCollection
    {
        public RegisterCollection()
        {
        }

        public RegisterCollection(params ushort[] registers)
            : base(new List<ushort>(registers))
        {
        }

        /// <summary>Reads registers from big-endian bytes.</summary>
        public RegisterCollection(byte[] bytes)
            : base(Enumerable.Range(0, bytes.Length / 2).Select(i => (ushort)((bytes[2 * i] << 8) | bytes[2 * i + 1])).ToList())
        {
        }

        public byte[] NetworkBytes => this.SelectMany(r => new[] { (byte)(r >> 8), (byte)r }).ToArray();

        public byte ByteCount => (byte)(Count * 2);
    }
}
