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
        /// <summary>The name some device models give <see cref="NewInstance"/>: a dataset created for a new instance.</summary>
        New = NewInstance,
        Existing,
        Snippet
    }
}
