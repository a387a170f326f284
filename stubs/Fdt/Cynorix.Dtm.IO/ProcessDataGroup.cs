// Stand-in for Cynorix.Dtm.IO.ProcessDataGroup, the FDT 2 standard's group of process data entries.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.IO
{
    [DataContract]
    public class ProcessDataGroup : ProcessDataItem
    {
        [DataMember]
        public FdtList<ProcessDataItem> ProcessDataItems { get; set; }
    }
}
