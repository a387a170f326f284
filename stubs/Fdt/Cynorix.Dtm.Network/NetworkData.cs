// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{

    /// <summary>A DTM's network data in one protocol.</summary>
    [DataContract]
    public class NetworkData
    {
        [DataMember]
        public Guid ProtocolId { get; set; }

        [DataMember]
        public ProtocolNetworkData ProtocolSpecificNetworkData { get; set; }
    }
}
