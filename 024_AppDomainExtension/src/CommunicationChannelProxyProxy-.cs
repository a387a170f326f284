using AppDomainExtension.Proxy;
using Fdt.Frame;

namespace AppDomainExtension
{
    internal partial class CommunicationChannelProxyProxy : ProxyBase<ICommunicationChannelProxyRemoteable>, ICommunicationChannelProxy
    {
    }
}
