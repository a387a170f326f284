// Stands in for the FDT 2 standard's DtmNode (Fdt.Frame.ImportExport): a DTM instance exported from a project.
using System.Runtime.Serialization;

namespace Fdt.Frame.ImportExport
{
    [DataContract]
    public abstract class DtmNode
    {
        [DataMember]
        public string Tag { get; set; }

        [DataMember]
        public string DataSet { get; set; }
    }
}
