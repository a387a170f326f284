// Stand-in for Modbus.Message.NModbus's exception response (function code + 0x80, exception code) (only what the parts call).
using Modbus.Data;

namespace Modbus.Message
{
    public class SlaveExceptionResponse : ModbusMessage
    {
        public byte SlaveExceptionCode => MessageImpl.ExceptionCode ?? 0;

        public override int MinimumFrameSize => 3;

        protected override void InitializeUnique(byte[] frame)
        {
            MessageImpl.ExceptionCode = frame[2];
        }
    }
}
