// Stand-in for Cynorix.Dtm.IO.ProcessDataInfo, the FDT 2 standard's process data of a DTM for one protocol.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.IO
{
    [DataContract]
    public class ProcessDataInfo
    {
        [DataMember]
        public FdtList<ProcessDataItem> ProcessDataItems { get; set; }
    }
}
