// Stands in for the FDT 2 standard's Cynorix.Dtm.Network.ProtocolNetworkData: the base of a
// protocol's network data for a device.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public abstract class ProtocolNetworkData
    {
        protected abstract bool GetIsWritable();

        /// <summary>
        /// Declares no values of its own, so there is nothing here to check.
        /// </summary>
        public virtual void Verify()
        {
        }
        public bool IsWritable => GetIsWritable();
    }
}
