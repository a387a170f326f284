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

        public ModbusConnectResponse(Guid communicationReference, Cynorix.Dtm.Network.Modbus.ModbusDeviceAddress address)
        {
            CommunicationReference = communicationReference;
            DtmSystemTag = communicationReference;
            Address = address;
        }

        [DataMember]
        public FdtList<ModbusIdentificationObject> IdentificationObjects { get; set; }

        public Guid DtmSystemTag { get; }

        /// <summary>Gets or sets the address of the device the connection reaches.</summary>
        [DataMember]
        public Cynorix.Dtm.Network.Modbus.ModbusDeviceAddress Address { get; set; }
    }
}
