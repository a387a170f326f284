// Stand-in for a DTM's communication channel: one per protocol its device type supports.
using Fdt;

namespace OEMFDTContainer.Runtime
{
    public class CommChannelProxy : ICommChannelProxy
    {
        public CommChannelProxy(string channelId, string channelLabel, BusCategory[] supportedProtocols)
        {
            ChannelID = channelId;
            ChannelLabel = channelLabel;
            SupportedProtocols = supportedProtocols;
        }

        public string ChannelID { get; private set; }

        public string ChannelLabel { get; private set; }

        public BusCategory[] SupportedProtocols { get; private set; }
    }
}
