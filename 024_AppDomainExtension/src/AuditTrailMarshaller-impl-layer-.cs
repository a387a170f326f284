/*
 * Marshaller side of the audit trail: the constructor hands the real audit trail to the base
 * class, and Notify passes the real object's Notify method and the carrier-wrapped arguments to
 * the base helper.
 */
using AppDomainExtension.Carriers.Parameter;
using Fdt;
using Fdt.Frame.AuditTrail;
using Fdt.Frame;

namespace AppDomainExtension
{
    internal partial class AuditTrailMarshaller
    {
        internal AuditTrailMarshaller(IAuditTrail realObject)
            : base(realObject)
        {
        }

        public void Notify(ParameterCarrier<FdtList<AuditTrailNotification>> auditTrailNotifications, ParameterCarrier<string> description, ParameterCarrier<bool> isOnlineNotification)
        {
            this.InvokeSynchronousVoid<FdtList<AuditTrailNotification>, string, bool>(this.RealObject.Notify, auditTrailNotifications, description, isOnlineNotification);
        }
    }
}
