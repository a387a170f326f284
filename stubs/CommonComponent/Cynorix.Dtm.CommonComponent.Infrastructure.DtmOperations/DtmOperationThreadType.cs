// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
namespace Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    /// <summary>
    /// The thread an operation asks for. This runtime has no UI dispatcher of its own, so the kind of
    /// thread follows from the execution type alone.
    /// </summary>
    public enum DtmOperationThreadType
    {
        UI,
        Background,
        AdapterMain,
        Any,
        BackgroundThread,
        CallingThread,
        Current,
        Default,
        Dispatcher,
        DtmThread,
        ExecutionThreadInterface,
        ForegroundThread,
        Main,
        Normal,
        ShortRunningThread,
        UiThread,
        UserInterfaceThread,
        WaitingThread,
        WorkerThread
    }
}
