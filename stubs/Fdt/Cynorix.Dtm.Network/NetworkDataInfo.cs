// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{

    /// <summary>Describes a DTM's network data in one protocol.</summary>
    [DataContract]
    public class NetworkDataInfo
    {
        public NetworkDataInfo(Guid protocolId, bool isWritable)
        {
            ProtocolId = protocolId;
            IsWritable = isWritable;
        }

        [DataMember]
        public Guid ProtocolId { get; set; }

        [DataMember]
        public bool IsWritable { get; set; }
    }
}
