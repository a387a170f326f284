// Stand-in for Cynorix.Communication.Modbus.ModbusConnectResponse, the FDT 2 Modbus annex's connect response (only what the parts call).
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusConnectResponse : ConnectResponse
    {
        public ModbusConnectResponse()
        {
        }

        public ModbusConnectResponse(Guid communicationReference, FdtList<ModbusIdentificationObject> identificationObjects)
        {
            CommunicationReference = communicationReference;
            IdentificationObjects = identificationObjects;
        }

        [DataMember]
        public FdtList<ModbusIdentificationObject> IdentificationObjects { get; set; }
    }
}
