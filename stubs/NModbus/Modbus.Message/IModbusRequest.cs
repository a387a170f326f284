// Stand-in for Modbus.Message.IModbusRequest (NModbus): a request that can check its response (only what the parts call).
namespace Modbus.Message
{
    public interface IModbusRequest : IModbusMessage
    {
        void ValidateResponse(IModbusMessage response);
    }
}
