// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using Cynorix.Dtm.Network.Hart;
using Fdt.Hart;

namespace Cynorix.Communication.Hart
{

    /// <summary>Asks to connect to a HART device at its short address.</summary>
    public class HartConnectRequest : ConnectRequest
    {
        public override Guid ProtocolId => HartBasicInfo.ProtocolId;

        public HartDeviceAddress Address { get; set; }

        /// <summary>Preambles to send; null: the parent's default.</summary>
        public int? PreambleCount { get; set; }
    }
}
