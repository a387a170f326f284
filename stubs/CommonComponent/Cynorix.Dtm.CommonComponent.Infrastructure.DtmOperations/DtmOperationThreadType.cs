// Stand-in for the DTM component runtime's DtmOperationThreadType: the thread an operation asks for.
namespace Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    public enum DtmOperationThreadType
    {
        Main,
        UI,
        UserInterface,
        NewThread,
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
        Normal,
        ShortRunningThread,
        UiThread,
        UserInterfaceThread,
        WaitingThread,
        WorkerThread,
        TreadFromThreadPool,
        MultiThreadedApartment,
        DtmGui,
        NonSpecific,
        DtmOperationsFacade,
        ForceUiThread,
        StaticSTA,
        WaitForCompletion
    }
}
