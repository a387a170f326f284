// Stand-in for Fdt.InvokeId, the FDT 2 id of an opened DTM UI (only what the parts call).
using System;
using System.Runtime.Serialization;

namespace Fdt
{
    [DataContract]
    public class InvokeId
    {
        public InvokeId()
            : this(Guid.NewGuid())
        {
        }

        public InvokeId(Guid id)
        {
            Id = id;
        }

        [DataMember]
        public Guid Id { get; private set; }

        public override bool Equals(object obj) => obj is InvokeId other && other.Id == Id;

        public override int GetHashCode() => Id.GetHashCode();
    }
}
