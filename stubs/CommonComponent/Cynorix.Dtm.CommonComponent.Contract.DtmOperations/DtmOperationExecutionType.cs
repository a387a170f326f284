// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.CommonComponent.Contract.DtmOperations
{
    /// <summary>
    /// How the controller runs an operation. The synchronous kinds (Synchronous, ExclusiveSync,
    /// Synchronized, Immediate, Sequential, Normal, Default, CallerBlocking) run on the caller before Start returns;
    /// the others run on a worker thread.
    /// </summary>
    public enum DtmOperationExecutionType
    {
        Synchronous,
        Asynchronous,
        ExclusiveSync,
        Synchronized,
        Immediate,
        Sequential,
        Normal,
        Default,
        Active,
        AsynchronousExecutionExclusive,
        Parallel,
        Queued,
        Shared,
        Thread,
        ThreadingWithSingletonOperationSharing,
        CallerBlocking
    }
}
