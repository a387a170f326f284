// Stands in for the FDT 2 standard's Fdt.Document: a reference to a document (e.g. a device
// description) carried in FDT data contracts.
using System.Runtime.Serialization;

namespace Fdt
{
    [DataContract]
    public class Document
    {
        [DataMember]
        public System.Uri PathOrUrl { get; set; }
    }
}
