// Stand-in for Cynorix.Communication.Modbus.ModbusConnectRequest, the FDT 2 Modbus annex's connect request (serial or TCP address) (only what the parts call).
using System;
using System.Runtime.Serialization;
using Cynorix.Dtm.Network.Modbus;
using Cynorix.Communication;

namespace Cynorix.Communication.Modbus
{
    [DataContract]
    public class ModbusConnectRequest : ConnectRequest
    {
        [DataMember]
        private Guid _protocolId;

        public ModbusConnectRequest(Guid dtmSystemTag, Guid protocolId, ModbusDeviceAddress address)
        {
            DtmSystemTag = dtmSystemTag;
            _protocolId = protocolId;
            Address = address;
        }

        [DataMember]
        public ModbusDeviceAddress Address { get; set; }

        public override Guid ProtocolId => _protocolId;
    }
}
