// Stand-in for Cynorix.Dtm.IO.IOSignalInfo, the FDT 2 description of one process (IO) signal (only what the parts call).
using System.Runtime.Serialization;
using Cynorix.Datatypes;
using Fdt;

namespace Cynorix.Dtm.IO
{
    [DataContract]
    public abstract class IOSignalInfo : ProcessDataItem
    {
        protected IOSignalInfo(string id, string name, string signalId, string frameApplicationTag, bool isLocked, SignalType signalType, bool channelAssignmentRequired)
        {
            Id = id;
            Name = name;
            SignalId = signalId;
            FrameApplicationTag = frameApplicationTag;
            IsLocked = isLocked;
            SignalType = signalType;
            ChannelAssignmentRequired = channelAssignmentRequired;
            SemanticInfos = new FdtList<SemanticInfo>();
        }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string SignalId { get; set; }

        [DataMember]
        public string FrameApplicationTag { get; set; }

        [DataMember]
        public bool IsLocked { get; set; }

        [DataMember]
        public SignalType SignalType { get; set; }

        [DataMember]
        public bool ChannelAssignmentRequired { get; set; }

        [DataMember]
        public string Descriptor { get; set; }

        [DataMember]
        public IECDatatype IECDatatype { get; set; }

        [DataMember]
        public FdtList<SemanticInfo> SemanticInfos { get; set; }
    }
}
