// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using System.Runtime.Serialization;

namespace Fdt
{

    /// <summary>A fieldbus protocol (category) a DTM supports, with its kind of communication.</summary>
    [DataContract]
    public class BusCategory
    {
        /// <summary>How the DTM takes part in the protocol.</summary>
        public enum CategoryType
        {
            Required,
            Provided,
            Supported,
            Both
        }

        public BusCategory(Guid protocolId, string name, CategoryType type = CategoryType.Required)
        {
            ProtocolId = protocolId;
            Name = name;
            Type = type;
        }

        [DataMember]
        public Guid ProtocolId { get; set; }

        public Guid Id => ProtocolId;

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public CategoryType Type { get; set; }
    }
}
