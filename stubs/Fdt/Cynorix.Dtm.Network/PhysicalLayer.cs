// Stands in for the FDT 2 standard's Cynorix.Dtm.Network.PhysicalLayer: the physical layer a
// scanned device was found on.
using System;
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public class PhysicalLayer
    {
        public PhysicalLayer(Guid id, string name)
        {
            Id = id;
            Name = name;
        }

        [DataMember]
        public Guid Id { get; private set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>The layer of a device whose physical layer the scan could not tell.</summary>
        public static PhysicalLayer CreateUnknownPhysicalLayer() => new PhysicalLayer(Guid.Empty, "Unknown");
    }
}
