// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;

namespace Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    /// <summary>
    /// The runtime's operation controller: synchronous kinds run on the caller, the others on the
    /// thread pool; it keeps the unfinished operations to cancel or wait for them.
    /// </summary>
    public class DtmOperationController : IDtmOperationController
    {
        private readonly List<DtmOperation> _running = new List<DtmOperation>();

        public void Start(string groupName, DtmOperation operation, DtmOperationExecutionType executionType, DtmOperationThreadType threadType)
        {
            if (operation.ExecutionGroupName == null)
                operation.ExecutionGroupName = groupName;
            lock (_running)
            {
                _running.RemoveAll(o => o.IsCompleted);
                _running.Add(operation);
            }

            if (IsSynchronous(executionType))
            {
                operation.CompletedSynchronously = true;
                operation.Run();
            }
            else
            {
                ThreadPool.QueueUserWorkItem(_ => operation.Run());
            }
        }

        public void CancelAll(string groupName)
        {
            foreach (var operation in Snapshot().Where(o => o.ExecutionGroupName == groupName))
                DtmOperation.Cancel(operation);
        }

        public void WaitAll()
        {
            foreach (var operation in Snapshot())
                operation.Wait();
        }

        private List<DtmOperation> Snapshot()
        {
            lock (_running)
                return _running.Where(o => !o.IsCompleted).ToList();
        }

        private static bool IsSynchronous(DtmOperationExecutionType executionType)
        {
            switch (executionType)
            {
                case DtmOperationExecutionType.Synchronous:
                case DtmOperationExecutionType.ExclusiveSync:
                case DtmOperationExecutionType.Synchronized:
                case DtmOperationExecutionType.Immediate:
                case DtmOperationExecutionType.Sequential:
                case DtmOperationExecutionType.Normal:
                case DtmOperationExecutionType.Default:
                case DtmOperationExecutionType.CallerBlocking:
                    return true;
                default:
                    return false;
            }
        }
    }
}
