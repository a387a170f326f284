// Stand-in for the FDT 2 standard's ProgressInfo: progress of an asynchronous operation.
using System.Runtime.Serialization;

namespace Fdt
{
    [DataContract]
    public class ProgressInfo : FdtDatatype<ProgressInfo>
    {
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public int PercentComplete { get; set; }
    }
}
