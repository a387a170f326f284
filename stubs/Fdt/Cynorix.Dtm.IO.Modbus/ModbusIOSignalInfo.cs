// Stand-in for Cynorix.Dtm.IO.Modbus.ModbusIOSignalInfo, the FDT 2 Modbus annex's part of an IO signal (data type, address, quantity, access) (only what the parts call).
using System.Runtime.Serialization;
using Cynorix.Datatypes.Modbus;

namespace Cynorix.Dtm.IO.Modbus
{
    [DataContract]
    public class ModbusIOSignalInfo
    {
        public ModbusIOSignalInfo()
        {
        }

        public ModbusIOSignalInfo(ModbusDatatypeInfo modbusDatatypeInfo, int address, int quantity)
        {
            ModbusDatatypeInfo = modbusDatatypeInfo;
            Address = address;
            Quantity = quantity;
        }

        [DataMember]
        public ModbusDatatypeInfo ModbusDatatypeInfo { get; set; }

        [DataMember]
        public int Address { get; set; }

        [DataMember]
        public int Quantity { get; set; }

        [DataMember]
        public bool ReadAccess { get; set; }

        [DataMember]
        public bool WriteAccess { get; set; }
    }
}
