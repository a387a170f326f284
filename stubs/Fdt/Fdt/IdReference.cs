// Stand-in for Fdt.IdReference, a class of the FDT 2 standard (only what the parts call).
using System.Runtime.Serialization;

namespace Fdt
{
    [DataContract]
    public class IdReference : FdtDatatype<IdReference>
    {
        public IdReference(string id)
        {
            Id = id;
        }

        [DataMember]
        public string Id { get; private set; }
        public override string ToString() => Id;
    }
}
