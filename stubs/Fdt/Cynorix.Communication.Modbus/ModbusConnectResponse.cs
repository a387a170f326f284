// Stand-in for Cynorix.Communication.Modbus.ModbusConnectResponse, the FDT 2 Modbus annex's connect response (only what the parts call).
using System;
using System.Runtime.Serialization;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm.Network.Modbus;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusConnectResponse : ConnectResponse
    {
        public ModbusConnectResponse()
        {
        }

        /// <summary>A response for the connection the id names (the communication reference, which callers also read as the DTM's system tag).</summary>
        public ModbusConnectResponse(Guid communicationReference, ModbusDeviceAddress address)
        {
            CommunicationReference = communicationReference;
            DtmSystemTag = communicationReference;
            Address = address;
        }

        [DataMember]
        public FdtList<ModbusIdentificationObject> IdentificationObjects { get; set; }

        public Guid DtmSystemTag { get; }

        public ModbusDeviceAddress Address { get; }
    }
}
