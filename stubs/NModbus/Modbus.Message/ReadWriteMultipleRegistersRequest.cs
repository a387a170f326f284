// Stand-in for Modbus.Message.NModbus's read/write multiple registers request (function 23) (only what the parts call).
using System.Collections.Generic;
using Modbus.Data;

namespace Modbus.Message
{
    public class ReadWriteMultipleRegistersRequest : ModbusMessage, IModbusRequest
    {
        private readonly List<byte> _fields = new List<byte>();

        public ReadWriteMultipleRegistersRequest()
        {
        }

        public ReadWriteMultipleRegistersRequest(byte slaveAddress, ushort startReadAddress, ushort numberOfPointsToRead, ushort startWriteAddress, RegisterCollection writeData)
            : base(slaveAddress, (byte)ModbusFunctionCodes.ReadWriteMultipleRegisters)
        {
            // read start, read quantity, write start, write quantity, byte count, values
            MessageImpl.StartAddress = startReadAddress;
            MessageImpl.NumberOfPoints = numberOfPointsToRead;
            var data = new List<byte>
            {
                (byte)(startWriteAddress >> 8), (byte)startWriteAddress,
                (byte)(writeData.Count >> 8), (byte)writeData.Count,
                writeData.ByteCount,
            };
            data.AddRange(writeData.NetworkBytes);
            MessageImpl.Data = new ByteData(data.ToArray());
        }

        public override int MinimumFrameSize => 11;

        /// <summary>
        /// Empty in this stub; NModbus checks the response against the read part of the request.
        /// </summary>
        public void ValidateResponse(IModbusMessage response)
        {
        }

        protected override void InitializeUnique(byte[] frame)
        {
            MessageImpl.StartAddress = (ushort)((frame[2] << 8) | frame[3]);
            MessageImpl.NumberOfPoints = (ushort)((frame[4] << 8) | frame[5]);
            var data = new byte[frame.Length - 6];
            System.Buffer.BlockCopy(frame, 6, data, 0, data.Length);
            MessageImpl.Data = new ByteData(data);
        }

        private sealed class ByteData : IModbusMessageDataCollection
        {
            public ByteData(byte[] bytes)
            {
                NetworkBytes = bytes;
            }

            public byte[] NetworkBytes { get; }

            public byte ByteCount => (byte)NetworkBytes.Length;
        }
    }
}
