// Stand-in for Cynorix.Dtm.IO.IOSignalInfo<T>, an FDT 2 IO signal with its protocol-specific part (only what the parts call).
using System.Runtime.Serialization;

namespace Cynorix.Dtm.IO
{
    [DataContract]
    public class IOSignalInfo<T> : IOSignalInfo
    {
        public IOSignalInfo(string id, string name, string signalId, string frameApplicationTag, bool isLocked, SignalType signalType, bool channelAssignmentRequired, T protocolSpecificInfo)
            : base(id, name, signalId, frameApplicationTag, isLocked, signalType, channelAssignmentRequired)
        {
            ProtocolSpecificInfo = protocolSpecificInfo;
        }

        [DataMember]
        public T ProtocolSpecificInfo { get; set; }
    }
}
