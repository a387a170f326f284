// Stand-in for Cynorix.Dtm.IO.IOSignalInfo, the FDT 2 standard's description of one I/O signal.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.IO
{
    [DataContract]
    public class IOSignalInfo : ProcessDataItem
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string FrameApplicationTag { get; set; }

        [DataMember]
        public bool IsLocked { get; set; }
    }
}
