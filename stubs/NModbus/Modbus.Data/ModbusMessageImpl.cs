// Stand-in for Modbus.Data.ModbusMessageImpl, the fields of an NModbus Modbus message; ProtocolDataUnit writes the set fields in Modbus PDU order (only what the parts call).
using System.Collections.Generic;

namespace Modbus.Data
{
    public class ModbusMessageImpl
    {
        public byte SlaveAddress { get; set; }

        public byte FunctionCode { get; set; }

        public byte? ExceptionCode { get; set; }

        public ushort? SubFunctionCode { get; set; }

        public ushort? StartAddress { get; set; }

        public ushort? NumberOfPoints { get; set; }

        public byte? ByteCount { get; set; }

        public IModbusMessageDataCollection Data { get; set; }

        /// <summary>Function code, then each set field (big-endian words), then the data bytes.</summary>
        public byte[] ProtocolDataUnit
        {
            get
            {
                var pdu = new List<byte> { FunctionCode };
                if (ExceptionCode.HasValue)
                {
                    pdu.Add(ExceptionCode.Value);
                }

                AddWord(pdu, SubFunctionCode);
                AddWord(pdu, StartAddress);
                AddWord(pdu, NumberOfPoints);
                if (ByteCount.HasValue)
                {
                    pdu.Add(ByteCount.Value);
                }

                if (Data != null)
                {
                    pdu.AddRange(Data.NetworkBytes);
                }

                return pdu.ToArray();
            }
        }

        private static void AddWord(List<byte> pdu, ushort? value)
        {
            if (value.HasValue)
            {
                pdu.Add((byte)(value.Value >> 8));
                pdu.Add((byte)value.Value);
            }
        }
    }
}
