// Stand-in for Cynorix.Dtm.IO.ProcessDataGroup, an FDT 2 group of process data items (only what the parts call).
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
