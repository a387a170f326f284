// Stand-in for Fdt.Frame.AuditTrail.FunctionEndNotification, the FDT 2 standard's audit trail entry for an ended function.
namespace Fdt.Frame.AuditTrail
{
    public class FunctionEndNotification : AuditTrailNotification
    {
        public FunctionEndNotification(string functionName, FunctionExecutionResultState result)
        {
            FunctionName = functionName;
            Result = result;
        }

        public string FunctionName { get; private set; }

        public FunctionExecutionResultState Result { get; private set; }

        public string FailureInfo { get; set; }
    }
}
