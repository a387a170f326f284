// Stand-in for the FDT 2 standard's ProgressInfo<T>: progress with an intermediate result.
using System.Runtime.Serialization;

namespace Fdt
{
    [DataContract]
    public class ProgressInfo<T> : ProgressInfo
    {
        public ProgressInfo()
        {
        }

        public ProgressInfo(int percentComplete)
            : base(percentComplete)
        {
        }

        [DataMember]
        public T IntermediateResult { get; set; }
    }
}
