// Stand-in for the FDT 2 standard's Cynorix.Dtm.IO.ProcessDataInfo data type.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.IO
{
    [DataContract]
    public class ProcessDataInfo : FdtDatatype<ProcessDataInfo>
    {
    }
}
