using Fdt.Frame;
using AppDomainExtension.Marshaller;

namespace AppDomainExtension
{
    internal partial class AuditTrailMarshaller : MarshallerBase<Fdt.Frame.IAuditTrail>, IAuditTrailRemoteable
    {
    }
}
