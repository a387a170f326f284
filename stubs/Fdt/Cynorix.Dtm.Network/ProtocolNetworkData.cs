// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{
    /// <summary>Base of a protocol's network data; the protocol tells whether the frame may write it.</summary>
    [DataContract]
    public abstract class ProtocolNetworkData
    {
        public bool IsWritable => GetIsWritable();

        protected abstract bool GetIsWritable();
    }
}
