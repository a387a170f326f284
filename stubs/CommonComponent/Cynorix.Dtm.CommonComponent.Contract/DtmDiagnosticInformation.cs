// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System.Collections.Generic;

namespace Cynorix.Dtm.CommonComponent.Contract
{

    /// <summary>What the runtime reports when it suspects a deadlock: the operations that were running.</summary>
    public class DtmDiagnosticInformation
    {
        public DtmDiagnosticInformation(List<DtmExecutionHistoryEntry> executionHistory)
        {
            ExecutionHistory = executionHistory;
        }

        public List<DtmExecutionHistoryEntry> ExecutionHistory { get; }
    }
}
