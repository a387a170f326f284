// Stand-in for Cynorix.Dtm.IO.ProcessDataInfo, the FDT 2 process data (IO signals) a DTM exposes (only what the parts call).
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.IO
{
    [DataContract]
    public class ProcessDataInfo : FdtDatatype<ProcessDataInfo>
    {
        [DataMember]
        public FdtList<ProcessDataItem> ProcessDataItems { get; set; }
    }
}
