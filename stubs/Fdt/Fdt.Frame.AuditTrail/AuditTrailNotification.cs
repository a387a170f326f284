// Stand-in for Fdt.Frame.AuditTrail.AuditTrailNotification, the FDT 2 standard's base of an audit trail entry.
namespace Fdt.Frame.AuditTrail
{
    public abstract class AuditTrailNotification
    {
        public string Descriptor { get; set; }
    }
}
