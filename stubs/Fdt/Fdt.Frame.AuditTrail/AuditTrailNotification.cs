// Stand-in for Fdt.Frame.AuditTrail.AuditTrailNotification, the FDT 2 standard's base of an audit trail entry.
using System.Runtime.Serialization;
using Fdt;

namespace Fdt.Frame.AuditTrail
{
    [DataContract]
    public abstract class AuditTrailNotification : FdtDatatype<AuditTrailNotification>
    {
        [DataMember]
        public string Descriptor { get; set; }
    }
}
