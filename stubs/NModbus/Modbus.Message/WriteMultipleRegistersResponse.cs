// Stand-in for Modbus.Message.NModbus's write multiple registers response: start address and quantity (only what the parts call).
using Modbus.Data;

namespace Modbus.Message
{
    public class WriteMultipleRegistersResponse : ModbusMessage
    {
        public override int MinimumFrameSize => 6;

        protected override void InitializeUnique(byte[] frame)
        {
            MessageImpl.StartAddress = (ushort)((frame[2] << 8) | frame[3]);
            MessageImpl.NumberOfPoints = (ushort)((frame[4] << 8) | frame[5]);
        }
    }
}
