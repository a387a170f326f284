namespace Telsarel.Core.Shared
{
    /// <summary>
    /// The functions a report can be linked to; each value is the function id of the page that
    /// shows the same data (see <see cref="Constant"/>).
    /// </summary>
    public enum TelsarelFunction
    {
        OfflineParameters = Constant.OfflinePageFunctionId,
        OnlineParameters = Constant.OnlinePageFunctionId,
        Configuration = Constant.ConfigurationPageFunctionId
    }
}
