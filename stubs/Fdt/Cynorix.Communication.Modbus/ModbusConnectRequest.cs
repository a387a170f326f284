// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using Cynorix.Communication;
using Cynorix.Dtm.Network.Modbus;

namespace Cynorix.Communication.Modbus
{

    /// <summary>Asks to connect to a Modbus device at the given address.</summary>
    public class ModbusConnectRequest : ConnectRequest
    {
        private readonly Guid _protocolId;

        public ModbusConnectRequest(Guid dtmSystemTag, Guid protocolId, ModbusDeviceAddress address)
        {
            DtmSystemTag = dtmSystemTag;
            _protocolId = protocolId;
            Address = address;
        }

        public override Guid ProtocolId => _protocolId;

        public ModbusDeviceAddress Address { get; set; }
    }
}
