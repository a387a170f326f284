// Stand-in for Fdt.Frame.AuditTrail.GeneralNotification, the FDT 2 standard's audit trail entry with a free message.
namespace Fdt.Frame.AuditTrail
{
    public class GeneralNotification : AuditTrailNotification
    {
        public GeneralNotification(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
