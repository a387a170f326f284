/*
 * Proxy side of the audit trail: Notify takes plain arguments and hands them, with the
 * marshaller's Notify, to the base helper, so the call reaches the real object's Notify through
 * the marshaller.
 */
using AppDomainExtension.Carriers.Parameter;
using Fdt;
using Fdt.Frame.AuditTrail;
using Fdt.Frame;

namespace AppDomainExtension
{
    internal partial class AuditTrailProxy
    {
        internal AuditTrailProxy(IAuditTrailRemoteable marshaller) : base(marshaller)
        {
        }

        public void Notify(FdtList<AuditTrailNotification> auditTrailNotifications, string description, bool isOnlineNotification)
        {
            this.InvokeSynchronousVoid<FdtList<AuditTrailNotification>, string, bool>(this.Marshaller.Notify, auditTrailNotifications, description, isOnlineNotification);
        }
    }
}
