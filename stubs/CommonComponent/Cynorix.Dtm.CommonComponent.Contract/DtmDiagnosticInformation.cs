// Stand-in for Cynorix.Dtm.CommonComponent.Contract.DtmDiagnosticInformation, a class of the DTM component runtime (only what the parts call).
using System.Collections.Generic;
namespace Cynorix.Dtm.CommonComponent.Contract
{
    public class DtmDiagnosticInformation
    {
        public DtmDiagnosticInformation(List<DtmExecutionHistoryEntry> executionHistory)
        {
            ExecutionHistory = executionHistory;
        }

        public List<DtmExecutionHistoryEntry> ExecutionHistory { get; }
    }
}
