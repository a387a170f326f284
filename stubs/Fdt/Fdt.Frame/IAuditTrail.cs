// Stand-in for the FDT 2 standard's Fdt.Frame.IAuditTrail interface.
using Fdt;
using Fdt.Frame.AuditTrail;

namespace Fdt.Frame
{
    public interface IAuditTrail
    {
        void Notify(FdtList<AuditTrailNotification> auditTrailNotifications, string description, bool isOnlineNotification);
    }
}
