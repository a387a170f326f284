// Stand-in for Fdt.Frame.AuditTrail.FunctionExecutionResultState, an enum of the FDT 2 standard (only what the parts call).
namespace Fdt.Frame.AuditTrail
{
    public enum FunctionExecutionResultState
    {
        Canceled,
        Cancelled,
        Completed,
        Error,
        Failure,
        Success
    }
}
