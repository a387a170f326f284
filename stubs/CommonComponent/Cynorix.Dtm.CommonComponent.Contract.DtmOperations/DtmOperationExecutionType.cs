// Stand-in for the DTM component runtime's DtmOperationExecutionType: how the operation
namespace Cynorix.Dtm.CommonComponent.Contract.DtmOperations
{
    public enum DtmOperationExecutionType
    {
        Default,
        Synchronous,
        Blocking,
        Exclusive,
        BlockUserContextAndUserInterface,
        Asynchronous,
        Asynchronously,
        AsynchronousIndependent,
        ManualOperation,
        SequentialWriteReadOperations,
        ExclusiveSync,
        Synchronized,
        Immediate,
        Sequential,
        Normal,
        Active,
        AsynchronousExecutionExclusive,
        Parallel,
        Queued,
        Shared,
        Thread,
        ThreadingWithSingletonOperationSharing
    }
}
