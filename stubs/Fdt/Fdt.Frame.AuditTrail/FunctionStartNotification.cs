// Stand-in for Fdt.Frame.AuditTrail.FunctionStartNotification, the FDT 2 standard's audit trail entry for a started function.
namespace Fdt.Frame.AuditTrail
{
    public class FunctionStartNotification : AuditTrailNotification
    {
        public FunctionStartNotification(string functionName)
        {
            FunctionName = functionName;
        }

        public string FunctionName { get; private set; }
    }
}
