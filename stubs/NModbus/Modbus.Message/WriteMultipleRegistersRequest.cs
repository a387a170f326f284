// Stand-in for Modbus.Message.NModbus's write multiple registers request (function 16) (only what the parts call).
using Modbus.Data;

namespace Modbus.Message
{
    /// <summary>
    /// Builds and parses function 16 requests; its ValidateResponse accepts any response, unlike
    /// NModbus, which throws when address or count differ.
    /// </summary>
    public class WriteMultipleRegistersRequest : ModbusMessage, IModbusRequest
    {
        public WriteMultipleRegistersRequest()
        {
        }

        public WriteMultipleRegistersRequest(byte slaveAddress, ushort startAddress, RegisterCollection data)
            : base(slaveAddress, (byte)ModbusFunctionCodes.WriteMultipleRegisters)
        {
            MessageImpl.StartAddress = startAddress;
            MessageImpl.NumberOfPoints = (ushort)data.Count;
            MessageImpl.ByteCount = data.ByteCount;
            MessageImpl.Data = data;
        }

        public override int MinimumFrameSize => 7;

        public void ValidateResponse(IModbusMessage response)
        {
        }

        protected override void InitializeUnique(byte[] frame)
        {
            MessageImpl.StartAddress = (ushort)((frame[2] << 8) | frame[3]);
            MessageImpl.NumberOfPoints = (ushort)((frame[4] << 8) | frame[5]);
            MessageImpl.ByteCount = frame[6];
            var bytes = new byte[frame[6]];
            System.Buffer.BlockCopy(frame, 7, bytes, 0, bytes.Length);
            MessageImpl.Data = new RegisterCollection(bytes);
        }
    }
}
