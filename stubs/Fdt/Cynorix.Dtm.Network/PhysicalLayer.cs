// Stands in for the FDT 2 standard's Cynorix.Dtm.Network.PhysicalLayer: the physical layer a
// scanned device was found on.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public class PhysicalLayer
    {
    }
}
