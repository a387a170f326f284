// Stand-in for Cynorix.Dtm.CommonComponent.Contract.DatasetState, an enum of the DTM component runtime (only what the parts call).
namespace Cynorix.Dtm.CommonComponent.Contract
{
    public enum DatasetState
    {
        FormatChanged,
        InitializedExplicit,
        Loaded,
        LoadedForDevice,
        NewInstance,
        NewlyCreated,
        Normalized,
        NotNormalized,
        OfflineData,
        OfflineDiagnosis,
        Opened,
        Paused,
        Reloaded,
        New,
        Existing,
        Snippet,
        Import
    }
}
