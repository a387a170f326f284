// Stand-in for the DTM component runtime's DtmOperationExecutionType: how the operation
namespace Cynorix.Dtm.CommonComponent.Contract.DtmOperations
{
    /// <summary>
    /// How the controller runs an operation. The synchronous kinds (Synchronous, ExclusiveSync,
    /// Synchronized, Immediate, Sequential, Normal, CallerBlocking) run on the caller before Start returns;
    /// the others run on a worker thread.
    /// </summary>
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
        ModeDependent,
        Manual,
        Modal,
        FdtApplicationChannel,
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
        ThreadingWithSingletonOperationSharing,
        CallerBlocking,
        SingleThreaded,
        Automatic,
        NonBlocking,
        FireAndForget,
        NonBlockingAsync,
        Background,
        AsynchAutoModal
    }
}
