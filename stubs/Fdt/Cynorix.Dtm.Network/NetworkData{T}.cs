// Stand-in for Cynorix.Dtm.Network.NetworkData<T>, the FDT 2 standard's network data entry that carries one protocol's network data.
using System.Globalization;
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public class NetworkData<T> : NetworkData where T : ProtocolNetworkData
    {
        public NetworkData(int id, T protocolSpecificNetworkData)
        {
            Id = id.ToString(CultureInfo.InvariantCulture);
            ProtocolSpecificNetworkData = protocolSpecificNetworkData;
            IsWritable = protocolSpecificNetworkData.IsWritable;
        }
    }
}
