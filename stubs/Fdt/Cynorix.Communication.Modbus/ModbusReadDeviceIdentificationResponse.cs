// Stand-in for Cynorix.Communication.Modbus.ModbusReadDeviceIdentificationResponse, a Modbus transaction response of the FDT 2 Modbus annex (only what the parts call).
using System;
using System.Collections;
using System.Runtime.Serialization;
using Fdt;
using System.Collections.Generic;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusReadDeviceIdentificationResponse : ModbusTransactionResponse
    {
        public ModbusReadDeviceIdentificationResponse()
        {
        }

        public ModbusReadDeviceIdentificationResponse(Guid communicationReference, byte readDeviceIdCode, byte conformityLevel, bool moreFollows, byte nextObjectId, byte numberOfObjects, FdtList<ModbusIdentificationObject> modbusIdentificationObjects)
        {
            CommunicationReference = communicationReference;
            ReadDeviceIdCode = readDeviceIdCode;
            ConformityLevel = conformityLevel;
            MoreFollows = moreFollows;
            NextObjectId = nextObjectId;
            NumberOfObjects = numberOfObjects;
            ModbusIdentificationObjects = modbusIdentificationObjects;
        }

        [DataMember]
        public byte ReadDeviceIdCode { get; set; }

        [DataMember]
        public byte ConformityLevel { get; set; }

        [DataMember]
        public bool MoreFollows { get; set; }

        [DataMember]
        public byte NextObjectId { get; set; }

        [DataMember]
        public byte NumberOfObjects { get; set; }

        [DataMember]
        public FdtList<ModbusIdentificationObject> ModbusIdentificationObjects { get; set; } = new FdtList<ModbusIdentificationObject>();
        public override byte FunctionCode => 43;
    }
}
