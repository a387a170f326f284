// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using Cynorix.Communication;
using Cynorix.Dtm.Network.Modbus;

namespace Cynorix.Communication.Modbus
{

    /// <summary>The answer to a Modbus connect: the connection reference and the address connected to.</summary>
    public class ModbusConnectResponse : ConnectResponse
    {
        public ModbusConnectResponse(Guid dtmSystemTag, ModbusDeviceAddress address)
        {
            DtmSystemTag = dtmSystemTag;
            Address = address;
        }

        public Guid DtmSystemTag { get; }

        public ModbusDeviceAddress Address { get; }
    }
}
