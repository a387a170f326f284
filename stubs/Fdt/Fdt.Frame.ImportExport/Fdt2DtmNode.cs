// Stands in for the FDT 2 standard's Fdt2DtmNode (Fdt.Frame.ImportExport): an exported FDT 2 DTM with its type info.
using System.Runtime.Serialization;
using Cynorix.Dtm;

namespace Fdt.Frame.ImportExport
{
    [DataContract]
    public class Fdt2DtmNode : DtmNode
    {
        [DataMember]
        public TypeInfo TypeInfo { get; set; }
    }
}
