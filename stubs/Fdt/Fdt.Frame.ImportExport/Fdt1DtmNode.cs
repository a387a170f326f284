// Stands in for the FDT 2 standard's Fdt1DtmNode (Fdt.Frame.ImportExport): an exported FDT 1.2 DTM, named by its ProgId.
using System.Runtime.Serialization;

namespace Fdt.Frame.ImportExport
{
    [DataContract]
    public class Fdt1DtmNode : DtmNode
    {
        [DataMember]
        public string ProgId { get; set; }
    }
}
