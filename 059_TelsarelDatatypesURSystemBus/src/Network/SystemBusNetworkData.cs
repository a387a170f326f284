using Cynorix.Dtm.Network;
using System.Runtime.Serialization;

namespace Telsarel.Datatypes.URSystemBus.Network
{

    /// <summary>
    /// Provides UR SystemBus network specific data (XmlSerializable).
    /// </summary>
    [DataContract]
    public class SystemBusNetworkData : ProtocolNetworkData
    {

        /// <summary>
        /// Gets a value indicating whether this <see cref="SystemBusNetworkData"/> is writable.
        /// </summary>
        protected override bool GetIsWritable()
        {
            // Always false, so the network data of this protocol is shown as read-only.
            return false;
        }
    }
}
