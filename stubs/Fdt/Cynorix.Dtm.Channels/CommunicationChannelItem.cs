// Stand-in for Cynorix.Dtm.Channels.CommunicationChannelItem, an FDT 2 communication channel of a DTM (only what the parts call).
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Channels
{
    [DataContract]
    public class CommunicationChannelItem : ChannelItem
    {
        public CommunicationChannelItem(string id, string label)
        {
            Id = id;
            Label = label;
        }

        [DataMember]
        public string Id { get; private set; }

        [DataMember]
        public string Label { get; private set; }
    }
}
