// Stand-in for the FDT 2 standard's Cynorix.Dtm.Channels.CommunicationChannelInfo data type.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Channels
{
    [DataContract]
    public class CommunicationChannelInfo : FdtDatatype<CommunicationChannelInfo>
    {
    }
}
