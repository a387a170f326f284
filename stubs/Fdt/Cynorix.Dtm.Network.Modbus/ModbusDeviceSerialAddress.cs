// Stand-in for Cynorix.Dtm.Network.Modbus.ModbusDeviceSerialAddress, the FDT 2 Modbus annex's serial (RTU) slave address (only what the parts call).
using System.Globalization;
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network.Modbus
{
    [DataContract]
    public class ModbusDeviceSerialAddress : ModbusDeviceAddress
    {
        public ModbusDeviceSerialAddress()
        {
            AddressingMode = AddressingModeSelection.SlaveAddress;
        }

        public ModbusDeviceSerialAddress(byte slaveAddress)
            : this()
        {
            SlaveAddress = slaveAddress;
        }

        [DataMember]
        public byte? SlaveAddress { get; set; }

        protected override string TransformDeviceAddress()
        {
            return SlaveAddress?.ToString(CultureInfo.InvariantCulture);
        }
    }
}
