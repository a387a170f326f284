/*
 * Typed base for these messages: Data reads and writes the same slot as MessageImpl.Data and casts
 * to TData on read, which throws if another type is stored.
 */
using Modbus.Data;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication.NModbus
{
    internal abstract class ModbusMessageWithData<TData> : ModbusMessage where TData : IModbusMessageDataCollection
    {
        public ModbusMessageWithData() { }

        public ModbusMessageWithData(byte slaveAddress, byte functionCode)
            : base(slaveAddress, functionCode) { }

        public TData Data
        {
            get { return (TData)MessageImpl.Data; }
            set { MessageImpl.Data = value; }
        }
    }
}
