using AppDomainExtension.Proxy;
using Fdt.Frame;

namespace AppDomainExtension
{
    internal partial class AuditTrailProxy : ProxyBase<IAuditTrailRemoteable>, IAuditTrail
    {
    }
}
