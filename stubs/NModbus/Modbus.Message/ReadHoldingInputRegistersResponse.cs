// Stand-in for Modbus.Message.NModbus's read holding/input registers response: byte count, then the registers (only what the parts call).
using System;
using Modbus.Data;

namespace Modbus.Message
{
    public class ReadHoldingInputRegistersResponse : ModbusMessage
    {
        public RegisterCollection Data => (RegisterCollection)MessageImpl.Data;

        public override int MinimumFrameSize => 3;

        protected override void InitializeUnique(byte[] frame)
        {
            var byteCount = frame[2];
            if (frame.Length < 3 + byteCount)
            {
                throw new FormatException("Message frame data segment does not contain enough bytes.");
            }

            var bytes = new byte[byteCount];
            Buffer.BlockCopy(frame, 3, bytes, 0, byteCount);
            MessageImpl.ByteCount = byteCount;
            MessageImpl.Data = new RegisterCollection(bytes);
        }
    }
}
