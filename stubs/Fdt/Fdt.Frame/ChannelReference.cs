// Stand-in for Fdt.Frame.ChannelReference, the FDT 2 reference of a channel of a DTM (system tag + channel id) (only what the parts call).
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Fdt.Frame
{
    [DataContract]
    public class ChannelReference : FdtDatatype<ChannelReference>
    {
        public ChannelReference(Guid dtmSystemTag, string channelId)
        {
            DtmSystemTag = dtmSystemTag;
            ChannelId = channelId;
        }

        [DataMember]
        public Guid DtmSystemTag { get; private set; }

        [DataMember]
        public string ChannelId { get; private set; }
    }
}
