// Stand-in for the DTM component runtime's IDtmOperationController: starts a DTM's operations.
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;

namespace Cynorix.Dtm.CommonComponent.Contract.DtmOperations
{
    public interface IDtmOperationController
    {
        /// <summary>Starts the operation with the default execution type (on a worker thread).</summary>
        void Start(DtmOperation operation);

        void Start(DtmOperation operation, DtmOperationExecutionType executionType);

        void Start(DtmOperation operation, DtmOperationExecutionType executionType, DtmOperationThreadType threadType);

        void Start(string groupName, DtmOperation operation, DtmOperationExecutionType executionType);

        void Start(string groupName, DtmOperation operation, DtmOperationExecutionType executionType, DtmOperationThreadType threadType);
        /// <summary>Cancels every unfinished operation of the group.</summary>
        void CancelAll(string groupName);

        /// <summary>Waits until every started operation has completed.</summary>
        void WaitAll();
    }
}
