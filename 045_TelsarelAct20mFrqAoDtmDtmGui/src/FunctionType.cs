using Telsarel.Core.Shared;

namespace Telsarel.Act20mFrqAoDtm.Dtm.Gui
{
    /// <summary>
    /// The function ids of the DTM's pages, as the data model's function items and the device
    /// model's message handlers number them.
    /// </summary>
    public static class FunctionType
    {
        public const int OfflinePage = Constant.OfflinePageFunctionId;
        public const int OnlinePage = Constant.OnlinePageFunctionId;
        public const int ComparePage = Constant.ComparePageFunctionId;
        public const int ObservePage = Constant.ObservePageFunctionId;
        public const int DiagnosisPage = Constant.DiagnosisPageFunctionId;
        public const int RestoreToFactoryDefaultsPage = Constant.ResetFactoryFunctionId;
    }
}
