using AppDomainExtension.Marshaller;
using Fdt.Frame;

namespace AppDomainExtension
{
    internal partial class DtmProxyMarshaller : MarshallerBase<Fdt.Frame.IDtmProxy>, IDtmProxyRemoteable
    {
    }
}
