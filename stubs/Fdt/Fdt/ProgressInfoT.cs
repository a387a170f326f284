// Stand-in for the FDT 2 standard's ProgressInfo<T>: progress with an intermediate result.
using System.Runtime.Serialization;

namespace Fdt
{
    [DataContract]
    public class ProgressInfo<T>
    {
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public int PercentComplete { get; set; }

        [DataMember]
        public T IntermediateResult { get; set; }
    }
}
