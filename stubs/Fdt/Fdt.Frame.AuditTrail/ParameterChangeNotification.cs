// Stand-in for Fdt.Frame.AuditTrail.ParameterChangeNotification, the FDT 2 standard's audit trail entry for a changed parameter.
namespace Fdt.Frame.AuditTrail
{
    public class ParameterChangeNotification : AuditTrailNotification
    {
        public ParameterChangeNotification(ParameterDescription oldValue, ParameterDescription newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public ParameterDescription OldValue { get; private set; }

        public ParameterDescription NewValue { get; private set; }
    }
}
