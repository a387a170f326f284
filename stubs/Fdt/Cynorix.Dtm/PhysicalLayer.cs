// Stand-in for Cynorix.Dtm.PhysicalLayer, the FDT 2 description of a bus's physical layer (only what the parts call).
using System;
using System.Runtime.Serialization;

namespace Cynorix.Dtm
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
        public string Name { get; private set; }
    }
}
