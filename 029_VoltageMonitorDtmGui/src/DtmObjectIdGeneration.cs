using Telsarel.Core.Shared;

namespace VoltageMonitor.Dtm.Gui
{
    /// <summary>
    /// The function ids of the DTM's pages, as the data model's function items and the core's
    /// message handlers number them.
    /// </summary>
    public enum DtmObjectIdGeneration
    {
        OfflinePage = Constant.OfflinePageFunctionId,
        OnlinePage = Constant.OnlinePageFunctionId,
        ComparePage = Constant.ComparePageFunctionId,
        ObservePage = Constant.ObservePageFunctionId
    }
}
