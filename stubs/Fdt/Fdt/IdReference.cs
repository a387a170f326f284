// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Fdt
{

    /// <summary>Names a data item (device, instance or network data) by its id.</summary>
    [DataContract]
    public class IdReference
    {
        public IdReference(string id)
        {
            Id = id;
        }

        [DataMember]
        public string Id { get; set; }

        public override string ToString() => Id;
    }
}
