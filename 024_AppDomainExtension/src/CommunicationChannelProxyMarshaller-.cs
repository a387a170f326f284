using AppDomainExtension.Marshaller;
using Fdt.Frame;

namespace AppDomainExtension
{
    internal partial class CommunicationChannelProxyMarshaller : MarshallerBase<Fdt.Frame.ICommunicationChannelProxy>, ICommunicationChannelProxyRemoteable
    {
    }
}
