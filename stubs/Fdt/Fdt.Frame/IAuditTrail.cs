// Stand-in for Fdt.Frame.IAuditTrail, an interface of the FDT 2 standard (only what the parts call).
using Fdt;
using Fdt.Frame.AuditTrail;

namespace Fdt.Frame
{
    public interface IAuditTrail
    {
        void Notify(FdtList<AuditTrailNotification> notifications, string description, bool isOnline);
    }
}
