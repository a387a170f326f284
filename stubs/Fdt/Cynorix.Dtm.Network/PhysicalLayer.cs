// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{
    /// <summary>The physical layer a device was found on.</summary>
    [DataContract]
    public class PhysicalLayer
    {
        public PhysicalLayer(Guid id, string name)
        {
            Id = id;
            Name = name;
        }

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>The layer of a device whose physical layer the scan could not tell.</summary>
        public static PhysicalLayer CreateUnknownPhysicalLayer() => new PhysicalLayer(Guid.Empty, "Unknown");
    }
}
