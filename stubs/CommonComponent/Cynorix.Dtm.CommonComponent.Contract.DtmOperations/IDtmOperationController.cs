// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;

namespace Cynorix.Dtm.CommonComponent.Contract.DtmOperations
{
    /// <summary>Runs a DTM's operations, grouped by name.</summary>
    public interface IDtmOperationController
    {
        void Start(string groupName, DtmOperation operation, DtmOperationExecutionType executionType, DtmOperationThreadType threadType);

        /// <summary>Cancels every unfinished operation of the group.</summary>
        void CancelAll(string groupName);

        /// <summary>Waits until every started operation has completed.</summary>
        void WaitAll();
    }
}
