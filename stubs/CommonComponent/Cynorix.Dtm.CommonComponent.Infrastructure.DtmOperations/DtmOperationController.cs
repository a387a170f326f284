// Stand-in for the DTM component runtime's operation controller: runs the synchronous kinds on
// the caller's thread and the others on a worker thread, one at a time within a group.
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;

namespace Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    public class DtmOperationController : IDtmOperationController
    {
        private readonly Dictionary<string, object> _groupLocks = new Dictionary<string, object>();
        private readonly List<KeyValuePair<string, DtmOperation>> _running = new List<KeyValuePair<string, DtmOperation>>();

        public void Start(DtmOperation operation)
        {
            Start(null, operation, DtmOperationExecutionType.Default, DtmOperationThreadType.Main);
        }

        public void Start(DtmOperation operation, DtmOperationExecutionType executionType)
        {
            Start(null, operation, executionType, DtmOperationThreadType.Main);
        }

        public void Start(DtmOperation operation, DtmOperationExecutionType executionType, DtmOperationThreadType threadType)
        {
            Start(null, operation, executionType, threadType);
        }

        public void Start(string groupName, DtmOperation operation, DtmOperationExecutionType executionType)
        {
            Start(groupName, operation, executionType, DtmOperationThreadType.Main);
        }

        public void Start(string groupName, DtmOperation operation, DtmOperationExecutionType executionType, DtmOperationThreadType threadType)
        {
            lock (_running)
            {
                _running.RemoveAll(o => o.Value.IsCompleted);
                _running.Add(new KeyValuePair<string, DtmOperation>(groupName, operation));
            }

            switch (executionType)
            {
                case DtmOperationExecutionType.Synchronous:
                case DtmOperationExecutionType.ExclusiveSync:
                case DtmOperationExecutionType.Synchronized:
                case DtmOperationExecutionType.Immediate:
                case DtmOperationExecutionType.Sequential:
                case DtmOperationExecutionType.Normal:
                case DtmOperationExecutionType.CallerBlocking:
                case DtmOperationExecutionType.Blocking:
                case DtmOperationExecutionType.Exclusive:
                case DtmOperationExecutionType.BlockUserContextAndUserInterface:
                    operation.CompletedSynchronously = true;
                    operation.Run();
                    break;
                default:
                    object groupLock = GetGroupLock(groupName);
                    var thread = new Thread(() =>
                    {
                        lock (groupLock)
                        {
                            operation.Run();
                        }
                    });
                    thread.IsBackground = true;
                    thread.Start();
                    break;
            }
        }

        /// <summary>Cancels every unfinished operation of the group.</summary>
        public void CancelAll(string groupName)
        {
            foreach (var operation in Unfinished().Where(o => o.Key == groupName))
            {
                operation.Value.Cancel();
            }
        }

        /// <summary>Waits until every started operation has completed.</summary>
        public void WaitAll()
        {
            foreach (var operation in Unfinished())
            {
                operation.Value.Wait();
            }
        }

        private List<KeyValuePair<string, DtmOperation>> Unfinished()
        {
            lock (_running)
            {
                return _running.Where(o => !o.Value.IsCompleted).ToList();
            }
        }

        private object GetGroupLock(string groupName)
        {
            if (groupName == null)
            {
                return new object();
            }
            lock (_groupLocks)
            {
                object groupLock;
                if (!_groupLocks.TryGetValue(groupName, out groupLock))
                {
                    groupLock = new object();
                    _groupLocks.Add(groupName, groupLock);
                }
                return groupLock;
            }
        }
    }
}
