// Stand-in for Modbus.Message.NModbus's read holding/input registers request (function 3 or 4) (only what the parts call).
using Modbus.Data;

namespace Modbus.Message
{
    public class ReadHoldingInputRegistersRequest : ModbusMessage, IModbusRequest
    {
        public ReadHoldingInputRegistersRequest()
        {
        }

        public ReadHoldingInputRegistersRequest(byte functionCode, byte slaveAddress, ushort startAddress, ushort numberOfPoints)
            : base(slaveAddress, functionCode)
        {
            MessageImpl.StartAddress = startAddress;
            MessageImpl.NumberOfPoints = numberOfPoints;
        }

        public override int MinimumFrameSize => 6;

        /// <summary>
        /// Empty in this stub; NModbus throws an IOException when the response's byte count is not
        /// twice NumberOfPoints.
        /// </summary>
        public void ValidateResponse(IModbusMessage response)
        {
        }

        protected override void InitializeUnique(byte[] frame)
        {
            MessageImpl.StartAddress = (ushort)((frame[2] << 8) | frame[3]);
            MessageImpl.NumberOfPoints = (ushort)((frame[4] << 8) | frame[5]);
        }
    }
}
