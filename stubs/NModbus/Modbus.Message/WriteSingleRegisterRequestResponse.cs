// Stand-in for Modbus.Message.NModbus's write single register message (function 6; the response echoes the request) (only what the parts call).
using Modbus.Data;

namespace Modbus.Message
{
    /// <summary>
    /// Builds and parses function 6 messages; its ValidateResponse accepts any echo, unlike
    /// NModbus, which throws on a mismatch.
    /// </summary>
    public class WriteSingleRegisterRequestResponse : ModbusMessage, IModbusRequest
    {
        public WriteSingleRegisterRequestResponse()
        {
        }

        public WriteSingleRegisterRequestResponse(byte slaveAddress, ushort startAddress, ushort registerValue)
            : base(slaveAddress, (byte)ModbusFunctionCodes.WriteSingleRegister)
        {
            MessageImpl.StartAddress = startAddress;
            MessageImpl.Data = new RegisterCollection(registerValue);
        }

        public override int MinimumFrameSize => 6;

        public void ValidateResponse(IModbusMessage response)
        {
        }

        protected override void InitializeUnique(byte[] frame)
        {
            MessageImpl.StartAddress = (ushort)((frame[2] << 8) | frame[3]);
            MessageImpl.Data = new RegisterCollection((ushort)((frame[4] << 8) | frame[5]));
        }
    }
}
