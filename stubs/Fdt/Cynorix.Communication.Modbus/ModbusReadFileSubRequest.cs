// Stand-in for Cynorix.Communication.Modbus.ModbusReadFileSubRequest, a data item of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    /// <summary>
    /// Serializable data item for one file read: reference type, file number, record number and
    /// quantity.
    /// </summary>
    [DataContract]
    public class ModbusReadFileSubRequest
    {
        public ModbusReadFileSubRequest()
        {
        }

        public ModbusReadFileSubRequest(byte referenceType, ushort fileNumber, ushort recordNumber, ushort quantity)
        {
            ReferenceType = referenceType;
            FileNumber = fileNumber;
            RecordNumber = recordNumber;
            Quantity = quantity;
        }

        [DataMember]
        public byte ReferenceType { get; set; }

        [DataMember]
        public ushort FileNumber { get; set; }

        [DataMember]
        public ushort RecordNumber { get; set; }

        [DataMember]
        public ushort Quantity { get; set; }
    }
}
