// Stand-in for Cynorix.Communication.Modbus.ModbusWriteFileSubRequest, a data item of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    /// <summary>
    /// Serializable data item for one file write: reference type, file number, record number and
    /// register data.
    /// </summary>
    [DataContract]
    public class ModbusWriteFileSubRequest
    {
        public ModbusWriteFileSubRequest()
        {
        }

        public ModbusWriteFileSubRequest(byte referenceType, ushort fileNumber, ushort recordNumber, ushort[] recordData)
        {
            ReferenceType = referenceType;
            FileNumber = fileNumber;
            RecordNumber = recordNumber;
            RecordData = recordData;
        }

        [DataMember]
        public byte ReferenceType { get; set; }

        [DataMember]
        public ushort FileNumber { get; set; }

        [DataMember]
        public ushort RecordNumber { get; set; }

        [DataMember]
        public ushort[] RecordData { get; set; }
    }
}
