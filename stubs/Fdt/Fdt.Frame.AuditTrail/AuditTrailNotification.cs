// Stand-in for the FDT 2 standard's Fdt.Frame.AuditTrail.AuditTrailNotification data type.
using System.Runtime.Serialization;
using Fdt;

namespace Fdt.Frame.AuditTrail
{
    [DataContract]
    public class AuditTrailNotification : FdtDatatype<AuditTrailNotification>
    {
    }
}
