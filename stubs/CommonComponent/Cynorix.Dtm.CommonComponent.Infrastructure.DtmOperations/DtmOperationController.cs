// Stand-in for the DTM component runtime's operation controller: runs the synchronous kinds on
// the caller's thread and the others on a worker thread, one at a time within a group.
using System.Collections.Generic;
using System.Threading;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;

namespace Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    public class DtmOperationController : IDtmOperationController
    {
        private readonly Dictionary<string, object> _groupLocks = new Dictionary<string, object>();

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
            switch (executionType)
            {
                case DtmOperationExecutionType.Synchronous:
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
