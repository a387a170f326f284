// Stand-in for Cynorix.Datatypes.Modbus.ModbusDatatypeInfo, the FDT 2 Modbus annex's data type of a Modbus signal (kind and size in bytes) (only what the parts call).
using System.Runtime.Serialization;

namespace Cynorix.Datatypes.Modbus
{
    [DataContract]
    public class ModbusDatatypeInfo
    {
        public ModbusDatatypeInfo(ModbusDatatype datatype, uint size)
        {
            Datatype = datatype;
            Size = size;
        }

        [DataMember]
        public ModbusDatatype Datatype { get; private set; }

        [DataMember]
        public uint Size { get; private set; }
    }
}
