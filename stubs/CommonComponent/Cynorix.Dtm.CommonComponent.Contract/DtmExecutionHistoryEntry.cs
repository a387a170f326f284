// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.CommonComponent.Contract
{
    /// <summary>One point of the runtime's execution history.</summary>
    public class DtmExecutionHistoryEntry
    {
        public DtmExecutionHistoryEntry(DtmOperationList dtmOperations)
        {
            DtmOperations = dtmOperations;
        }

        public DtmOperationList DtmOperations { get; }
    }
}
