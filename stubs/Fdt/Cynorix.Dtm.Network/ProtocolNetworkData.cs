// Stand-in for Cynorix.Dtm.Network.ProtocolNetworkData, the FDT 2 base of a protocol's network data (only what the parts call).
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public abstract class ProtocolNetworkData
    {
        public bool IsWritable => GetIsWritable();

        protected abstract bool GetIsWritable();
    }
}
