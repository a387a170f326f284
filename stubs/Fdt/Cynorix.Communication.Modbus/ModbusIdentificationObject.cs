// Stand-in for Cynorix.Communication.Modbus.ModbusIdentificationObject, a data item of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusIdentificationObject
    {
        public ModbusIdentificationObject()
        {
        }

        public ModbusIdentificationObject(byte objectId, byte[] objectValue)
        {
            ObjectId = objectId;
            ObjectValue = objectValue;
        }

        [DataMember]
        public byte ObjectId { get; set; }

        [DataMember]
        public byte[] ObjectValue { get; set; }
    }
}
